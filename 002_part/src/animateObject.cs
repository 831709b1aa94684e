/*
 * Drives the monster characters' random animations. Every frame, Update scans all child transforms
 * for the five "mini-mon_N_animations" objects and picks clips from one of two name lists. In the
 * scene named "main", it uses the long list, breaks monsters out of idle with a cross-fade and
 * queues more clips. In other scenes, it only cross-fades a clip from the short list once the
 * monster's current animation has stopped. The two coroutines offer a delayed random start and a
 * timed end to pauseAnimation, which gates Update.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class animateObject : MonoBehaviour
{
	private float savedTime;
	private float startTime;
	private bool pauseAnimation;
	/// <summary>
	/// The short clip list used outside the "main" scene.
	/// </summary>
	public UnityScript.Lang.Array arrayAnimations;
	/// <summary>
	/// The full clip list used only in the "main" scene; every name must exist on each monster's
	/// Animation component.
	/// </summary>
	public UnityScript.Lang.Array arrayAnimationsMain;
	private int resetAnimation;
	private object animationNameToCheckReset;
	
	private int countAnimations;
	private int countAnimationsMain;
	
	private bool firstAnim1;
	private bool firstAnim2;
	private bool firstAnim3;
	private bool firstAnim4;
	private bool firstAnim5;
	
	public animateObject()
	{
		
		arrayAnimations = new UnityScript.Lang.Array(new object[]{"walk_01", "run_01", "action_04"});
		arrayAnimationsMain = new UnityScript.Lang.Array(new object[]{"walk_01", "walk_02", "walk_03", "walk_04", "run_01", "run_02", "run_03", "action_01", "action_02", "action_03", "action_04", "death_01", "death_02", "up_01", "up_02", "emo_01", "emo_02", "emo_03", "emo_04", "emo_05", "emo_06", "idle_01", "idle_02", "idle_03", "idle_04"});
	}

	public virtual void  Awake ()
	{
		startTime = Time.time;
		savedTime = Time.time;
		
		pauseAnimation = false;
		
		// The count is taken once, so later changes to the list are not picked up.
		countAnimations = arrayAnimations.length;
		
		// Set only in "main"; elsewhere it stays 0, and only the other branch reads the short
		// list.
		if (Application.loadedLevelName == "main")
			countAnimationsMain = arrayAnimationsMain.length;
		
	}
	
	public virtual void  Update ()
	{
		if (!pauseAnimation)
		{
			// Includes this object's own transform, and is fetched again every frame.
			Component[] transforms = GetComponentsInChildren(typeof(Transform));

			for (int i = 0; i < transforms.Length; i++)
			{
				if (Application.loadedLevelName == "main")
				{
					// Only the five named monster objects are driven; every other child is
					// skipped.
					if (transforms[i].name == "mini-mon_1_animations" || transforms[i].name == "mini-mon_2_animations" || transforms[i].name == "mini-mon_3_animations" || transforms[i].name == "mini-mon_4_animations" || transforms[i].name == "mini-mon_5_animations")
					{
						// While idling or in T-pose, the monster cross-fades over 0.3 s into a
						// random clip and queues one more. In any other state, it queues one more
						// clip once the current and queued ones have ended.
						if (transforms[i].GetComponent<Animation>().IsPlaying("idle_01") || transforms[i].GetComponent<Animation>().IsPlaying("idle_02") || transforms[i].GetComponent<Animation>().IsPlaying("idle_03") || transforms[i].GetComponent<Animation>().IsPlaying("idle_04") || transforms[i].GetComponent<Animation>().IsPlaying("T-pose"))
						{
							transforms[i].GetComponent<Animation>().CrossFade(System.Convert.ToString(arrayAnimationsMain[Random.Range(0, countAnimationsMain)]), 0.3f);
							transforms[i].GetComponent<Animation>().PlayQueued(System.Convert.ToString(arrayAnimationsMain[Random.Range(0, countAnimationsMain)]), QueueMode.CompleteOthers);
						}
						else if (! transforms[i].GetComponent<Animation>().isPlaying)
						{
							transforms[i].GetComponent<Animation>().PlayQueued(System.Convert.ToString(arrayAnimationsMain[Random.Range(0, countAnimationsMain)]), QueueMode.CompleteOthers);
						}
					}
				}
				else
				{
					// Outside "main", a new clip starts only when nothing is playing.
					if (transforms[i].name == "mini-mon_1_animations" && ! transforms[i].GetComponent<Animation>().isPlaying)
					{
						transforms[i].GetComponent<Animation>().CrossFade(System.Convert.ToString(arrayAnimations[Random.Range(0, countAnimations)]));
					}
					
					if (transforms[i].name == "mini-mon_2_animations" && ! transforms[i].GetComponent<Animation>().isPlaying)
					{
						transforms[i].GetComponent<Animation>().CrossFade(System.Convert.ToString(arrayAnimations[Random.Range(0, countAnimations)]));
					}
					
					if (transforms[i].name == "mini-mon_3_animations" && ! transforms[i].GetComponent<Animation>().isPlaying)
					{
						transforms[i].GetComponent<Animation>().CrossFade(System.Convert.ToString(arrayAnimations[Random.Range(0, countAnimations)]));
					}
					
					if (transforms[i].name == "mini-mon_4_animations" && ! transforms[i].GetComponent<Animation>().isPlaying)
					{
						transforms[i].GetComponent<Animation>().CrossFade(System.Convert.ToString(arrayAnimations[Random.Range(0, countAnimations)]));
					}
					
					if (transforms[i].name == "mini-mon_5_animations" && ! transforms[i].GetComponent<Animation>().isPlaying)
					{
						transforms[i].GetComponent<Animation>().CrossFade(System.Convert.ToString(arrayAnimations[Random.Range(0, countAnimations)]));
					}
				}
			}
			
			
		}
	}
	
	////////// delay random animations 

	public virtual IEnumerator playRandomAnimation (Transform t, string anim)
	{
		// Random delay of 0 to 6 seconds, so monsters started together fall out of step.
		yield return new WaitForSeconds(Random.value * 6);
		
		// A long 1.9 second blend makes the change gradual.
		t.GetComponent<Animation>().CrossFade(anim, 1.9f);
	}
	
	// //// PAUSE ANIMATION /////  PAUSE ANIMATION /////  PAUSE ANIMATION /////  PAUSE ANIMATION /////
	
	public virtual IEnumerator waitForMe (float seconds)
	{
		// Unpauses Update after the given seconds.
		yield return new WaitForSeconds(seconds);
		pauseAnimation = false;
	}
}
