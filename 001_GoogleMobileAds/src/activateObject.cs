using UnityEngine;

public class activateObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		gameObject.SetActive (false);
		gameObject.GetComponent<ParticleSystem>().startSize = transform.parent.localScale.x;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
