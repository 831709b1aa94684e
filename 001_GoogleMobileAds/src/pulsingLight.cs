using UnityEngine;

public class pulsingLight : MonoBehaviour {
	private Color color ;

	public float duration = 5.1f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		// GameObjekt innerhalb des Gameobjektes wo es liegt auswaehlen
		Renderer[] rend= gameObject.GetComponentsInChildren<Renderer>();

		foreach (Renderer r in rend) {
			print (r.material.name);

			// Color wird von vorherigem Color qeussagt
			color = r.material.GetColor ("_TintColor");
			//Alpha-Channel wird mit dem errechneten Wert aus time neu geschrieben (0 bis 1).
			color.a = Mathf.PingPong (Time.time, duration) / duration;
			//Color setzen.
			r.material.SetColor ("_TintColor", color);
		}
	
	}
}
