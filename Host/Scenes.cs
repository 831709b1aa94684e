// The game's scenes, built in code with the engine stand-in as the editor would have laid them out,
// with blank placeholder art. Build index 0: the intro and the objects that live on; 1: the start
// screen ("main"); 2: the level menu; 3 to 17: levels 1 to 15.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    public const int Levels = 15;
    public static readonly string[] Colours = { "yellow", "red", "blue", "green", "orange" };

    static T Add<T>(GameObject go, Action<T> set = null) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static Texture2D Tex(string name) => new Texture2D(1, 1) { name = name };
    static AudioClip Clip(string name, float length = 1) => new AudioClip { name = name, length = length };
    static Material Mat(string name, Color color) => new Material { name = name, color = color };

    static Renderer Body(GameObject go, Color color, float scale = 1)
    {
        go.transform.localScale = Vector3.one * scale;
        return Add<Renderer>(go, r => r.material = Mat(go.name, color));
    }

    /// <summary>A GUITexture centred on a viewport point, w by h pixels.</summary>
    static GUITexture Picture(string name, float x, float y, float w, float h, bool shown, Transform parent = null)
    {
        GameObject go = Make(name, x, y, parent);
        go.transform.localScale = new Vector3(0, 0, 1);
        return Add<GUITexture>(go, g => { g.texture = Tex(name); g.pixelInset = new Rect(-w / 2, -h / 2, w, h); g.enabled = shown; });
    }

    static GameObject MainCamera()
    {
        GameObject cam = Make("Main Camera", 0, 0);
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        Add<Camera>(cam);
        Add<AudioSource>(cam);
        return cam;
    }

    static GameObject Monsters(string name, float x, float y, IEnumerable<string> clips, Transform parent = null)
    {
        GameObject group = Make(name, x, y, parent);
        for (int i = 1; i <= 5; i++)
        {
            var anim = Add<Animation>(Make("mini-mon_" + i + "_animations", x + i, y, group.transform));
            foreach (string clip in clips.Concat(new[] { "idle_01", "T-pose", "jump_03", "death_01" }))
                anim.AddClip(new AnimationClip { name = clip, length = 1 + clip.Length % 3 }, clip);
            anim.Play("T-pose");
        }
        return group;
    }

    static void AddScene(int index, string name, Action build) => Engine.AddScene(index, name, () =>
    {
        Console.WriteLine($"Loaded level {index} ({name})");
        build();
    });

    public static void Register(string adServerUrl, bool debug = false)
    {
        AddScene(0, "intro", () => Intro(adServerUrl, debug));
        AddScene(1, "main", StartScreen);
        AddScene(2, "menu", () => Menu(debug));
        for (int level = 1; level <= Levels; level++)
        {
            int n = level;
            AddScene(level + 2, level.ToString(), () => Level(n));
        }
    }

    static void Intro(string adServerUrl, bool debug)
    {
        MainCamera();
        GameObject logo = Make("Logo");
        Body(logo, new Color(1, 1, 1, 0), 4);
        Add<ColorFader>(logo);
        Add<GlobalVariables>(Make("_KC Global Variable - do not destroy"), g =>
        {
            g.global_app_name = "Ball Game";
            g.global_app_query = "app=ballgame&platform=android&version=1.0";
        });

        GameObject ads = Make("QualatraAdsManager");
        Add<QualatraWindowsPhoneAdapter>(Make("WindowsBanner", 0.5f, 0.05f, ads.transform));
        foreach (string banner in new[] { "QualatraBanner", "QualatraHouseAd" })
            Picture(banner, 0.5f, 0.05f, 640, 100, false, ads.transform);
        Add<QualatraBanner>(ads.transform.FindChild("QualatraBanner").gameObject);
        Add<QualatraHouseAd>(ads.transform.FindChild("QualatraHouseAd").gameObject);
        Add<QualatraAdMobAndroidIOSAdapter>(Make("AdMobBanner Android IOS", 0, 0, ads.transform), a => { a.adUnitIdAndroid = "admob-android-banner"; a.adUnitIdIOS = "admob-ios-banner"; });
        Add<QualatraAdxAdapter>(Make("AdxBanner", 0, 0, ads.transform), a => { a.adUnitIdAndroid = "adx-android-banner"; a.adUnitIdIOS = "adx-ios-banner"; });
        Add<QualatraAdsManager>(ads, m =>
        {
            m.priorityAdsProviderCodeArray = new[] { 1, 2, 3, 4, 5, 6, 7 };
            m.dontShowBannerOnLevel = new List<int> { 0 };
            m.myCheckUrl = adServerUrl;
            m.debug = m.printDebugLog = m.printDebugStreamer = m.showTestGUIButtons = debug;
        });
        Add<DebugStreamer>(ads);

        GameObject video = Make("QualatraVideoAds");
        Add<QualatraVideoAds>(video, v => v.secondsBetweenTimedVideos = 120);
        for (int i = 0; i < 2; i++)
        {
            int n = i;
            Add<ButtonId>(Make("Video " + i, 0, 0, video.transform), b => { b.who = "Video"; b.id = n == 0 ? "video" : "rewardedVideo"; b.idLevel = n; });
        }
    }

    static void StartScreen()
    {
        MainCamera();
        Add<startButton>(Make("Start Button"));
        var start = Picture("Start", 0.5f, 0.3f, 300, 100, true);
        Add<startnewgame>(start.gameObject, s => { s.textura = (Texture2D)start.texture; s.texturaover = Tex("Start over"); });
        Add<example>(Make("Video Ads Example"));
        Add<animateObject>(Monsters("Monsters", -3, -3, new animateObject().arrayAnimationsMain.Cast<string>()));
    }

    static void Menu(bool debug)
    {
        MainCamera();
        var cubes = new Transform[Levels];
        Texture locked = Tex("locked");
        for (int i = 0; i < Levels; i++)
        {
            int level = i + 1;
            GameObject cube = Make("Level " + level, -6 + 3 * (i % 5), 3 - 3 * (i / 5));
            Body(cube, Color.white, 2).material.mainTexture = locked;
            Add<Collider>(cube);
            Add<chooseLevel>(cube, c => { c.locked = locked; c.loadlevel = level; });
            cubes[i] = cube.transform;
        }
        Add<scenes>(Make("Levels"), s =>
        {
            s.cube = cubes;
            s.textures = Enumerable.Range(1, Levels).Select(l => (Texture)Tex("level " + l)).ToArray();
            s.freeLevel = Levels - 1;
            s.debugOn = debug;
        });
    }

    static GameObject Prefab(string name, Color color, float scale = 1)
    {
        GameObject go = Make(name);
        Body(go, color, scale);
        return go;
    }

    static void Level(int level)
    {
        GameObject cam = MainCamera();
        var guiSkin = new GUISkin();

        GameObject particle = Prefab("Particle", Color.white, 0.3f);
        Add<ParticleAnimator>(particle);
        Add<ParticleSystem>(particle);
        Add<AutoDestruct>(particle, a => a.timeBeforeDestruct = 1);
        GameObject explosion = Prefab("Explosion", Color.white);
        Add<AudioSource>(explosion);
        Add<explode>(explosion, e => { e.explosionClip = Clip("explosion 1"); e.explosionClip2 = Clip("explosion 2"); });
        GameObject score = Prefab("Score Particle", Color.white, 0.5f), scoreX = Prefab("Score Particle X", Color.yellow, 0.5f);
        foreach (GameObject s in new[] { score, scoreX }) Add<AutoDestruct>(s);

        var balls = new List<Transform>();
        var colours = new[] { Color.white, Color.red, Color.blue, Color.green, new Color(1, 0.6f, 0) };
        for (int i = 0; i < Colours.Length; i++)
        {
            GameObject ball = Prefab(Colours[i], colours[i], 0.8f);
            ball.tag = Colours[i];
            Add<Rigidbody>(ball);
            Add<Collider>(ball);
            Add<AudioSource>(ball);
            Add<chack>(ball, c => { c.particle = particle; c.explosion = explosion; c.enabled = false; });
            Add<ballsound>(ball, b => b.collisionSound = Clip("ball"));
            Add<zlock>(ball);
            GameObject sparks = Make("Wrong touch", 0, 0, ball.transform);
            Add<ParticleSystem>(sparks, p => p.duration = 0.5f);
            Add<activateObject>(sparks);
            balls.Add(ball.transform);
        }
        foreach (GameObject prefab in new[] { particle, explosion, score, scoreX }.Concat(balls.Select(b => b.gameObject))) Engine.Prefab(prefab);

        GameObject container = Make("Container", 0, 3);
        Add<instantiate>(container, s => s.ballsArray = balls.ToArray());
        Add<Collider>(Make("Glass bottom", 0, -5), c => c.size = new Vector3(20, 1, 2));
        foreach (string wall in new[] { "Left wall", "Right wall" })
            Add<Collider>(Make(wall), c => c.size = new Vector3(20, 1, 2));
        GameObject background = Make("_background");
        Body(background, Color.white, 18);
        Add<changeBackground>(background);
        Add<AudioSource>(Make("_Standard Asset"), a => { a.loop = true; a.volume = 0.5f; });

        var scoreText = Add<GUIText>(Make("ScoreText", 0.8f, 0.95f));
        Add<guitextcolor>(scoreText.gameObject, g => g.color = Color.yellow);
        Add<clickdetecting>(cam, c =>
        {
            c.scoreText = scoreText;
            c.scoreParticle = score;
            c.scoreParticleX = scoreX;
            c.score10 = Mat("-50", Color.white); c.score30 = Mat("30", Color.white); c.score50 = Mat("50", Color.white);
            c.score100 = Mat("100", Color.white); c.score150 = Mat("150", Color.white); c.score200 = Mat("200", Color.white); c.score300 = Mat("300", Color.white);
            c.score500 = Mat("500", Color.white); c.score2x = Mat("2x", Color.white); c.score3x = Mat("3x", Color.white);
            c.score4x = Mat("4x", Color.white); c.score5x = Mat("5x", Color.white);
            foreach (var sound in typeof(clickdetecting).GetFields().Where(f => f.FieldType == typeof(AudioClip))) sound.SetValue(c, Clip(sound.Name));
        });
        Add<onMouseDown>(cam);
        Add<frustum>(cam);

        GUITexture win = Picture("Win", 0.5f, 0.6f, 600, 300, false), lost = Picture("Lost", 0.5f, 0.6f, 600, 300, false);
        GameObject next = Make("Next Level", 0, 0, null, false), again = Make("Restart", 0, 0, null, false), menu = Make("Back To Menu", 0, 0, null, false);
        Add<nextlevel>(next, b => { b.guiSkin = guiSkin; b.nextLevelTexture = Tex("next level"); });
        Add<restart>(again, b => { b.guiSkin = guiSkin; b.nextLevelTexture = Tex("restart"); });
        Add<backtomenu>(menu, b => { b.guiSkin = guiSkin; b.backtomenuTexture = Tex("back to menu"); });
        GameObject winEffect = Make("Win Effect", 0, 0, null, false), finalExplosion = Make("Final Explosion", 0, 0, null, false), monsterLost = Make("Final Monster Lost", 0, 0, null, false);
        Add<ParticleSystem>(winEffect);
        Add<ParticleSystem>(finalExplosion);
        Add<pulsingLight>(winEffect);
        Body(Make("Glow", 0, 0, winEffect.transform), Color.yellow).material.SetColor("_TintColor", Color.yellow);
        if (level == Levels)
            Add<TouchGUITexture>(Picture("Game Complete", 0.5f, 0.5f, 800, 400, true, winEffect.transform).gameObject, t => t.main = winEffect);

        GameObject time = Make("TimeText", 0.1f, 0.95f);
        Add<GUIText>(time);
        Add<AudioSource>(time);
        Add<LevelLabel>(time);
        Add<winLost>(time, w =>
        {
            w.scores = scoreText; w.winText = win; w.winText2 = lost; w.container = container; w.particle = particle;
            w.nextlevel = next; w.restart = again; w.LostPicture = Tex("lost"); w.explosion = explosion; w.winEffect = winEffect;
            w.finalExplosion = finalExplosion; w.finalMonsterLost = monsterLost;
            w.winSound = Clip("win 1"); w.winSound2 = Clip("win 2"); w.lostSound = Clip("lost 1"); w.lostSound2 = Clip("lost 2");
        });
        Add<LevelLabel>(Add<GUIText>(Make("LevelText", 0.5f, 0.95f)).gameObject, l => l.useGuiText = true);

        var lives = Enumerable.Range(0, 4).Select(i => Picture("Lives " + i, 0.9f, 0.85f, 200, 50, i == 3)).ToArray();
        GameObject killerZone = Make("Killer", 0, 4.2f);
        Add<Collider>(killerZone, c => { c.size = new Vector3(20, 0.5f, 2); c.isTrigger = true; });
        Add<AudioSource>(killerZone, a => a.clip = Clip("glass", 2));
        Add<killer>(killerZone, k =>
        {
            k.lives0 = lives[0].gameObject; k.lives1 = lives[1].gameObject; k.lives2 = lives[2].gameObject; k.lives3 = lives[3].gameObject;
            k.time = time.GetComponent<GUIText>(); k.container = container; k.winText = win; k.winText2 = lost;
            k.LostPicture = Tex("lost"); k.restart = again; k.backtomenu = menu; k.finalMonsterLost = monsterLost;
            k.explosion = explosion; k.particle = particle; k.lostSound = Clip("lost 1"); k.lostSound2 = Clip("lost 2");
        });

        // Level dressing and effects.
        Add<levelChange>(Picture("Level Picture", 0.5f, 0.8f, 300, 80, true).gameObject,
            l => l.texturesArray = Enumerable.Range(0, Levels + 2).Select(i => (Texture)Tex("level picture " + i)).ToArray());
        Add<GUITexturePlacingFire>(Picture("Fire", 0.5f, 0.5f, 200, 50, true).gameObject, f => { f.xfactor = 8; f.yfactor = 16; f.xdistancefact = 10; f.ydistancefact = 10; });
        GameObject monster = Make("Monster", -6, -3);
        Body(monster, Color.green);
        Add<Animation>(monster).AddClip(new AnimationClip { length = 2 }, "walk_01");
        Add<AudioSource>(monster, a => a.clip = Clip("monster", 3));
        Add<Animation>(Make("mini-moving-mon_2_animations", -6, -3, monster.transform)).AddClip(new AnimationClip { length = 2 }, "action_03");
        Add<animObject>(monster);
        Add<animateObject>(Monsters("Monsters", 5, -4, new animateObject().arrayAnimations.Cast<string>(), container.transform));
        GameObject torch = Make("Torch", 7, 2);
        Add<ParticleSystem>(torch);
        Add<Animation>(torch).AddClip(new AnimationClip { length = 1 }, "flicker");
        Add<Light>(torch);
        Add<AnimationLoopManagement>(torch, a => { a.ParticleSystemOff = false; a.LightOn = true; });
        GameObject fish = Make("Fish", -7, 2);
        Body(Make("Alien", -7, 2, fish.transform), Color.green).material.mainTexture = Tex("open eyes");
        Add<moveFish>(fish, f => { f.openEyes = Tex("open eyes"); f.closedEyes = Tex("closed eyes"); });
        GameObject hint = Make("Hint", -7, -1);
        Body(hint, Color.white);
        Add<Collider>(hint);
        Add<AudioSource>(hint, a => a.clip = Clip("click", 0.2f));
        Add<click>(hint);
    }
}
