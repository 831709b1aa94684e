using UnityEngine;
using System.Collections;

public class animObject : MonoBehaviour {

    private float Counter = 0;
    private bool monsterIsVisible = false;


    // Use this for initialization
    void Start () {

        // Animation auf false setzen - so ist animation bereits disabled am Anfang 
        gameObject.transform.GetComponent<Animation>().enabled = false;


    }
	
	// Update is called once per frame
	void Update () {

        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
        var visible = GeometryUtility.TestPlanesAABB(planes, GetComponent<Renderer>().bounds); //  alle gl. mit "visible" hat Unity geändert, vorher "isVisible"

        // Nur abspielen, wenn zuvor nicht visible
        if (visible && !monsterIsVisible) {
			gameObject.transform.GetComponent<Animation>().enabled =  true;
            PlayMySound(); }

        else if (visible == false && monsterIsVisible) {
            StopMySound();
            StartCoroutine(WaitTillNextAnimation()); }


        Counter += 10 * Time.deltaTime;
        int counteri = (int)Counter;
        int nextAnimation = counteri % 100;
        
        // Animation alle 10 Sekunden abspielen - falls vorher nicht abspielbar
        if (nextAnimation == 0)
        {
            gameObject.transform.GetComponent<Animation>().enabled = true;

            // Alle Kind-Elemente des Gameobjekts //
            Transform[] allChildren = GetComponentsInChildren<Transform>();
            foreach (Transform child in allChildren)
            {
                // Alle Kindelemente im Array sind die Elemente welche 
                // abgespielt werden können - wird nur abspielen falls name mit einem 
                // String übereinstimmt
                if (child.name == "mini-moving-mon_2_animations")
                {
                    child.GetComponent<Animation>().Play("action_03");
                    child.GetComponent<Animation>().wrapMode = WrapMode.Loop;
                }
            }
        }

    }
    void PlayMySound() 
	    {
        if (!monsterIsVisible)
        {
            gameObject.GetComponent<AudioSource>().enabled = true;
            gameObject.GetComponent<AudioSource>().Play();
            gameObject.GetComponent<AudioSource>().loop = true;
            monsterIsVisible = true;
        }
    }

     void StopMySound() 
	    {
        if (monsterIsVisible)
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
            gameObject.GetComponent<AudioSource>().Stop();
            gameObject.GetComponent<AudioSource>().loop = false;
            monsterIsVisible = false;
        }
    }

    IEnumerator WaitTillNextAnimation() { 
        
        // Animation weiterspielen nur nach einer Sekunde nachdem animation aus view
        yield return new WaitForSeconds(1);
        if (!monsterIsVisible)
            gameObject.transform.GetComponent<Animation>().enabled = false;

        yield return new WaitForSeconds(10);
    }
}
