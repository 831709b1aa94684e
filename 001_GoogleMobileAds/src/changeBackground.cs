using UnityEngine;

public class changeBackground : MonoBehaviour {
	
	public int sceneOrderInBuildToStart = 2 ; 
	// Use this for initialization
	void Start () 
    {
	    GameObject Background;
        Background = GameObject.Find("_background");
        // Um z.B. Ausgabe auf 1-10 zu erhalten. Vom aktuellen Level wird 2 abgezogen da im Build immer pre Scene am Anfang inhalt ist.
		// Die folgende order wird aufgerufen  beim jeweiligen level.
		sceneOrderInBuildToStart = Application.loadedLevel - sceneOrderInBuildToStart;
	    Background.GetComponent<Renderer>().material.mainTexture = Resources.Load("Textures & Materials/Textures/BG_"+sceneOrderInBuildToStart, typeof(Texture)) as Texture;	}
}
