using UnityEngine;

// The app's global values, on "_KC Global Variable - do not destroy": its name, the query that the
// ads manager posts to the ad server ("key=value&key=value"), and whether it was bought (no ads).
public class GlobalVariables : MonoBehaviour {

    public string global_app_name = string.Empty;
    public string global_app_query = string.Empty;
    public bool premiumApp = false;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
