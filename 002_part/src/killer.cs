/*
 * Counts lives as objects enter this trigger, destroying each one and switching the GUI textures
 * to match the count. When lives run out, it disables input, the timer and the container's
 * spawner, then runs a coroutine. The coroutine animates the monsters, shows the lost screen,
 * plays a sound and finally replaces every container child with effects.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class killer : MonoBehaviour {
	public GameObject lives0;
	public GameObject lives1;
	public GameObject lives2;
	public GameObject lives3;

	/// <summary>
	/// Static, so it is shared by every killer instance. Once it is cleared after a loss, later
	/// trigger entries do nothing until Start sets it again.
	/// </summary>
	[NonSerialized]
	public static bool enable = true;

	/// <summary>
	/// Starts at 3, and each trigger entry subtracts one before the display is chosen, so the first
	/// hit leaves 2.
	/// </summary>
	public int lives = 3;
	public GUIText time;

	public GameObject container;

	public GUITexture winText2;

	public GUITexture winText;

	public AudioClip lostSound;

	public AudioClip lostSound2;

	public bool playOnce;

	public Texture LostPicture;

	public GameObject restart;

	public GameObject backtomenu;

	public string scoreMsgToShow;

	public GameObject finalMonsterLost;

	public GameObject explosion;

	public GameObject particle;

	public virtual void Start ()
	{
		killer.enable = true;
	}
	
	public virtual void OnTriggerEnter (Collider collider)
	{
		if (enable) {
			Destroy (collider.gameObject);
			lives--;
			if (lives == 3) {
				lives3.GetComponent<GUITexture> ().enabled = true;
			} else {
				if (lives == 2) {
					lives3.GetComponent<GUITexture> ().enabled = false;
					lives2.GetComponent<GUITexture> ().enabled = true;
				} else {
					if (lives == 1) {
						lives3.GetComponent<GUITexture> ().enabled = false;
						lives2.GetComponent<GUITexture> ().enabled = false;
						lives1.GetComponent<GUITexture> ().enabled = true;
					} else {
						// Restart is only activated by the losing coroutine, so an active restart
						// means that sequence already ran and it is not started twice.
						if (!restart.activeSelf) {
							killer.enable = false;
							lives3.GetComponent<GUITexture> ().enabled = false;
							lives2.GetComponent<GUITexture> ().enabled = false;
							lives1.GetComponent<GUITexture> ().enabled = false;
							lives0.GetComponent<GUITexture> ().enabled = true;
							Camera.main.GetComponent<clickdetecting> ().enabled = false;
							time.GetComponent<winLost> ().enabled = false;
							Camera.main.GetComponent<clickdetecting> ().enabled = false;
							container.GetComponent<instantiate> ().enabled = false;
							StartCoroutine (afterGlassBrake ());
						}
					}
				}
			}
		}
	}
	
	public virtual IEnumerator afterGlassBrake ()
	{
		// Collects the container's own Transform and those of its active descendants.
		Component[] transforms = container.GetComponentsInChildren (typeof (Transform));

		for (int t = 0; t < transforms.Length; t++) {
			if (transforms[t].name == "mini-mon_1_animations" || transforms[t].name == "mini-mon_2_animations" || transforms[t].name == "mini-mon_3_animations" || transforms[t].name == "mini-mon_4_animations" || transforms[t].name == "mini-mon_5_animations") {
				// Setting every state to speed 0.4 makes the queued jump play at under half speed.
				foreach (AnimationState state in transforms[t].GetComponent<Animation> ()) {
					state.speed = 0.4f;
				}

				transforms[t].GetComponent<Animation> ().CrossFade ("jump_03", 0.1f);
				// CompleteOthers starts the queued jump only after the other playing animations
				// end.
				transforms[t].GetComponent<Animation> ().PlayQueued ("jump_03", QueueMode.CompleteOthers);
			}
		}

		// The two 1.5 s waits put the result screen about 3 seconds after the last life is lost.
		yield return new WaitForSeconds (1.5f);
		GameObject _standardAssets = GameObject.Find ("_Standard Asset");
		_standardAssets.GetComponent<AudioSource> ().volume = 0.2f;
		ballsound.volumeUp = true;
		enabled = false;
		yield return new WaitForSeconds (1.5f);
		winText2.GetComponent<GUITexture> ().texture = LostPicture;
		winText2.GetComponent<GUITexture> ().enabled = true;
		backtomenu.SetActive (true);
		restart.SetActive (true);
		_standardAssets.GetComponent<AudioSource> ().volume = 0.5f;
		GetComponent<AudioSource> ().Play ();
		winText2.GetComponent<GUITexture> ().texture = LostPicture;
		winText2.GetComponent<GUITexture> ().enabled = true;
		backtomenu.SetActive (true);
		restart.SetActive (true);
		
		// playOnce limits the random choice to a single lost sound per component. A value under
		// 0.5 picks the first clip, so each clip is chosen about half the time.
		if (!playOnce) {
			if (UnityEngine.Random.value < 0.5f) {
				GetComponent<AudioSource> ().PlayOneShot (lostSound, 1f);
				playOnce = true;
			} else {
				GetComponent<AudioSource> ().PlayOneShot (lostSound2, 1f);
				playOnce = true;
			}
		}
		
		Destroying ();
		finalMonsterLost.SetActive (true);
	}
	
	public virtual void Destroying ()
	{
		foreach (Transform trans in container.transform) {
			if (explosion) {
				Instantiate (explosion, trans.position, trans.rotation);
			}

			Destroy (trans.gameObject);
			// The edited colour array is assigned back before the prefab is instantiated, turning
			// its first five entries white.
			Color[] colorArray = particle.GetComponent<ParticleAnimator> ().colorAnimation;
			colorArray [0] = Color.white;
			colorArray [1] = Color.white;
			colorArray [2] = Color.white;
			colorArray [3] = Color.white;
			colorArray [4] = Color.white;
			particle.GetComponent<ParticleAnimator> ().colorAnimation = colorArray;
			Instantiate (particle, trans.position, trans.rotation);
		}

		enabled = false;
	}
}
