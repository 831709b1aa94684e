// What is on the screen now, as text: the level, the GUI drawn, the texts and pictures shown, what
// can be clicked and where (in the pixels that click and touch take), the banner shown, the sounds
// started since the last look and the saved progress.
using System.Linq;
using System.Text;
using UnityEngine;

public static class View
{
    /// <summary>Where a point of the world shows on the screen of the main camera, in pixels from the bottom left.</summary>
    public static Vector2 ToScreen(Vector3 p)
    {
        Camera cam = Camera.main;
        Vector3 c = cam.transform.position;
        float halfHeight = cam.orthographicSize, halfWidth = halfHeight * Screen.width / Screen.height;
        return new Vector2((p.x - c.x) / halfWidth * Screen.width / 2 + Screen.width / 2, (p.y - c.y) / halfHeight * Screen.height / 2 + Screen.height / 2);
    }

    public static string Banner()
    {
        GameObject manager = GameObject.Find("QualatraAdsManager");
        var shown = manager == null ? Enumerable.Empty<string>() : manager.transform.GetComponentsInChildren<Component>()
            .Where(c => c is QualatraBanner b ? b.CheckAd() == "adOK" : c is QualatraAdMobAndroidIOSAdapter a && a.CheckAd() == "adOK")
            .Select(c => c.name);
        return shown.Any() ? string.Join(", ", shown) : "none";
    }

    public static string Show()
    {
        var s = new StringBuilder($"Level {Application.loadedLevel} ({Application.loadedLevelName}), time {Time.time:0.0} s\n");
        foreach (string drawn in Engine.Drawn) s.AppendLine("  GUI " + drawn);
        foreach (GUIText t in Object.FindObjectsOfType(typeof(GUIText)).Cast<GUIText>().Where(t => t.enabled))
            s.AppendLine($"  Text {t.name}: {t.text}");
        foreach (GUITexture t in Object.FindObjectsOfType(typeof(GUITexture)).Cast<GUITexture>().Where(t => t.enabled))
            s.AppendLine($"  Picture {t.name}: {(t.texture ? t.texture.name : "")}");
        if (Camera.main)
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>().Where(c => c.GetComponent<Renderer>()))
            {
                Vector2 p = ToScreen(c.transform.position);
                Texture texture = c.GetComponent<Renderer>().material.mainTexture;
                s.AppendLine($"  {c.name} {(texture ? texture.name : "")} at {p.x:0} {p.y:0}");
            }
        s.AppendLine("  Banner: " + Banner());
        s.AppendLine("  Sounds: " + string.Join(", ", Engine.Played.DefaultIfEmpty("none")));
        Engine.Played.Clear();
        s.AppendLine($"  PlayerPrefs: killredlevel={PlayerPrefs.GetInt("killredlevel")}, Status Start={PlayerPrefs.GetInt("Status Start")}");
        return s.ToString();
    }
}
