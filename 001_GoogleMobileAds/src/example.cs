/*
 * Test screen with two buttons. One sends QualatraShowVideoAd and the other
 * QualatraShowVideoAdTimed, each passing this object, to the object named QualatraVideoAds.
 * QualatraVideoAdFinished logs whether the video played and loads scene 2.
 */
using UnityEngine;



public class example : MonoBehaviour {
    
    
    void OnGUI()
	{
        // SHOW VIDEO ADS QualaTra with Widget OnGUI
        if (GUI.Button(new Rect(215, 525, 450, 100), "SHOW VIDEO ADS"))
        {
            if (GameObject.Find("QualatraVideoAds"))
            {
                GameObject.Find("QualatraVideoAds").SendMessage("QualatraShowVideoAd", gameObject);

            }
        }
        // Neither button does anything when the QualatraVideoAds object is absent.
        if (GUI.Button(new Rect(215, 725, 450, 100), "SHOW VIDEO ADS when Time is arrived"))
        {
            if (GameObject.Find("QualatraVideoAds"))
            {
                GameObject.Find("QualatraVideoAds").SendMessage("QualatraShowVideoAdTimed", gameObject);

            }
        }
    }
    // Call Back, laeuft wenn Video-Ad geschlossen wird.
    public void QualatraVideoAdFinished(bool videoPlayStatus)
    {
        Debug.Log("I'm Back. Video Played? " + videoPlayStatus);
        Application.LoadLevel(2);
    }

}
