/*
 * Each physics step pins the rigidbody to z = 0 and zeroes its z rotation, leaving x and y free.
 */
using UnityEngine;
[System.Serializable]
public class zlock : MonoBehaviour {
	public void FixedUpdate(){
		GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y, 0);
		Quaternion rotation = GetComponent<Rigidbody>().rotation;
		rotation = Quaternion.Euler(rotation.eulerAngles.x, rotation.eulerAngles.y, 0);
		GetComponent<Rigidbody>().rotation = rotation;
	}

}
