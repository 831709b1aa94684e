/*
 * Copies the chosen colour to the GUIText material every frame.
 */
using UnityEngine;

[System.Serializable]
public class guitextcolor : MonoBehaviour
{
	public Color color;

	
	// Update is called once per frame
	public virtual void  Update ()
	{
		GetComponent<GUIText>().material.color = color;
	}
}
