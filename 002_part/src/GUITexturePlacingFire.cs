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

		int spread = Screen.width / 3 ;
		// pixelInset returns a Rect struct copy, so each change must be written back or it is
		// lost.
		Rect tmpRect1 = GetComponent<GUITexture>().pixelInset ;
		// Integer division: a 1000 pixel wide screen gives 333.
		tmpRect1.x = spread ;
		GetComponent<GUITexture>().pixelInset = tmpRect1 ;
		
		int spread1 = Screen.height / 3 ;
		Rect tmpRect2 = GetComponent<GUITexture>().pixelInset ;
		tmpRect2.y = spread1 ;
		GetComponent<GUITexture>().pixelInset = tmpRect2 ;
		
		int spread2 = 200 ;
		Rect tmpRect3 = GetComponent<GUITexture>().pixelInset ;
		tmpRect3.width = spread2 ;
		GetComponent<GUITexture>().pixelInset = tmpRect3 ;
		
		int spread3 = 50 ;
		Rect tmpRect4 = GetComponent<GUITexture>().pixelInset ;
		tmpRect4.height = spread3 ;
		GetComponent<GUITexture>().pixelInset = tmpRect4 ;
	}
}
