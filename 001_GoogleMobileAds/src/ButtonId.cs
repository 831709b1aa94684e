using UnityEngine;

public class ButtonId : MonoBehaviour {

    public string who; // Video or Banner ---  Change it in the Qualatra Video Ads Prefab. 
    public string id; // Put the Ad unit in there
    public int idLevel; // put in the level that you need to show the ad . Start with 0. (Level 1 = 0...)

}
