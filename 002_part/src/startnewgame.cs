/*
 * Swaps between the normal and hover textures as a finger enters or leaves the button, and saves
 * "Status Start" as 0 when Escape is released.
 */
using UnityEngine;

[System.Serializable]
public class startnewgame : MonoBehaviour
{
	public Texture2D textura;
	public Texture2D texturaover;

	public virtual void  FingerOver ()
	{
		GetComponent<GUITexture>().texture = texturaover;
	}
	
	public virtual void  FingerExit ()
	{
		GetComponent<GUITexture>().texture = textura;
	}
	
	
	public virtual void  OnMouseDown ()
	{
	}
	
	
	
	public virtual void  Update ()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			PlayerPrefs.SetInt("Status Start", 0);
		}
	}
}
