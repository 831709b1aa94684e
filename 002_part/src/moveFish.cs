/*
 * Makes child objects named Alien blink. Each frame has a 0.2% chance to start a coroutine that
 * shows the closed-eyes texture for 0.1 s on each match in turn, then restores open eyes.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class moveFish : MonoBehaviour {
	public Texture openEyes;

	public Texture closedEyes;

	public virtual IEnumerator changeTexture ()
	{
		Component[] transforms = GetComponentsInChildren (typeof (Transform));
		
		for (int t = 0; t < transforms.Length; t++) {
			if (transforms[t].name == "Alien") {
				transforms[t].GetComponent<Renderer> ().material.mainTexture = closedEyes;
				yield return new WaitForSeconds (0.1f);
				transforms[t].GetComponent<Renderer> ().material.mainTexture = openEyes;
			}
		}
	}
	
	public virtual void Update ()
	{
		if (UnityEngine.Random.value < 0.002f) {
			StartCoroutine (changeTexture ());
		}
	}
}
