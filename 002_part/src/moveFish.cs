using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class moveFish : MonoBehaviour {
	public Texture openEyes;

	public Texture closedEyes;

	public virtual IEnumerator changeTexture ()
	{
		Component[] transforms = ((UnityEngine.Component)this).GetComponentsInChildren (typeof (UnityEngine.Transform));
		
		for (int t = 0; t < ((System.Array)transforms).Length; t++) {
			if (((UnityEngine.Transform)transforms[t]).name == "Alien") {
				((UnityEngine.Component)transforms[t]).GetComponent<Renderer> ().material.mainTexture = (this.closedEyes);
				yield return new WaitForSeconds (0.1f);
				((UnityEngine.Component)transforms[t]).GetComponent<Renderer> ().material.mainTexture = (this.openEyes);
			}
		}
	}
	
	public virtual void Update ()
	{
		if (UnityEngine.Random.value < 0.002f) {
			StartCoroutine (this.changeTexture ());
		}
	}
	
	public virtual void Main ()
	{
	}
}
