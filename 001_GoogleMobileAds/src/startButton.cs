/*
 * Invisible full-screen button, with alpha 0, that loads build scene 2 when pressed.
 */
using UnityEngine;

public class startButton : MonoBehaviour {

	// Use this for initialization
	void Start () {


	}
	

  void OnGUI() {
		GUI.color = new Color(1.0F, 1.0F, 1.0F, 0.0F);
		if(GUI.Button(new Rect(0,0,Screen.width,Screen.height),"Start Button")) {
			Application.LoadLevel(2);
		}
	}
}
