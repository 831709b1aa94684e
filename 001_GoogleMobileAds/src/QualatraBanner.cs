using UnityEngine;
using QualatraWeb;

// Qualatra's own banner: its texture on screen; it needs the network.
// CheckAd: "adOK" when it is shown, "adNotOK" while it is not, "error" when it could not be shown.
public class QualatraBanner : MonoBehaviour {

    private bool shown = false;
    private bool error = false;

    protected virtual bool worksOffline { get { return false; } }

    public void ShowAd()
    {
        error = !worksOffline && !KCNetwork.KCOnline();
        shown = !error;
        GetComponent<GUITexture>().enabled = shown;
    }

    public void RemoveAd()
    {
        shown = false;
        error = false;
        GetComponent<GUITexture>().enabled = false;
    }

    public string CheckAd()
    {
        if (error) return "error";
        return shown ? "adOK" : "adNotOK";
    }
}
