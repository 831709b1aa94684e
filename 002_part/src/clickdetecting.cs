/*
 * Handles clicks on spawned pieces and keeps the score in a GUIText as "current/max". That text
 * holds the running score, because counterScore is parsed back from it on each click. Update
 * raycasts from this camera, calls chack's Start on the hit piece and then reads the static
 * destroyed count. A count of zero or less shows a 10 particle, sparks, a wrong sound and a
 * 50-point penalty, and any higher count plays a random win sound. scoresCalculation, run as a
 * coroutine, turns destroyed into a tier score and a combo multiplier, rewrites the text, destroys
 * the given object and resets destroyed to 0, using the counterScore, objectPosition and color
 * left by the latest click.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class clickdetecting : MonoBehaviour
{
    /// <summary>
    /// Static, so one value is shared by all instances; Update reads it right after calling chack's
    /// Start, and scoresCalculation sets it back to 0.
    /// </summary>
    public static int destroyed; 
	public Material score10;
	public Material score30;
	public Material score50;
	public Material score100;
	public Material score150;
	public Material score200;
	public Material score250;
	public Material score300;
	public Material score500;
	public GameObject scoreParticle;
	public Material score2x;
	public Material score3x;
	public Material score4x;
	public Material score5x;
	public GameObject scoreParticleX;
	public GUIText scoreText;
	public int counterScore;
	public int maxLevelScore;
	public AudioClip crackSound;
	public AudioClip wrongSound;
	public AudioClip winSound;
	public AudioClip winSound1;
	public AudioClip winSound2;
	public AudioClip winSound3;
	public AudioClip winSound4;
	public AudioClip winSound5;
	public AudioClip winSound6;
	public AudioClip winSound7;
	/// <summary>
	/// Set by scoresCalculation from the tier that matches destroyed, and played only when the same
	/// count repeats as a combo.
	/// </summary>
	private AudioClip comboSound;
	public AudioClip comboSound3;
	public AudioClip comboSound4;
	public AudioClip comboSound5;
	public AudioClip comboSound6;
	public AudioClip comboSound7;
	public AudioClip comboSound8;
	public AudioClip comboSound10;
	/// <summary>
	/// Destroyed count of the previous scored clear; a repeat of the same count above 2 raises
	/// lastClickCount, which is the combo multiplier.
	/// </summary>
	private int lastClickQuantity;
	private int lastClickCount = 1;
	private Color color;
	private Vector3 objectPosition;

	/// <summary>
	/// The level number is loadedLevel minus 2, so scene 3 targets 1000, scene 10 targets 2000 and
	/// scene 17 targets 20000; any other scene keeps the Inspector value.
	/// </summary>
	public void Start ()
    {
        //Max level amount of scores
        if (Application.loadedLevel - 2 == 1)       maxLevelScore = 1000;
        else if (Application.loadedLevel - 2 == 2)  maxLevelScore = 1500;
        else if (Application.loadedLevel - 2 == 3)  maxLevelScore = 1500;
        else if (Application.loadedLevel - 2 == 4)  maxLevelScore = 1500;
        else if (Application.loadedLevel - 2 == 5)  maxLevelScore = 1500;
        else if (Application.loadedLevel - 2 == 6)  maxLevelScore = 1500;
        else if (Application.loadedLevel - 2 == 7)  maxLevelScore = 1500;
        else if (Application.loadedLevel - 2 == 8)  maxLevelScore = 2000;
        else if (Application.loadedLevel - 2 == 9)  maxLevelScore = 2000;
        else if (Application.loadedLevel - 2 == 10) maxLevelScore = 2000;
        else if (Application.loadedLevel - 2 == 11) maxLevelScore = 2000;
        else if (Application.loadedLevel - 2 == 12) maxLevelScore = 2000;
        else if (Application.loadedLevel - 2 == 13) maxLevelScore = 2000;
        else if (Application.loadedLevel - 2 == 14) maxLevelScore = 3000;
        else if (Application.loadedLevel - 2 == 15) maxLevelScore = 20000;

        // Seeds the text as "0/max"; later code parses the part before "/" back into counterScore,
        // so this format has to stay.
        scoreText.text = string.Empty + 0 + "/" + maxLevelScore;
	}
	
	public void Update()
    {
        // Preview menu key
		if(Input.GetKeyUp(KeyCode.Escape)) 
			Application.LoadLevel(2);
	
		if(Input.GetButtonDown("Fire1")) // Mouse click
        {
			Ray ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition); // Ray creation under click location

			RaycastHit hit = new RaycastHit ();
			
			// Only hits within 30 units on objects with a Rigidbody count; the piece's clone name
			// picks the tint for the score particle, and an unmatched name keeps the previous
			// color.
			if(Physics.Raycast(ray, out hit, 30) && hit.rigidbody) // Started script from object, which will hit other object
            {
				objectPosition = hit.collider.transform.position; // Locate RaycastHit object position

                // Assest random color from current spawning element
				if(hit.collider.name == "yellow(Clone)")      color = Color.white;
				else if(hit.collider.name == "red(Clone)")    color = Color.red;
				else if(hit.collider.name == "blue(Clone)")   color = Color.blue;
				else if(hit.collider.name == "green(Clone)")  color = Color.green;
				else if(hit.collider.name == "orange(Clone)") color = new Color(1, 0.6f, 0);
					
				// The branch below reads destroyed immediately after this call, so it sees
				// whatever chack's Start has left there.
				hit.collider.gameObject.GetComponent<chack>().Start(); // Start checking script

				if(crackSound) GetComponent<AudioSource>().PlayOneShot(crackSound); // AudioSource
				
				// Takes the number before "/", so "120/1500" gives 120; a text without "/" makes
				// Substring receive -1 and throw.
				counterScore = int.Parse(scoreText.GetComponent<GUIText>().text.Substring(0 , scoreText.GetComponent<GUIText>().text.IndexOf("/")));
			
				if(destroyed <= 0) // If click destroy less then 3 elements
				{
					GameObject score = Instantiate (scoreParticle, objectPosition - new Vector3 (0, 0, 0.3f), Quaternion.identity) as GameObject; //Instantiate particle
					score.GetComponent<Renderer>().material = score10; // Change particle material
					score.GetComponent<Renderer>().material.color = color;	// Change particle color to previous element random color
					
					foreach(Transform t in hit.collider.gameObject.transform)
                    {
						if(t.name == "Wrong touch")	// Searching for sparks object
                        {
							t.gameObject.SetActive(true); // Show sparks object
							StartCoroutine( StopAnimation( t.gameObject ,t.gameObject.GetComponent<ParticleSystem>().duration ) );
						}
					}
									
					GetComponent<AudioSource>().PlayOneShot(wrongSound); // Play wrong sound where itsn't 3 elements
	
					// The penalty stops at zero: 120 becomes 70, while 30 becomes 0.
					if(counterScore >= 50)	scoreText.text = string.Empty + (counterScore - 50) + "/" + maxLevelScore; // Remove 50 points as misscalculation penalty
					else					scoreText.text = "0/" + maxLevelScore;
				}
				else // If more then 3 elements destroyed by single click
				{
					// The value lies between 0 and 1 and picks one of eight win clips in roughly
					// even bands; for example, 0.4 plays winSound3.
					float rnd = UnityEngine.Random.value; // Pick random value
					
					// Different sounds for in range random value
					if(rnd < 0.13f)			GetComponent<AudioSource>().PlayOneShot(winSound);
					else if(rnd < 0.25f) 	GetComponent<AudioSource>().PlayOneShot(winSound1);
					else if(rnd < 0.37f) 	GetComponent<AudioSource>().PlayOneShot(winSound2);
					else if(rnd < 0.5f) 	GetComponent<AudioSource>().PlayOneShot(winSound3);
					else if(rnd < 0.61f) 	GetComponent<AudioSource>().PlayOneShot(winSound4);
					else if(rnd < 0.74f) 	GetComponent<AudioSource>().PlayOneShot(winSound5);
					else if(rnd < 0.86f) 	GetComponent<AudioSource>().PlayOneShot(winSound6);
					else					GetComponent<AudioSource>().PlayOneShot(winSound7);
				}
			}
		}
	}
	
	/// <summary>
	/// Uses counterScore as read by the latest click in Update, so each write below replaces the
	/// text instead of adding to what it currently shows.
	/// </summary>
	public IEnumerator scoresCalculation(GameObject toDestroy) // Points calculation by particle different scores
    {
		int scorePoints = 0;
		yield return new WaitForSeconds(0.2f); // Required because of particle instantiation between elements delay
		
		// Tiers: 3 gives 30, 4 gives 50, 5 gives 100, 6 gives 150, 7 gives 200, 8 or 9 give 300,
		// and 10 or more give 500; 1 or 2 match no tier and score 0.
		if(destroyed == 3)
        {
			GameObject score1 = Instantiate (scoreParticle, objectPosition - new Vector3 (0, 0, 0.3f), Quaternion.identity) as GameObject;
			score1.GetComponent<Renderer>().material = score30;
			score1.GetComponent<Renderer>().material.color = color;
			scorePoints = 30;
			scoreText.text = string.Empty + (counterScore + scorePoints) + "/" + maxLevelScore;
			comboSound = comboSound3;
		}
		else if(destroyed == 4)
        {
			GameObject score2 = Instantiate (scoreParticle, objectPosition - new Vector3 (0, 0, 0.3f), Quaternion.identity) as GameObject;
			score2.GetComponent<Renderer>().material = score50;
			score2.GetComponent<Renderer>().material.color = color;
			scorePoints = 50;
			scoreText.text = string.Empty + (counterScore + scorePoints) + "/" + maxLevelScore;
			comboSound = comboSound4;
		}
		else if(destroyed == 5)
        {
			GameObject score3 = Instantiate (scoreParticle, objectPosition - new Vector3 (0, 0, 0.3f), Quaternion.identity) as GameObject;
			score3.GetComponent<Renderer>().material = score100;
			score3.GetComponent<Renderer>().material.color = color;
			scorePoints = 100;
			scoreText.text = string.Empty + (counterScore + scorePoints) + "/" + maxLevelScore;
			comboSound = comboSound5;
		}
		else if(destroyed == 6)
        {
			GameObject score4 = Instantiate (scoreParticle, objectPosition - new Vector3 (0, 0, 0.3f), Quaternion.identity) as GameObject;
			score4.GetComponent<Renderer>().material = score150;
			score4.GetComponent<Renderer>().material.color = color;
			scorePoints = 150;
			scoreText.text = string.Empty + (counterScore + scorePoints) + "/" + maxLevelScore;
			comboSound = comboSound6;
		}
		else if(destroyed == 7)
        {
			GameObject score5 = Instantiate (scoreParticle, objectPosition - new Vector3 (0, 0, 0.3f), Quaternion.identity) as GameObject;
			score5.GetComponent<Renderer>().material = score200;
			score5.GetComponent<Renderer>().material.color = color;
			scorePoints = 200;
			scoreText.text = string.Empty + (counterScore + scorePoints) + "/" + maxLevelScore;
			comboSound = comboSound7;
		}
		else if(destroyed == 8 || destroyed == 9)
        {
			GameObject score6 = Instantiate (scoreParticle, objectPosition - new Vector3 (0, 0, 0.3f), Quaternion.identity) as GameObject;
			score6.GetComponent<Renderer>().material = score300;
			score6.GetComponent<Renderer>().material.color = color;
			scorePoints = 300;
			scoreText.text = string.Empty + (counterScore + scorePoints) + "/" + maxLevelScore;
			comboSound = comboSound8;
		}
		else if(destroyed >= 10)
        {
			GameObject score7 = Instantiate (scoreParticle, objectPosition - new Vector3 (0, 0, 0.3f), Quaternion.identity) as GameObject;
			score7.GetComponent<Renderer>().material = score500;
			score7.GetComponent<Renderer>().material.color = color;
			scorePoints = 500;
			scoreText.text = string.Empty + (counterScore + scorePoints) + "/" + maxLevelScore;
			comboSound = comboSound10;
		}
	
		// Skipped when destroyed is 0 or less, so a miss leaves the combo state as it was.
		if(destroyed > 0) // Score combo calculations
        {
			// Two 4-piece clears in a row move lastClickCount from 1 to 2, show the 2x badge and
			// set the text to counterScore + 50 * 2.
			if(lastClickQuantity == destroyed && destroyed > 2)
            {
				lastClickCount++;
				
				if(lastClickCount > 1)
                {
					GetComponent<AudioSource>().PlayOneShot(comboSound);
				
					GameObject scoreX = Instantiate (scoreParticleX, objectPosition - new Vector3 (0.5f, 0, 0.3f), Quaternion.identity) as GameObject;
					
					if(lastClickCount == 2) 		scoreX.GetComponent<Renderer>().material = score2x;
					if(lastClickCount == 3) 		scoreX.GetComponent<Renderer>().material = score3x;
					if(lastClickCount == 4) 		scoreX.GetComponent<Renderer>().material = score4x;
					// Multipliers above 5 still show the 5x badge, while the score uses the full
					// lastClickCount.
					if(lastClickCount >= 5) 		scoreX.GetComponent<Renderer>().material = score5x;
					
					scoreX.GetComponent<Renderer>().material.color = Color.yellow;
					
					// Add up scores
					scoreText.text = string.Empty + (counterScore + (scorePoints * lastClickCount)) + "/" + maxLevelScore;
				}
			}
			else	lastClickCount = 1; // First click combo
			
			// Stored for every positive count, so a 1- or 2-piece clear breaks a chain: the next
			// clear compares against it and sets lastClickCount back to 1.
			lastClickQuantity = destroyed;
		}
	
		Destroy(toDestroy);
		// Cleared only here, after the wait, so destroyed keeps this clear's count until then.
		destroyed = 0;
	}
	
	/// <summary>
	/// Hides the sparks after the particle system's duration; the check skips a child that was
	/// already destroyed with its piece.
	/// </summary>
	public IEnumerator StopAnimation(GameObject child, float duration) // Sparkles hiding
    {
		yield return new WaitForSeconds(duration);
		if(child)	child.SetActive(false);
	}
}
