/*
 * Shows the unlocked levels by giving each level cube its texture, up to the highest level saved
 * in player prefs.
 */
using UnityEngine;

[System.Serializable]
public class scenes : MonoBehaviour
{
	public Transform[] cube;
	public  Texture[] textures;
	
	public bool debugOn;
	public int freeLevel;
	
	public scenes()
	{
		freeLevel = 15;
	}

	public virtual void  Start ()
	{
		// When debugOn is set, it saves freeLevel first, so levels 0 through 15 all show.
		if (debugOn) {
			PlayerPrefs.SetInt("killredlevel", freeLevel);
			Debug.Log("all levels set to free ***********************************************");
		}
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Inclusive bound: a saved value of 3 textures cubes 0 to 3, so both arrays need more
		// entries than the saved value. With no saved key, GetInt gives 0 and only the first cube
		// is shown.
		for (int l = 0; l <= PlayerPrefs.GetInt("killredlevel"); l++)
		{
			cube[l].root.GetComponent<Renderer>().material.mainTexture = textures[l];
		}
	}
}
