/*
 * Sets up the GUIText on this object at start: the font, a size picked from the screen resolution,
 * desktop-only nudges for two named labels, the material tint and, optionally, a prefix plus the
 * loaded scene name.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelLabel : MonoBehaviour
{
	public int fontSize = 30;
	public Color fontColor = Color.white;
	public Font FontAsset;
	public bool useGuiText = false;
	public string stringText = "Level";

	public void Start()
    {
		// Each size threshold tests either dimension: 1024x600 gets 40 because its width is under
		// 1050, and only screens of at least 1050x650 get 60.
		int scrW = Screen.width;
		int scrH = Screen.height;

		GetComponent<GUIText>().font = FontAsset;

		// Font size by screen size
		if(scrW < 800 || scrH < 400)		    GetComponent<GUIText>().fontSize = 15;
		else if(scrW < 1050 || scrH < 650)	    GetComponent<GUIText>().fontSize = 40;
		else								    GetComponent<GUIText>().fontSize = 60;
		
		// The shifts are in the fractions of the screen that GUIText positions use, so 0.03 moves
		// the label about three percent of the width.
		if(Application.platform == RuntimePlatform.OSXEditor ||
			Application.platform == RuntimePlatform.OSXPlayer ||
			Application.platform == RuntimePlatform.WindowsPlayer ||
			Application.platform == RuntimePlatform.WindowsEditor)
        {
			if(gameObject.name == "TimeText")
            {
				Vector3 pos = gameObject.transform.position;
				pos.y += 0.032f;
				gameObject.transform.position = pos;
				
				Vector3 pos2 = gameObject.transform.position;
				pos2.x -= 0.03f;
				gameObject.transform.position = pos2;
			}
			
			if(gameObject.name == "LevelText")
            {
				Vector3 posM = gameObject.transform.position;
				posM.x -= 0.03f;
				gameObject.transform.position = posM;
			}
		}

		GetComponent<GUIText>().material.color = fontColor;

		// Assign level name to search scene text
		if(useGuiText)	GetComponent<GUIText>().text = stringText + " " + Application.loadedLevelName;
	}
}
