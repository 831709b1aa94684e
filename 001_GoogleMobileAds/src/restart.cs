/*
 * Restart button laid out on a 1920x1080 virtual screen. It unpauses time, then on press either
 * asks QualatraVideoAds to show a video ad or reloads the current scene. QualatraVideoAdFinished
 * also reloads the scene.
 */
using UnityEngine;

public class restart : MonoBehaviour {

	public GUISkin guiSkin;
	// Standardmässige Resolution 
    public float standardResolutionX = 1920;
    public float standardResolutionY = 1080;
    public Texture2D nextLevelTexture;


    void OnGUI()
    {
        if (Time.timeScale == 0) { Time.timeScale = 1; }

        // Skalierung des Bildschirms - alle Koordinaten in der OnGUI beziehen sich auf 1920 mal 1080
        GUI.matrix = Matrix4x4.TRS(new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity, new Vector3(Screen.width / standardResolutionX, Screen.height / standardResolutionY, 1.0f));
		// The Rect is in virtual pixels. On a 960x540 screen the scale is 0.5, so the button
		// appears at 360,340 with a size of 250x150.
		if (GUI.Button(new Rect(720, 680, 500, 300), nextLevelTexture, guiSkin.button)) 
            {
				if (GameObject.Find("QualatraVideoAds")) {
					GameObject.Find ("QualatraVideoAds").SendMessage ("QualatraShowVideoAd", gameObject);

				} else {
					Application.LoadLevelAsync (Application.loadedLevel);
				}
			}

	}

	public void QualatraVideoAdFinished(bool videoPlayStatus)
	{
		Application.LoadLevelAsync(Application.loadedLevel);
	}

}
