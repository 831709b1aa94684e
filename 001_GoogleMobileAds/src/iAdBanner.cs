/*
 * Holds banner settings only: bottom placement, a private creation flag, and debug logging.
 */
using UnityEngine;


public class iAdBanner : MonoBehaviour {

	public bool bannerOnBottom = false;
	private bool _bannerCreated = false;
    [Space(20)]
    public bool printDebug = true;

}
