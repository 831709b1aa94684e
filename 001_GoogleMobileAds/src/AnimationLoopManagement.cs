/*
 * Drives a repeating cycle from a timer that counts tenths of a second. At the start of each cycle
 * it plays the particle system and animation when ParticleSystemOff is false, and flickers the
 * light when LightOn is true. One step before the cycle ends it stops the particles and animation
 * again.
 */
using UnityEngine;
using System.Collections;

public class AnimationLoopManagement : MonoBehaviour {

    private float Counter = 0;
    private int lastStep = -1;
    public bool LightOn = false;
    public bool ParticleSystemOff = true;
    public int SecondsInterval = 20;
    public float LightMin = 4.0f;
    public float LightMax = 5.0f;

    // Update is called once per frame
    void Update () {

        // Counter rises by 10 per second, so each whole-number step lasts 0.1 s.
        Counter += 10 * Time.deltaTime;
        // Once for each step of the counter, however many frames it lasts.
        if ((int)Counter == lastStep) return;
        lastStep = (int)Counter;
        // This is the position in a cycle of SecondsInterval steps. With the default 20, step 40
        // gives 0, which starts the cycle at 4.0 s, and step 39 gives 19, which stops it at 3.9 s.
        int nextLoop = lastStep % SecondsInterval;

        if (nextLoop == 0) {
            if (ParticleSystemOff == false)
            {
                // Anim on Loop Mode
                // Particle System
                GetComponent<ParticleSystem>().Play();
                GetComponent<ParticleSystem>().loop = true;
                GetComponent<Animation>().Play();
            }

            if (LightOn == true)
            {
                // LightOnOffLoop On
                StartCoroutine(LightOnOff());
            }
        }
        else if (nextLoop == SecondsInterval - 1)
        {
            // Particle System
            if (ParticleSystemOff == false)
            {
                GetComponent<ParticleSystem>().Stop();
                GetComponent<Animation>().Stop();
            }
            
        }
	}

    

    /// <summary>
    /// Switches the light range between LightMax and LightMin every half second, making six
    /// settings over 2.5 s and ending on LightMin.
    /// </summary>
    IEnumerator LightOnOff()
    {
        GetComponent<Light>().range = LightMax;
        yield return new WaitForSeconds(0.5f);
        GetComponent<Light>().range = LightMin;
        yield return new WaitForSeconds(0.5f);
        GetComponent<Light>().range = LightMax;
        yield return new WaitForSeconds(0.5f);
        GetComponent<Light>().range = LightMin;
        yield return new WaitForSeconds(0.5f);
        GetComponent<Light>().range = LightMax;
        yield return new WaitForSeconds(0.5f);
        GetComponent<Light>().range = LightMin;
    }

}
