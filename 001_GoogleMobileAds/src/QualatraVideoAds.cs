using UnityEngine;
using UnityEngine.Advertisements;

// Shows a video ad of the Unity Ads network to whoever sends "QualatraShowVideoAd", then sends
// "QualatraVideoAdFinished" back with whether the video played. The ad units come from the
// ButtonId children whose who is "Video".
public class QualatraVideoAds : MonoBehaviour {

    public float secondsBetweenTimedVideos = 180f;
    private float lastVideoTime = 0f;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void QualatraShowVideoAd(GameObject sender)
    {
        lastVideoTime = Time.time;
        Advertisement.Show(VideoAdUnit(), new ShowOptions { resultCallback = result => sender.SendMessage("QualatraVideoAdFinished", result == ShowResult.Finished) });
    }

    // Shows a video only once secondsBetweenTimedVideos have passed since the last one; otherwise answers at once.
    public void QualatraShowVideoAdTimed(GameObject sender)
    {
        if (Time.time >= lastVideoTime + secondsBetweenTimedVideos)
            QualatraShowVideoAd(sender);
        else
            sender.SendMessage("QualatraVideoAdFinished", false);
    }

    // The unit for this level (idLevel 0 is level 1, build index 3), else the first video unit.
    string VideoAdUnit()
    {
        ButtonId unit = null;
        foreach (ButtonId b in GetComponentsInChildren<ButtonId>())
        {
            if (b.who == "Video" && (unit == null || b.idLevel == Application.loadedLevel - 3)) unit = b;
        }
        return unit ? unit.id : string.Empty;
    }
}
