/*
 * Draws a button that returns to the menu and loads scene index 2 when pressed, using a layout
 * drawn for 1920x1080 and scaled to the real screen.
 */
using UnityEngine;

[System.Serializable]
public class backtomenu : MonoBehaviour
{
	public GUISkin guiSkin;
	public Texture2D backtomenuTexture;
	public float standardResolutionX;
	public float standardResolutionY;
	
	public backtomenu()
	{
		standardResolutionX = 1920.0f;
		standardResolutionY = 1080.0f;
	}

	public virtual void  OnGUI ()
	{
		// Scales the whole GUI; on 960x540 the button below lands at 140,50 and is 230x50.
		GUI.matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(Screen.width / standardResolutionX, Screen.height / standardResolutionY, 1));
		if (GUI.Button(new Rect(280, 100, 460, 100), backtomenuTexture, guiSkin.button ))
		{
			Application.LoadLevelAsync(2);
		}
	}
}
