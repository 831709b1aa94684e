using UnityEngine;
using System.Collections;

public class AnimationLoopManagement : MonoBehaviour {

    private float Counter = 0;
    public bool LightOn = false;
    public bool ParticleSystemOff = true;
    public int SecondsInterval = 20;
    public float LightMin = 4.0f;
    public float LightMax = 5.0f;

    // Update is called once per frame
    void Update () {

        Counter += 10 * Time.deltaTime;
        int nextLoop = (int)Counter % SecondsInterval;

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
        else if (nextLoop == SecondsInterval)
        {
            // Particle System
            if (ParticleSystemOff == false)
            {
                GetComponent<ParticleSystem>().Stop();
                GetComponent<Animation>().Stop();
            }
            
        }
	}

    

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
