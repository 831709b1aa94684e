using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class killer : MonoBehaviour {
	public GameObject lives0;
	public GameObject lives1;
	public GameObject lives2;
	public GameObject lives3;

	[NonSerialized]
	public static bool enable = true;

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
			UnityEngine.Object.Destroy (((UnityEngine.Component)collider.transform).gameObject);
			lives--;
			if (lives == 3) {
				((UnityEngine.Behaviour)((UnityEngine.Component)this.lives3.transform).GetComponent<GUITexture> ()).enabled = (true);
			} else {
				if (lives == 2) {
					((UnityEngine.Behaviour)((UnityEngine.Component)this.lives3.transform).GetComponent<GUITexture> ()).enabled = (false);
					((UnityEngine.Behaviour)((UnityEngine.Component)this.lives2.transform).GetComponent<GUITexture> ()).enabled = (true);
				} else {
					if (lives == 1) {
						((UnityEngine.Behaviour)((UnityEngine.Component)this.lives3.transform).GetComponent<GUITexture> ()).enabled = (false);
						((UnityEngine.Behaviour)((UnityEngine.Component)this.lives2.transform).GetComponent<GUITexture> ()).enabled = (false);
						((UnityEngine.Behaviour)((UnityEngine.Component)this.lives1.transform).GetComponent<GUITexture> ()).enabled = (true);
					} else {
						if (!this.restart.activeSelf) {
							killer.enable = false;
							((UnityEngine.Behaviour)((UnityEngine.Component)this.lives3.transform).GetComponent<GUITexture> ()).enabled = (false);
							((UnityEngine.Behaviour)((UnityEngine.Component)this.lives2.transform).GetComponent<GUITexture> ()).enabled = (false);
							((UnityEngine.Behaviour)((UnityEngine.Component)this.lives1.transform).GetComponent<GUITexture> ()).enabled = (false);
							((UnityEngine.Behaviour)((UnityEngine.Component)this.lives0.transform).GetComponent<GUITexture> ()).enabled = (true);
							((UnityEngine.Behaviour)((UnityEngine.Component)Camera.main.GetComponent<clickdetecting> ())).enabled = (false);
							((UnityEngine.Behaviour)((UnityEngine.Component)this.time.GetComponent<winLost> ())).enabled = (false);
							((UnityEngine.Behaviour)((UnityEngine.Component)Camera.main.GetComponent<clickdetecting> ())).enabled = (false);
							((UnityEngine.Behaviour)((UnityEngine.Component)this.container.GetComponent<instantiate>())).enabled = (false);
							StartCoroutine (this.afterGlassBrake ());
						}
					}
				}
			}
		}
	}
	
	public virtual IEnumerator afterGlassBrake ()
	{
		Component[] transforms = this.container.GetComponentsInChildren (typeof (UnityEngine.Transform));

		for (int t = 0; t < ((System.Array)transforms).Length; t++) {
			if (((UnityEngine.Transform)transforms[t]).name == "mini-mon_1_animations" || ((UnityEngine.Transform)transforms[t]).name == "mini-mon_2_animations" || ((UnityEngine.Transform)transforms[t]).name == "mini-mon_3_animations" || ((UnityEngine.Transform)transforms[t]).name == "mini-mon_4_animations" || ((UnityEngine.Transform)transforms[t]).name == "mini-mon_5_animations") {
				foreach (AnimationState state in ((UnityEngine.Component)transforms[t]).GetComponent<Animation> ()) {
					state.speed = (0.4f);
				}

				((UnityEngine.Component)transforms[t]).GetComponent<Animation> ().CrossFade ("jump_03", 0.1f);
				((UnityEngine.Component)transforms[t]).GetComponent<Animation> ().PlayQueued ("jump_03", QueueMode.CompleteOthers);
			}
		}

		yield return new WaitForSeconds (1.5f);
		GameObject _standardAssets = GameObject.Find ("_Standard Asset");
		_standardAssets.GetComponent<AudioSource> ().volume = 0.2f;
		ballsound.volumeUp = true;
		((UnityEngine.Behaviour)this).enabled = (false);
		yield return new WaitForSeconds (1.5f);
		((UnityEngine.Component)this.winText2).GetComponent<GUITexture> ().texture = (this.LostPicture);
		((UnityEngine.Behaviour)((UnityEngine.Component)this.winText2).GetComponent<GUITexture> ()).enabled = (true);
		this.backtomenu.SetActive (true);
		this.restart.SetActive (true);
		_standardAssets.GetComponent<AudioSource> ().volume = 0.5f;
		((UnityEngine.Component)this).GetComponent<AudioSource> ().Play ();
		((UnityEngine.Component)this.winText2).GetComponent<GUITexture> ().texture = (this.LostPicture);
		((UnityEngine.Behaviour)((UnityEngine.Component)this.winText2).GetComponent<GUITexture> ()).enabled = (true);
		this.backtomenu.SetActive (true);
		this.restart.SetActive (true);
		
		if (!this.playOnce) {
			if (UnityEngine.Random.value < 0.5f) {
				((UnityEngine.Component)this).GetComponent<AudioSource> ().PlayOneShot (this.lostSound, (float)1);
				this.playOnce = true;
			} else {
				((UnityEngine.Component)this).GetComponent<AudioSource> ().PlayOneShot (this.lostSound2, (float)1);
				this.playOnce = true;
			}
		}
		
		this.Destroying ();
		this.finalMonsterLost.SetActive (true);
	}
	
	public virtual void Destroying ()
	{
		foreach (Transform trans in this.container.transform) {
			if (explosion) {
				GameObject explosionInstance = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate (this.explosion, trans.transform.position, trans.transform.rotation));
			}

			UnityEngine.Object.Destroy (((UnityEngine.Component)trans).gameObject);
			Color[] colorArray = this.particle.GetComponent<ParticleAnimator> ().colorAnimation;
			colorArray [0] = Color.white;
			colorArray [1] = Color.white;
			colorArray [2] = Color.white;
			colorArray [3] = Color.white;
			colorArray [4] = Color.white;
			this.particle.GetComponent<ParticleAnimator> ().colorAnimation = (colorArray);
			GameObject particleExplosion = (UnityEngine.GameObject)UnityEngine.Object.Instantiate (this.particle, trans.transform.position, trans.transform.rotation) as GameObject;
		}

		((UnityEngine.Behaviour)this).enabled = (false);
	}
	
	public virtual void Main ()
	{
	}
}
