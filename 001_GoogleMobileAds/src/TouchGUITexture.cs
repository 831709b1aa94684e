/*
 * A GUITexture that acts as a restart button while the game is paused. Start freezes time. A left
 * click on desktop or in the editor, or any touch on Android or iPhone over the texture, destroys
 * main, sets the killredlevel preference to 0, reloads the current level and restores normal time.
 */
using UnityEngine;

public class TouchGUITexture : MonoBehaviour {

	public GameObject main;
	public Texture2D textura;
	public Texture2D texturaover;

	// Use this for initialization
	void Start () {

		// Time.deltaTime is zero until a hit sets timeScale back to 1. Update still runs, so input
		// is still read.
		Time.timeScale = 0;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.LinuxPlayer || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor){
			if (Input.GetMouseButtonDown(0)){
				if (GetComponent<GUITexture>().HitTest(Input.mousePosition)){
					Destroy(main.gameObject);
						PlayerPrefs.SetInt("killredlevel", 0);
						Application.LoadLevel(Application.loadedLevel);
						Time.timeScale = 1;
				}
		
			}
		}

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            foreach (Touch touch in Input.touches){
                if (GetComponent<GUITexture>().HitTest(touch.position)){

					Destroy(main.gameObject);
						PlayerPrefs.SetInt("killredlevel", 0);
						Application.LoadLevel(Application.loadedLevel);
						Time.timeScale = 1;
                }

            }
        }

	}
}
