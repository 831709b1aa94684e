/*
 * Picks the texture by scene index, so scene 1 shows element 0.
 */
using System;
using UnityEngine;

[Serializable]
public class levelChange : MonoBehaviour {
	public Texture[] texturesArray;

	public virtual void Start ()
	{
		GetComponent<GUITexture> ().texture = texturesArray[Application.loadedLevel - 1];
	}
}
