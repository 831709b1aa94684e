/*
 * Each time the object is enabled it waits timeBeforeDestruct seconds, then deactivates the object
 * if OnlyDeactivate is set or destroys it otherwise. The break ends the loop after one pass.
 */
using UnityEngine;
using System.Collections;


public class AutoDestruct : MonoBehaviour
{
    public bool OnlyDeactivate;
    public float timeBeforeDestruct = 0.5f;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");

    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeBeforeDestruct);
            if (OnlyDeactivate)
            {
                gameObject.SetActive(false);
            }
            else
            {
                Destroy(gameObject);
            }
            break;
        }
    }
}
