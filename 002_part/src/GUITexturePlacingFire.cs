/*
 * Sizes and places a GUITexture from the screen resolution when the object wakes. It first works
 * out button sizes, spacing and scale ratios from the screen size and the inspector factors. It
 * then sets the texture's pixel inset to a third of the screen across and up, 200 pixels wide and
 * 50 high.
 */
using UnityEngine;

[System.Serializable]
public class GUITexturePlacingFire : MonoBehaviour
{
	public float guiRatioy;
	public float guiRatiox;
	public float sWidth;
	public float sHeigth;
	public Vector3 GuiScale;
	public GUISkin SKIN ;
	public float xfactor;
	public float yfactor;

	public float xposition;
	public float yposition;
	public float xdistance;
	public float ydistance;
	public float xspace;
	public int xdistancefact;
	public int ydistancefact;
	public float buttonxsize;
	public float buttonysize;
	
	// Use this for initialization
	
	public virtual void  Awake ()
	{
		// initializace
		sWidth = Screen.width;
		xposition = sWidth / 3;
		sHeigth = Screen.height;
		// Each size is a screen fraction; for example, on a 1920 wide screen with xfactor 8, the
		// button is 240 pixels wide.
		buttonxsize = sWidth / xfactor;
		buttonysize = sWidth / yfactor;
		xdistance = sWidth / xdistancefact;
		ydistance = sHeigth / ydistancefact;
		// for compensation reletive scaling of position
		guiRatiox = sWidth / 1920;
		guiRatioy = sHeigth / 1080;
		GuiScale = new Vector3( guiRatiox, guiRatioy, 1);
		// ----------------
		// Position

		// pixelInset returns a Rect struct copy, so the changes must be written back or they are
		// lost.
		Rect tmpRect = GetComponent<GUITexture>().pixelInset ;
		// Integer division: a 1000 pixel wide screen gives 333.
		tmpRect.x = Screen.width / 3 ;
		tmpRect.y = Screen.height / 3 ;
		tmpRect.width = 200 ;
		tmpRect.height = 50 ;
		GetComponent<GUITexture>().pixelInset = tmpRect ;
	}
}
