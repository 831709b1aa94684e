/*
 * Makes a same-coloured ball explode and spread the reaction to its neighbours. When the component
 * starts, it flattens the balls onto z = 0 and measures squared distances to every child of
 * "Container". For each close neighbour with the same tag, it enables that neighbour's own
 * component, which then runs its Start and continues the chain. It also spawns a particle effect
 * tinted with this ball's colour and an optional explosion. On the first match only, it raises
 * clickdetecting.destroyed and, unless the game is paused, starts the score coroutine on the main
 * camera.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class chack : MonoBehaviour
{
	public GameObject particle;
	public GameObject explosion;
	public float objectDistance;
	private bool count;
	
	public chack()
	{
		count = true;
		objectDistance = 0.8f;
	}
	
	public virtual void  Start ()
	{
		// Scale the ball distance based on screen size.
		int screenWidth = Screen.width;
		int screenHeight = Screen.height;
		// Integer division: 1920x1080 gives 1; a portrait screen, which gives 0, counts as 1.
		int aspect = screenWidth / screenHeight;
		if (aspect < 1) aspect = 1;
		
		// The balls to check are the children of the object named "Container".
		GameObject container = GameObject.Find("Container");
		
		Vector3 rbPos = GetComponent<Rigidbody>().position;
		rbPos.z = 0;
		GetComponent<Rigidbody>().position = rbPos;
		Vector3 xpos = transform.position;

		IEnumerator children = container.transform.GetEnumerator();
        
        Transform t;
		float distance;
        Color[] colorKey;
                
        while (children.MoveNext())
		{
			t = (Transform) children.Current;

			Vector3 tPos = t.position;
			tPos.z = 0;
			t.position = tPos;
			xpos.z = 0;
			distance = (t.position - xpos).sqrMagnitude ;
            
		// Compares squared distance, so 0.8 means a radius of about 0.89 units. The lower bound
		// skips the ball itself, which sits at distance zero.
		if (distance > 0.0001f && distance < objectDistance * aspect)
				
			{
				if (transform.gameObject.tag == t.gameObject.tag)
				{
					// Enabling a disabled component makes Unity call its Start before its first
					// Update, so the check spreads ball by ball.
					t.gameObject.GetComponent<chack>().enabled = true;
                    // All five colour keys of the particle prefab itself get this ball's colour,
                    // so every new particle instance carries it.
                    colorKey = particle.GetComponent<ParticleAnimator>().colorAnimation;
					colorKey[0] = GetComponent<Renderer>().material.color;
					colorKey[1] = GetComponent<Renderer>().material.color;
					colorKey[2] = GetComponent<Renderer>().material.color;
					colorKey[3] = GetComponent<Renderer>().material.color;
					colorKey[4] = GetComponent<Renderer>().material.color;
					particle.GetComponent<ParticleAnimator>().colorAnimation = colorKey;
                    Instantiate(particle, transform.position, transform.rotation);
					
					if (explosion)
					{
						// The field now holds the new instance, so the next match clones that
						// instance instead of the original.
						explosion = (GameObject) Object.Instantiate(explosion, transform.position, transform.rotation);
					}
					
					//scripting begin
					
					if (count)
					{
						clickdetecting.destroyed++;
                        
						// A time scale of zero means paused, and then no score coroutine is
						// started.
						if (Time.timeScale != 0)
							StartCoroutine(Camera.main.GetComponent<clickdetecting>().scoresCalculation(gameObject));
						
						count = false;
					}
					
					//scripting end
				}
			}
			
		}
	}
}
