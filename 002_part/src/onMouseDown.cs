/*
 * Turns the start of a touch into an OnMouseDown message sent to whatever collider the camera ray
 * hits.
 */
using System;
using UnityEngine;

[Serializable]
public class onMouseDown : MonoBehaviour {
	public float saveTime;

	public virtual void Update ()
	{
		// Ignores new touches for 0.05 s after a hit is forwarded.
		if (Time.time <= saveTime + 0.05f) {
			return;
		}

		RaycastHit hit = default(RaycastHit);
		if (Input.touchCount >= 1) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				Ray ray = GetComponent<Camera> ().ScreenPointToRay (Input.GetTouch (0).position);

				if (Physics.Raycast (ray, out hit)) {
					hit.transform.gameObject.SendMessage ("OnMouseDown");
					saveTime = Time.time;
				}
			}
		}
	}
}
