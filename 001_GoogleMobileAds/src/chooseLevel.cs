/*
 * Level-select tile. Escape loads scene 1. A click on an unlocked tile either sends
 * QualatraShowVideoAd to the object named QualatraVideoAds or loads scene loadlevel + 2 directly.
 * QualatraVideoAdFinished loads that same scene.
 */
using UnityEngine;

public class chooseLevel : MonoBehaviour


{
    /// <summary>
    /// A tile counts as locked when its material's main texture is exactly this texture.
    /// </summary>
    public Texture locked;
    public int loadlevel;
    public bool testApp = false;
    public bool printDebug = false;


    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
			Application.LoadLevelAsync(1);
        }
    }
    void OnMouseDown()
    {

        if(printDebug) { Debug.Log("AHAHAHAHAHAHAHA testValue=" + testApp); }
        // testApp skips the locked check. Apart from that, both branches do the same.
        if (testApp == false)
        {
            if (printDebug) { Debug.Log("NO TEST"); }
            if (GetComponent<Renderer>().material.mainTexture != locked)
            {
                // The ad path needs an object named QualatraVideoAds and a non-editor platform. In
                // the OS X or Windows editor the level loads at once.
                if (GameObject.Find("QualatraVideoAds") && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
                {
                    if (printDebug) { Debug.Log("----T1"); }
                    GameObject.Find("QualatraVideoAds").SendMessage("QualatraShowVideoAd", gameObject);
                }
                else
                {
                    if (printDebug) { Debug.Log("----T2"); }
                    // The scene index is offset by 2, so loadlevel 0 opens build scene 2.
                    Application.LoadLevelAsync(loadlevel + 2);
                }
            }
        }
        else
        {
            if (printDebug) { Debug.Log("TESTapp"); }
            if (GameObject.Find("QualatraVideoAds") && Application.platform != RuntimePlatform.OSXEditor && Application.platform != RuntimePlatform.WindowsEditor)
            {
                if (printDebug) { Debug.Log("----T3"); }
                GameObject.Find("QualatraVideoAds").SendMessage("QualatraShowVideoAd", gameObject);
            }
            else
            {
            if (printDebug) { Debug.Log("----T4 levelToLoad = " + (loadlevel + 2)); }
             Application.LoadLevelAsync(loadlevel + 2);
            }
        }

    }

     public void QualatraVideoAdFinished(bool videoPlayStatus)
    {
        if (printDebug) { Debug.Log("--------QualatraVideoAdFinished--------"); }
            Application.LoadLevelAsync(loadlevel + 2);
    }
}
