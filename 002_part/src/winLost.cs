/*
 * Counts down a per-level time limit each frame and shows the remaining seconds in this object's
 * GUIText. It reads the current score from the scores text and, when the countdown hits zero,
 * decides win or loss once, guarded by startAnimation. A win runs deathMonster, and a loss runs
 * afterGlassBrake. Both routes end in Destroying, which clears the container's children one at a
 * time with effects.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class winLost : MonoBehaviour
{
	public GUIText scores;
	public GUITexture winText;
	public GameObject container;
	public GameObject particle;
	public GUITexture winText2;
	public GameObject nextlevel;
	public GameObject restart;
	public Texture LostPicture;
	
	/// <summary>
	/// Seconds allowed for the current level, set every frame from the scene index in Update.
	/// </summary>
	private int levelTimer;
	/// <summary>
	/// Seconds elapsed since this component began updating; roundedRT is its floor, so the
	/// countdown steps once per whole second.
	/// </summary>
	private float reactionTime=0f;
	private int roundedRT=0;
	public int maxLevelScore;
	public int counterScore;
	public GameObject explosion;
	public GameObject winEffect;
	public AudioClip winSound;
	public AudioClip winSound2;
	public AudioClip lostSound;
	public AudioClip lostSound2;
	public bool playOnce;
	public GameObject finalExplosion;
	public GameObject finalMonsterLost;
	public bool testApp = false;
	/// <summary>
	/// Set when the win or loss branch first fires, so neither branch can start its coroutine
	/// again.
	/// </summary>
	private bool startAnimation;
	
	public void Start () {
		nextlevel.SetActive(false);
		restart.SetActive(false);
		playOnce = false;
	}

	public void Update () {
		reactionTime += Time.deltaTime;
		roundedRT = (int)Mathf.Floor(reactionTime);
		// The level number is the scene index minus 2, so scene 5 gives level 3 with 150 seconds
		// and a target of 1500. Level 0, level 16 and testApp are checked last and override any
		// earlier match.
		if(Application.loadedLevel-2 == 1){
			levelTimer=350;
			maxLevelScore=1000;
		}	
		if(Application.loadedLevel-2 == 2){
			levelTimer=100;
			maxLevelScore=1500;
		}	
		else if(Application.loadedLevel-2 == 3){
			levelTimer=150;
			maxLevelScore=1500;
		}	
		else if(Application.loadedLevel-2 == 4){
			levelTimer=170;
			maxLevelScore=1500;
		}
		else if(Application.loadedLevel-2 == 5){
			levelTimer=200;
			maxLevelScore=1500;
		}
		else if(Application.loadedLevel-2 == 6){
			levelTimer=180;
			maxLevelScore=1500;
		}
		else if(Application.loadedLevel-2 == 7){
			levelTimer=170;
			maxLevelScore=1500;
		}
		else if(Application.loadedLevel-2 == 8){
			levelTimer=160;
			maxLevelScore=1500;
		}
		else if(Application.loadedLevel-2 == 9){
			levelTimer=170;
			maxLevelScore=2000;
		}
		else if(Application.loadedLevel-2 == 10){
			levelTimer=160;
			maxLevelScore=2000;
		}
		else if(Application.loadedLevel-2 == 11){
			levelTimer=170;
			maxLevelScore=2000;
		}
		else if(Application.loadedLevel-2 == 12){
			levelTimer=160;
			maxLevelScore=2000;
		}
		else if(Application.loadedLevel-2 == 13){
			levelTimer=150;
			maxLevelScore=2000;
		}
		else if(Application.loadedLevel-2 == 14){
			levelTimer=150;
			maxLevelScore=2000;
		}
		else if(Application.loadedLevel-2 == 15){
			levelTimer=140;
			maxLevelScore=3000;
		}
		
		if(Application.loadedLevel-2 == 16){
			levelTimer=900;
			maxLevelScore=20000;
		}
		if(Application.loadedLevel-2==0){
			levelTimer=8;
			maxLevelScore=1000;
		}
		if(testApp){
			levelTimer=15;
			maxLevelScore=10;
		}

		int numPos;
		// The score text must hold an integer before a slash, as in "1200/1500": IndexOf gives 4
		// and Substring(0,4) gives "1200". Without a slash, Substring throws.
		numPos = scores.GetComponent<GUIText>().text.IndexOf("/");

		counterScore = int.Parse(scores.GetComponent<GUIText>().text.Substring(0,numPos));
		// Display is clamped at 0 once elapsed time passes the limit.
		if(levelTimer-roundedRT < 0)
		GetComponent<GUIText>().text="0";
		else GetComponent<GUIText>().text= "" + (levelTimer-roundedRT);
		
		// Fires during the second when rounded elapsed time equals the limit and the target is
		// met.
		if(levelTimer-roundedRT == 0 && counterScore >= maxLevelScore && !startAnimation){
			startAnimation = true;
			StartCoroutine(deathMonster());
			winText.GetComponent<GUITexture>().enabled = true;
			// Only levels below 15 offer a next level.
			if(Application.loadedLevel < 17) 
			{
				nextlevel.SetActive(true);
				// Stores the highest level won, and only ever raises it.
				if(PlayerPrefs.GetInt("killredlevel")<Application.loadedLevel-2)PlayerPrefs.SetInt("killredlevel",Application.loadedLevel-2);
			}	
			if(!playOnce) 
			{
				if (Random.value >= 0.5)
				{
					GetComponent<AudioSource>().PlayOneShot(winSound, 1.0F);
					playOnce = true;
				}	
				else
				{
					GetComponent<AudioSource>().PlayOneShot(winSound2, 1.0F);
					playOnce = true;
				}	
			}
			if(winEffect) winEffect.SetActive(true);
			// Disabling click detection and the container's instantiate component stops further
			// play after the result.
			Camera.main.GetComponent<clickdetecting>().enabled = false;
			container.GetComponent<instantiate>().enabled = false;
		}
		if(levelTimer-roundedRT == 0 && counterScore < maxLevelScore && !startAnimation){
			startAnimation = true;
			killer.enable=false;
			Camera.main.GetComponent<clickdetecting>().enabled = false;
			if(!playOnce)
			{
				if (Random.value >= 0.5)
				{
					GetComponent<AudioSource>().PlayOneShot(lostSound, 1.0F);
					playOnce = true;
				}	
				else
				{
					GetComponent<AudioSource>().PlayOneShot(lostSound2, 1.0F);
					playOnce = true;
				}
			}
			StartCoroutine(afterGlassBrake());
		}
	}
	
	/// <summary>
	/// Plays slowed death animations on every named monster under the container, starting one per
	/// frame. After 3.3 seconds it starts the looping final explosion, and 0.6 seconds later it
	/// begins destroying the monsters.
	/// </summary>
	public IEnumerator deathMonster(){
		Component[] transforms = container.GetComponentsInChildren(typeof(Transform));
		foreach (Component t in transforms) {
		    if(t.name == "mini-mon_1_animations"
		    || t.name == "mini-mon_2_animations"
		    || t.name == "mini-mon_3_animations"
		    || t.name == "mini-mon_4_animations"
		    || t.name == "mini-mon_5_animations"){
			    foreach (AnimationState state in t.GetComponent<Animation>()) {
			        state.speed = 0.1f;
			    }
				t.GetComponent<Animation>().CrossFade("death_01", 0.1f);
				yield return new WaitForEndOfFrame();
			}
		}
		yield return new WaitForSeconds(3.3f);
		finalExplosion.GetComponent<ParticleSystem>().gameObject.SetActive(true);
		finalExplosion.GetComponent<ParticleSystem>().Play();
		finalExplosion.GetComponent<ParticleSystem>().loop = true;
		yield return new WaitForSeconds(0.6f);
		StartCoroutine(Destroying());
	}
	
	/// <summary>
	/// Loss sequence: the spawner stops and the monsters jump. The music is lowered for 1.5 seconds
	/// while ballsound.volumeUp is set. The lost picture and restart button then appear before
	/// destruction begins.
	/// </summary>
	public IEnumerator afterGlassBrake(){
		container.GetComponent<instantiate>().enabled = false;
		Component[] transforms = container.GetComponentsInChildren(typeof(Transform));
		foreach (Component t in transforms) {
		    if(t.name == "mini-mon_1_animations"
		    || t.name == "mini-mon_2_animations"
		    || t.name == "mini-mon_3_animations"
		    || t.name == "mini-mon_4_animations"
		    || t.name == "mini-mon_5_animations"){
			    foreach (AnimationState state in t.GetComponent<Animation>()) {
			        state.speed = 0.6f;
			    }
				t.GetComponent<Animation>().CrossFade("jump_03", 0.1f);
				t.GetComponent<Animation>().PlayQueued("jump_03", QueueMode.CompleteOthers);
			}
		}
		yield return new WaitForSeconds(1.5f);
		var _standardAssets = GameObject.Find("_Standard Asset");
		_standardAssets.GetComponent<AudioSource>().volume = 0.2f;
		ballsound.volumeUp = true;
		// Stops Update so the countdown and result checks halt, while this coroutine keeps
		// running.
		enabled = false;
		yield return new WaitForSeconds(1.5f);
		winText2.GetComponent<GUITexture>().texture=LostPicture;
		winText2.GetComponent<GUITexture>().enabled = true;
		restart.SetActive(true);
		_standardAssets.GetComponent<AudioSource>().volume = 0.5f;
		StartCoroutine(Destroying());
		finalMonsterLost.SetActive(true);
	}
	
	/// <summary>
	/// Takes child 0 each pass because the destroyed child leaves the hierarchy by the next check
	/// after the 1.5-second wait. The loop ends when the container is empty.
	/// </summary>
	public IEnumerator Destroying(){
		while (container.transform.childCount > 0) {
			Transform child = container.transform.GetChild(0);
			if(explosion) {
				Instantiate(explosion, child.position, child.rotation);
			}
			Destroy(child.gameObject);
			// Requires at least five colour entries; all five are set to white and written back
			// before the particle is spawned at the child's place.
			Color[] modifiedColors = this.particle.GetComponent<ParticleAnimator>().colorAnimation;
			modifiedColors[0] = Color.white;
			modifiedColors[1] = Color.white;
			modifiedColors[2] = Color.white;
			modifiedColors[3] = Color.white;
			modifiedColors[4] = Color.white;
			this.particle.GetComponent<ParticleAnimator>().colorAnimation = modifiedColors;
			Instantiate(particle, child.position, child.rotation);
			yield return new WaitForSeconds(1.5f);
		}
		enabled = false;
	}
}
