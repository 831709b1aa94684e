/*
 * Plays one of two explosion clips, each picked about half the time. It then fades the material
 * alpha by 2 per second and destroys the root object once alpha reaches 0.1, which takes 0.45 s
 * when starting from 1.
 */
using UnityEngine;

public class explode : MonoBehaviour {

	public AudioClip explosionClip;
	public AudioClip explosionClip2;

	// Use this for initialization
	void Start () {
		if (Random.Range(0f, 10f) > 5f)
        {
			GetComponent<AudioSource>().PlayOneShot(explosionClip);
        }
        else
        {
			GetComponent<AudioSource>().PlayOneShot(explosionClip2);
        }
	
	}
	
	// Update is called once per frame
	void Update () {
	
		Color color = GetComponent<Renderer>().material.color;
		color.a -= 2 *Time.deltaTime;
		GetComponent<Renderer>().material.color = color;
		if (GetComponent<Renderer>().material.color.a <=   0.1f){
			Destroy(transform.root.gameObject);
		}
	
	}
}
