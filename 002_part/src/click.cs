/*
 * Plays its sound once when clicked and then removes the object, but only while the shared switch
 * is on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class click : MonoBehaviour
{
	/// <summary>
	/// Static, so one value is shared by every instance; each Start sets it back to true.
	/// </summary>
	static public bool turnOn = true;
	// Use this for initialization
	
	public virtual void  Start ()
	{
		turnOn = true;
	}
	
	public virtual IEnumerator OnMouseDown ()
	{
		if (turnOn == true)
		{
			// A switch for press button
			GetComponent<AudioSource>().Play();
			// Waits a tenth of a second after starting the sound before the object is destroyed.
			yield return new WaitForSeconds(0.1f);
			Object.Destroy(gameObject);
		}
	}
}
