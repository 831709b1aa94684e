using UnityEngine;
using System.Collections.Generic;

// Shows the newest debug messages on screen.
public class DebugStreamer : MonoBehaviour {

    public static List<string> messages = new List<string>();
    public int linesShown = 10;

    void OnGUI()
    {
        int first = System.Math.Max(0, messages.Count - linesShown);
        for (int i = first; i < messages.Count; i++)
        {
            GUI.Label(new Rect(10, 10 + 20 * (i - first), Screen.width - 20, 20), messages[i]);
        }
    }
}
