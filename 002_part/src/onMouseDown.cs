using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class onMouseDown : MonoBehaviour {
	public float saveTime;

	public virtual void Update ()
	{
		if (UnityEngine.Time.time <= this.saveTime + 0.05f) {
			return;
		}

		RaycastHit hit = default(RaycastHit);
		if (UnityEngine.Input.touchCount >= 1) {
			if (UnityEngine.Input.GetTouch (0).phase == TouchPhase.Began) {
				Ray ray = ((UnityEngine.Component)this).GetComponent<Camera> ().ScreenPointToRay (UnityEngine.Input.GetTouch (0).position);

				if (UnityEngine.Physics.Raycast (ray, out hit)) {
					((UnityEngine.Component)hit.transform).gameObject.SendMessage ("OnMouseDown");
					this.saveTime = UnityEngine.Time.time;
				}
			}
		}
	}
	
	public virtual void Main ()
	{
	}
}
