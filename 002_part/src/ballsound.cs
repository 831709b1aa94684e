/*
 * Sets a ball's collision sound and lowers its volume over successive collisions, until the
 * counter stops at a fixed value.
 */
using UnityEngine;

[System.Serializable]
public class ballsound : MonoBehaviour
{
	public AudioClip collisionSound;
	static public bool volumeUp;
	/// <summary>
	/// Counts collisions made while the source is silent: 0, 1, 2, then 3, and after that 5.
	/// </summary>
	private byte play;
	
	// Use this for initialization
	
	public virtual void  Start ()
	{
		volumeUp = false;
	}
	
	public virtual void  OnCollisionEnter ()
	{
		// The static flag is shared by all balls and is cleared by every Start; while it is set,
		// each ball's counter resets to 0.
		if (volumeUp)
			play = 0;
		GetComponent<AudioSource >().clip = collisionSound;
		
		// Trace: the first collision gives volume 0.7 and play 1, the second 0.4 and 2, and the
		// third 0.2 and 3. From the fourth, play is 5 and the volume stays at 0.2.
		if (play == 1)
			GetComponent<AudioSource >().volume = 0.4f;
		else if (play == 2)
			GetComponent<AudioSource >().volume = 0.2f;
		else if (play == 0)
			GetComponent<AudioSource >().volume = 0.7f;
		else
			play = 5;
		
		if (! GetComponent<AudioSource >().isPlaying && play <= 2)
			play++;
	}
}
