/*
 * Fades the material's alpha in and then out, and loads scene index 1 when it is almost invisible.
 */
using UnityEngine;

[System.Serializable]
public class ColorFader : MonoBehaviour
{
	private bool disappear;


	public ColorFader()
	{
		disappear = true;
	}
	

	public virtual void  Update ()
	{
		// Fades in at 0.3 per second; from zero, reaching 0.95 takes about 3.2 seconds.
		if (disappear)
		{
			Color tmpColor = GetComponent<Renderer>().material.color;
			tmpColor.a += 0.3f * Time.deltaTime;
			GetComponent<Renderer>().material.color = tmpColor;
		}
		
		// Once 0.95 is reached, the direction flips for good, and in that same frame the fade-out
		// step also runs.
		if (GetComponent<Renderer>().material.color.a >= 0.95f)
			disappear = false;
		
		if (disappear == false)
		{
			// Fades out at 0.5 per second, so 0.95 drops to 0.01 in about 1.9 seconds.
			Color tmpColor = GetComponent<Renderer>().material.color;
			tmpColor.a -= 0.5f * Time.deltaTime;
			GetComponent<Renderer>().material.color = tmpColor;
		}
		
		// Checking the flag as well means a material that starts near zero fades in first and does
		// not load at once. The load is started once; the fader then stops.
		if (GetComponent<Renderer>().material.color.a <= 0.01f)
			if (disappear == false)
			{
				Application.LoadLevelAsync(1);
				enabled = false;
			}
	}
}
