using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class levelChange : MonoBehaviour {
	public Texture[] texturesArray;

	public virtual void Start ()
	{
		((UnityEngine.Component)this).GetComponent<GUITexture> ().texture = (this.texturesArray[UnityEngine.Application.loadedLevel - 1]);
	}
	
	public virtual void Main ()
	{
	}
}
