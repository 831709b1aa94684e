/*
 * Plays the game's scenes through the Play harness and asserts on what they leave behind: loaded
 * level, textures, texts, positions, played sounds, PlayerPrefs and time scale. The tests follow
 * the game from the intro, start screen and level menu into a level. Inside a level they cover
 * spawning balls, clearing groups and scoring, lone-ball penalties, the timer's win or loss, lives
 * lost to the killer, and the end buttons. They also cover game completion, per-level dressing,
 * ball sounds and the visual effects. Progress lives in the PlayerPrefs key killredlevel, which
 * the menu reads and a win or completion writes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : Play
{
    [Fact]
    public void IntroFadesTheLogoInAndOutThenLoadsTheStartScreen()
    {
        Start(0);
        Seconds(3);
        // Three seconds in, the logo's alpha must be between 0.8 and 0.95. Scene 0 is still loaded
        // at 4.5 s and scene 1 is loaded by 6 s.
        Assert.InRange(Find<Renderer>("Logo").material.color.a, 0.8f, 0.95f);
        Seconds(1.5f);
        Assert.Equal(0, Application.loadedLevel);
        Seconds(1.5f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void StartScreenSwapsTheButtonOnAFingerSavesOnEscapeAndOpensTheMenu()
    {
        Start(1);
        PlayerPrefs.SetInt("Status Start", 1);
        // Escape must write 0 over the 1 stored just before.
        Key(KeyCode.Escape);
        Assert.Equal(0, PlayerPrefs.GetInt("Status Start"));
        // A finger at y 324 swaps the button texture to "Start over", and one at y 700 swaps it
        // back. Only lifting the finger loads scene 2.
        Engine.Touch(960, 324);
        Frames(1);
        Assert.Equal("Start over", Find<GUITexture>("Start").texture.name);
        Engine.Touch(960, 700);
        Frames(2);
        Assert.Equal("Start", Find<GUITexture>("Start").texture.name);
        Assert.Equal(1, Application.loadedLevel);
        Engine.Lift();
        Frames(2);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void MenuUnlocksLevelsUpToTheProgressAndLoadsOnlyThose()
    {
        Start(1);
        // Progress 2 unlocks levels 1 to 3, and level 4 shows locked and keeps the menu when
        // clicked. "Level 3" loads scene 5, and "Level 15" loads 17 below, so menu level n maps to
        // scene n + 2.
        PlayerPrefs.SetInt("killredlevel", 2);
        Application.LoadLevel(2);
        Frames(1);
        string Texture(int level) => Find<Renderer>("Level " + level).material.mainTexture.name;
        Assert.Equal(new[] { "level 1", "level 2", "level 3", "locked" }, new[] { 1, 2, 3, 4 }.Select(Texture));
        Click(GameObject.Find("Level 4").transform.position);
        Frames(1);
        Assert.Equal(2, Application.loadedLevel);
        Key(KeyCode.Escape);
        Frames(1);
        Assert.Equal(1, Application.loadedLevel);
        Application.LoadLevel(2);
        Frames(1);
        Click(GameObject.Find("Level 3").transform.position);
        Frames(1);
        Assert.Equal(5, Application.loadedLevel);
    }

    [Fact]
    public void MenuDebugFreesEveryLevel()
    {
        // With debug on, level 15 is unlocked without any stored progress.
        Start(2, debug: true);
        Frames(1);
        Assert.Equal("level 15", Find<Renderer>("Level 15").material.mainTexture.name);
        Click(GameObject.Find("Level 15").transform.position);
        Frames(1);
        Assert.Equal(17, Application.loadedLevel);
    }

    [Fact]
    public void BallsComeInAtTheLevelsRateScaledForTheScreen()
    {
        Start(3);
        Seconds(2.9f);
        Transform[] balls = Balls();
        Assert.Equal(5, balls.Length);
        Assert.All(balls, b => Assert.EndsWith("(Clone)", b.name));
        // The expected scale is 0.8 × (1920 / 1080) / 1.8 ≈ 0.790, so the ball size follows the
        // screen's aspect ratio.
        Assert.Equal(0.8f * (1920f / 1080) / 1.8f, balls[0].localScale.x, 3);
    }

    [Theory]
    [InlineData(1920, 1080)]
    [InlineData(1080, 1920)]
    public void ClickOnAGroupClearsItBallByBallAndScoresBySize(int width, int height)
    {
        Start(3, width: width, height: height);
        // A ball is clickable once its group has at least three members, all below y 2. Spawning
        // is then turned off so no new ball joins the group before the click.
        bool Resting(Transform b) => Group(b).Count >= 3 && Group(b).All(g => g.position.y < 2);
        Assert.True(Until(() => Balls().Any(Resting), 60));
        Find<instantiate>("Container").enabled = false;
        Frames(1);
        Transform ball = Balls().First(Resting);
        var group = Group(ball);
        Click(ball.position);
        Seconds(1);
        Assert.All(group, b => Assert.False(b));
        // Points are indexed by group size, capped at 10. A group of 5 gives table[5] = 100, and a
        // group of 12 gives table[10] = 500. The test runs in landscape and portrait.
        int[] table = { 0, 0, 0, 30, 50, 100, 150, 200, 300, 300, 500 };
        Assert.Equal(table[System.Math.Min(group.Count, 10)] + "/1000", Text("ScoreText"));
        Assert.Contains("crackSound", Engine.Played);
        Assert.Contains(Engine.Played, p => p.StartsWith("winSound"));
    }

    [Fact]
    public void ScoreTableAndRepeatsMultiply()
    {
        Start(3);
        var scoring = Camera.main.GetComponent<clickdetecting>();
        string Score(int cleared)
        {
            // The count of cleared balls is set through the type name, so it is static. Each call
            // then scores as if that many balls had just gone.
            clickdetecting.destroyed = cleared;
            scoring.StartCoroutine(scoring.scoresCalculation(new GameObject("cleared")));
            Seconds(0.3f);
            return Text("ScoreText");
        }
        Assert.Equal(new[] { "30/1000", "50/1000", "100/1000", "150/1000", "200/1000", "300/1000", "300/1000", "500/1000", "500/1000" },
            new[] { 3, 4, 5, 6, 7, 8, 9, 10, 14 }.Select(Score));
        // Five groups of 3 in a row give 30, 60, 90, 120 and 150, each the base 30 times the
        // repeat count. A group of 4 then drops back to its plain 50 and plays comboSound3
        // somewhere along the run.
        Assert.Equal(new[] { "30/1000", "60/1000", "90/1000", "120/1000", "150/1000", "50/1000" }, new[] { 3, 3, 3, 3, 3, 4 }.Select(Score));
        Assert.Contains("comboSound3", Engine.Played);
    }

    [Fact]
    public void LoneBallCostsFiftyNeverBelowZeroAndSparks()
    {
        Start(3);
        Seconds(12);
        Find<instantiate>("Container").enabled = false;
        Seconds(2);
        // With the score at 70, the first lone click gives 20 (70 − 50). The second clamps at 0
        // instead of −30. The lone ball's sparks show at once and are hidden again a second later.
        Find<GUIText>("ScoreText").text = "70/1000";
        Transform[] lone = Balls().Where(b => Group(b).Count == 1).ToArray();
        Click(lone[0].position);
        Assert.Equal("20/1000", Text("ScoreText"));
        Assert.True(lone[0].FindChild("Wrong touch").gameObject.activeSelf);
        Assert.Contains("wrongSound", Engine.Played);
        Click(lone[1].position);
        Assert.Equal("0/1000", Text("ScoreText"));
        Seconds(1);
        Assert.False(lone[0].FindChild("Wrong touch").gameObject.activeSelf);
    }

    [Fact]
    public void TouchIsForwardedAsOnMouseDownAndClickRemovesItsObject()
    {
        Start(3);
        // The harness converts the world position to screen space so the touch lands on Hint. Its
        // sound starts within a frame and the object is gone by 0.2 s.
        Vector2 p = View.ToScreen(GameObject.Find("Hint").transform.position);
        Engine.Touch(p.x, p.y);
        Frames(1);
        Assert.True(Find<AudioSource>("Hint").isPlaying);
        Seconds(0.2f);
        Assert.Null(GameObject.Find("Hint"));
        Key(KeyCode.Escape);
        Frames(1);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void TimerEndsTheLevelInAWinWhenTheScoreIsReached()
    {
        Start(3);
        Find<winLost>("TimeText").testApp = true;
        // With testApp on, the test expects 10/1000 to win when the timer reaches 0. A win saves
        // progress 1, shows Next Level and the win effect, and plays death_01.
        Find<GUIText>("ScoreText").text = "10/1000";
        Seconds(16);
        Assert.Equal("0", Text("TimeText"));
        Assert.True(Shown("Win"));
        Assert.True(GameObject.Find("Next Level").activeSelf);
        Assert.True(GameObject.Find("Win Effect").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("killredlevel"));
        Assert.True(MonstersPlay("death_01"));
        int children = GameObject.Find("Container").transform.childCount;
        // The test waits 4 s plus 1.5 s per child. For 6 children that is 13 s, after which the
        // container must be empty.
        Seconds(4 + 1.5f * children);
        Assert.Equal(0, GameObject.Find("Container").transform.childCount);
    }

    [Fact]
    public void TimerEndsTheLevelInALossShortOfTheScore()
    {
        Start(3);
        Find<winLost>("TimeText").testApp = true;
        Seconds(16);
        Assert.True(MonstersPlay("jump_03"));
        Seconds(2.5f);
        // Exactly one Particle(Clone) animator exists 2.5 s after the loss begins. The Lost screen
        // follows half a second later.
        Assert.Single(Object.FindObjectsOfType(typeof(ParticleAnimator)), p => p.name == "Particle(Clone)");
        Seconds(0.5f);
        Assert.False(Shown("Win"));
        Assert.True(Shown("Lost"));
        Assert.Equal("lost", Find<GUITexture>("Lost").texture.name);
        Assert.True(GameObject.Find("Restart").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("killredlevel"));
        Assert.Contains(Engine.Played, p => p.StartsWith("lost"));
    }

    [Theory]
    [InlineData(4, 1499, false)]
    [InlineData(4, 1500, true)]
    [InlineData(17, 3000, true)]
    public void EachLevelHasItsTimeAndScore(int scene, int score, bool won)
    {
        Start(scene);
        Find<instantiate>("Container").enabled = false;
        Find<GUIText>("ScoreText").text = score + "/x";
        Frames(1);
        // The time is read from TimeText after one frame. Nothing is decided one second before it
        // runs out, and four seconds after, the result must be known. Scene 4 needs 1500, and
        // scene 17, being the last, never shows Next Level.
        int time = int.Parse(Text("TimeText"));
        Seconds(time - 1);
        Assert.False(Shown("Win") || Shown("Lost"));
        Seconds(5);
        Assert.Equal(won, Shown("Win"));
        Assert.Equal(won && scene < 17, Find<winLost>("TimeText").nextlevel.activeSelf);
    }

    [Fact]
    public void BallsReachingTheKillerCostLivesUntilPlayStops()
    {
        Start(3);
        var k = Find<killer>("Killer");
        // The test allows up to 120 s for the first life to go and 60 more for the rest. At zero
        // lives clicking is disabled, and 4 s later Lost shows with both buttons and no balls
        // left.
        Assert.True(Until(() => k.lives == 2, 120));
        Assert.True(Shown("Lives 2") && !Shown("Lives 3"));
        Assert.True(Until(() => k.lives == 0, 60));
        Assert.True(MonstersPlay("jump_03"));
        Assert.True(Shown("Lives 0") && !Shown("Lives 1"));
        Assert.False(Camera.main.GetComponent<clickdetecting>().enabled);
        Seconds(4);
        Assert.True(Shown("Lost"));
        Assert.True(GameObject.Find("Back To Menu").activeSelf && GameObject.Find("Restart").activeSelf);
        Assert.Empty(Balls());
    }

    [Fact]
    public void ButtonsLeadToTheNextLevelTheSameLevelAndTheMenu()
    {
        Start(3);
        Find<winLost>("TimeText").nextlevel.SetActive(true);
        // These are GUI coordinates of Next Level, Restart and Back To Menu. Restart reloads scene
        // 4, which the new Container object shows.
        ClickGui(970, 750);
        Frames(1);
        Assert.Equal(4, Application.loadedLevel);
        Find<winLost>("TimeText").restart.SetActive(true);
        GameObject container = GameObject.Find("Container");
        ClickGui(970, 830);
        Frames(1);
        Assert.Equal(4, Application.loadedLevel);
        Assert.NotSame(container, GameObject.Find("Container"));
        Find<killer>("Killer").backtomenu.SetActive(true);
        ClickGui(510, 150);
        Frames(1);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void GameCompletePausesAndATapResetsTheProgress()
    {
        Start(17);
        PlayerPrefs.SetInt("killredlevel", 14);
        // Turning the win effect on in scene 17 sets timeScale to 0. A touch restores 1, resets
        // progress from 14 to 0 and hides the effect.
        Find<winLost>("TimeText").winEffect.SetActive(true);
        Frames(1);
        Assert.Equal(0, Time.timeScale);
        Engine.Touch(960, 540);
        Frames(2);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, PlayerPrefs.GetInt("killredlevel"));
        Assert.False(Find<winLost>("TimeText").winEffect.activeSelf);
    }

    [Fact]
    public void LevelIsDressedForItsNumberAndTheScreen()
    {
        Start(4, RuntimePlatform.WindowsPlayer);
        Frames(1);
        Assert.Equal("BG_2", Find<Renderer>("_background").material.mainTexture.name);
        Assert.Equal("level picture 3", Find<GUITexture>("Level Picture").texture.name);
        Assert.Equal("Level 2", Text("LevelText"));
        Assert.Equal(60, Find<GUIText>("TimeText").fontSize);
        // 0.1 − 0.03 = 0.07. The left wall sits at −5 × 1920 / 1080 ≈ −8.889, the left edge of an
        // orthographic size of 5 at 16:9, and its box is 20 tall.
        Assert.Equal(0.1f - 0.03f, GameObject.Find("TimeText").transform.position.x, 4);
        Assert.Equal(Color.yellow, Find<GUIText>("ScoreText").material.color);
        Assert.Equal(new Rect(640, 360, 200, 50), Find<GUITexture>("Fire").pixelInset);
        Transform left = GameObject.Find("Left wall").transform;
        Assert.Equal(-5 * 1920f / 1080, left.position.x, 3);
        Assert.Equal(20, Find<Collider>("Left wall").bounds.extents.y * 2, 3);
    }

    [Fact]
    public void BallsSoundSofterOnEachCollisionAndStayOnThePlane()
    {
        Start(3);
        Seconds(0.5f);
        Find<instantiate>("Container").enabled = false;
        Transform ball = Balls().Single();
        float Landed() { Seconds(2); return ball.GetComponent<AudioSource>().volume; }
        // Volume is 0.7 after the first landing. It is 0.4 after the ball is lifted by 2, pushed 3
        // along z and lands again. Z ends at 0, and the rotation's z angle is zeroed within a
        // frame.
        Assert.Equal(0.7f, Landed());
        ball.GetComponent<Rigidbody>().position = ball.position + new Vector3(0, 2, 3);
        Assert.Equal(0.4f, Landed());
        Assert.Equal(0, ball.position.z);
        ball.GetComponent<Rigidbody>().rotation = Quaternion.Euler(30, 40, 50);
        Frames(1);
        Quaternion r = ball.GetComponent<Rigidbody>().rotation, expected = Quaternion.Euler(30, 40, 0);
        Assert.Equal(new[] { expected.x, expected.y, expected.z, expected.w }, new[] { r.x, r.y, r.z, r.w }, (a, b) => System.Math.Abs(a - b) < 1e-4f);
    }

    [Fact]
    public void EffectsPlayFadeAndGo()
    {
        Start(3);
        Frames(1);
        Assert.True(Find<Animation>("Monster").enabled && Find<AudioSource>("Monster").isPlaying);
        Assert.True(Find<Renderer>("Monster").IsVisibleFrom(Camera.main));
        GameObject.Find("Monster").transform.position = new Vector3(30, 0, 0);
        // Moved to x 30, the monster is off the camera, and its sound stops within the next frame.
        Assert.False(Find<Renderer>("Monster").IsVisibleFrom(Camera.main));
        Frames(1);
        Assert.False(Find<AudioSource>("Monster").isPlaying);

        Assert.True(Find<ParticleSystem>("Torch").isPlaying);
        Seconds(0.6f);
        // The torch light range is 4 at 0.6 s, and its particles must stop within 2 s more.
        Assert.Equal(4, Find<Light>("Torch").range);
        Assert.True(Until(() => !Find<ParticleSystem>("Torch").isPlaying, 2));

        var explosion = (GameObject)Object.Instantiate(Find<winLost>("TimeText").explosion, Vector3.zero, Quaternion.identity);
        Seconds(0.3f);
        Assert.Contains(Engine.Played, p => p.StartsWith("explosion"));
        // The explosion's alpha is between 0.2 and 0.6 at 0.3 s, and the object is destroyed by
        // 0.6 s.
        Assert.InRange(explosion.GetComponent<Renderer>().material.color.a, 0.2f, 0.6f);
        Seconds(0.3f);
        Assert.False(explosion);

        Find<winLost>("TimeText").winEffect.SetActive(true);
        Seconds(0.5f);
        // The glow's alpha tracks Time.time / 5.1 to two decimals. For example, at 2.55 s it is
        // 0.5.
        Assert.Equal(Time.time / 5.1f, Find<Renderer>("Glow").material.GetColor("_TintColor").a, 2);
        Assert.True(Until(() => Find<Renderer>("Alien").material.mainTexture.name == "closed eyes", 120));
    }

    [Fact]
    public void SparksHideAtStartAndScoreParticlesGo()
    {
        Start(3);
        Seconds(1);
        Transform sparks = Balls()[0].FindChild("Wrong touch");
        Assert.False(sparks.gameObject.activeSelf);
        // Sparks start hidden and sized to the ball's scale. A score particle still exists at 0.4
        // s and is gone by 0.6 s.
        Assert.Equal(Balls()[0].localScale.x, sparks.GetComponent<ParticleSystem>().startSize);
        var scoring = Camera.main.GetComponent<clickdetecting>();
        var score = (GameObject)Object.Instantiate(scoring.scoreParticle, Vector3.zero, Quaternion.identity);
        Seconds(0.4f);
        Assert.True(score);
        Seconds(0.2f);
        Assert.False(score);
    }

    [Fact]
    public void MonstersPlayEveryClipOfTheirList()
    {
        Start(3);
        var played = new System.Collections.Generic.HashSet<string>();
        var anim = Find<Animation>("mini-mon_1_animations");
        // Sampling 3000 frames must catch each of the three clips at least once. The scene 1 check
        // allows at most one queued clone state after ten seconds.
        for (int i = 0; i < 3000; i++)
        {
            Frames(1);
            played.UnionWith(new[] { "walk_01", "run_01", "action_04" }.Where(anim.IsPlaying));
        }
        Assert.Equal(3, played.Count);

        Start(1);
        Seconds(10);
        Assert.InRange(Find<Animation>("mini-mon_1_animations").Cast<AnimationState>().Count(s => s.name.EndsWith("Queued Clone")), 0, 1);
    }
}
