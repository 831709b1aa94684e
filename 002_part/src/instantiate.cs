/*
 * Spawns random prefabs from ballsArray as children of this object on a timer, at a random x
 * within limits scaled by the screen's aspect ratio. Start sets the per-scene interval and the
 * aspect ratio. Update adds up frame time and, once it passes the interval, spawns one piece and
 * rewinds the timer by a per-scene offset.
 */
using UnityEngine;
using System;

[Serializable]
public class instantiate : MonoBehaviour
{
	public Transform[] ballsArray;
	public float instantiateSpeed = 0.35f;
	public float randomfloat;
	private float time;
	private float proportion;
	private float ww;
	private float hh;
	public float objectPropotion = 1.8f;
	public float leftLimitObjects = -1.1f;
	public float rightLimitObjects = 1.5f;

	public void Start()
    {
        // Scenes 13 to 17 shorten the interval from the default 0.35 s.
        if (Application.loadedLevel == 13)      instantiateSpeed = 0.34f;
        else if (Application.loadedLevel == 14) instantiateSpeed = 0.34f;
        else if (Application.loadedLevel == 15) instantiateSpeed = 0.33f;
        else if (Application.loadedLevel == 16) instantiateSpeed = 0.33f;
        else if (Application.loadedLevel == 17) instantiateSpeed = 0.32f;

		ww = Screen.width;
		hh = Screen.height;
		
		// Differences between resolutions
		proportion = ww / hh; 
	}
	
	public void Update()
    {
		time += Time.deltaTime;
		
		// After a spawn, the next one waits the interval minus the reset value: scene 2 waits 0.35
		// + 0.2 = 0.55 s, and scene 15 waits 0.33 - 0.1 = 0.23 s.
		if(time >= instantiateSpeed) // Objects spawning delay
        {
			// Ratios of 1.5 or less, such as 4:3 at about 1.33, are treated as 1.6.
			if(proportion <= 1.5f)	 proportion = 1.6f; // If it's 1.0 ratio then it's 1.6
			
			// Rounding a value from -0.4 to Length-0.6 yields each index from 0 to Length-1; with
			// 5 prefabs the top value, 4.4, rounds to 4.
			float index = Mathf.Round(UnityEngine.Random.Range(-0.4f, ballsArray.Length - 0.6f)); // Pick random element from ballsArray seach time

			// At 16:9 the ratio is about 1.78, so x spans about -1.96 to 2.67 and the scale factor
			// becomes 1.78 / 1.8, about 0.99.
			Transform ball = Instantiate (ballsArray[(int)index], new Vector3(UnityEngine.Random.Range(leftLimitObjects * proportion, rightLimitObjects * proportion), transform.position.y, 0), transform.rotation) as Transform;
			ball.parent = transform; // Attach spawned element to spawner
			
			ball.Rotate(0,0,0);
			
			// Objects differences between different resolutions
			ball.GetComponent<Renderer>().transform.localScale = new Vector3(
				ball.transform.localScale.x * proportion / objectPropotion, 
				ball.transform.localScale.y * proportion / objectPropotion, 
				ball.transform.localScale.z * proportion / objectPropotion);
			
			// In different levels, there are different random spawning
			if(Application.loadedLevel == 2) 		time = -0.2f;
			else if(Application.loadedLevel == 3) 	time = -0.2f;
			else if(Application.loadedLevel == 4) 	time = -0.2f;
			else if(Application.loadedLevel == 5) 	time = -0.2f;
			else if(Application.loadedLevel == 6) 	time = -0.2f;
			else if(Application.loadedLevel == 7) 	time = -0.1f;
			else if(Application.loadedLevel == 8) 	time = -0.1f;
			else if(Application.loadedLevel == 9) 	time = -0.1f;
			else if(Application.loadedLevel == 10) 	time = -0.1f;
			else if(Application.loadedLevel == 11) 	time = -0.1f;
			else if(Application.loadedLevel == 12) 	time = -0.1f;
			else if(Application.loadedLevel == 13) 	time = -0.1f;
			else if(Application.loadedLevel == 14) 	time = -0.1f;
			else if(Application.loadedLevel == 15) 	time = 0.1f;
			else if(Application.loadedLevel == 16) 	time = 0.1f;
			else if(Application.loadedLevel == 17) 	time = 0.1f;
		}
	}
}
