/*
 * Drives the game's scenes on the host's simulated clock and checks level building, endless tiles,
 * scoring, deaths, pickups, the power ring, music, hurdle activators and screenshot sharing. Saved
 * values are set before Play, which registers the scenes and runs 1.05 seconds so that the game
 * scene is live; every test but the first calls it. After that, time moves through Host.Run or
 * Host.Frame, and the game's public fields are set directly. Contacts go through Touch, which
 * sends the kite the message a physics contact would. Many timings come in pairs, one just before
 * and one just after a delayed effect fires.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class KiteGameTests : GameTest
{
    [Fact]
    public void K1_SplashLoadsTheGameSceneAfterOneSecond()
    {
        GameScenes.Register(false);
        Host.StartFirstScene();
        // At 0.95 seconds the splash is just short of its one-second delay, and the next 0.1
        // seconds crosses it, so the two asserts bracket the scene switch.
        Host.Run(0.95f);
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        Host.Run(0.1f);
        // Build index 1 is the game scene, and its level generator must be active, not merely
        // loaded.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Lg.gameObject.activeInHierarchy);
    }

    [Fact]
    public void K2_LevelModeBuildsTheCurrentLevelLine()
    {
        PlayerPrefs.SetInt("currentlevel", 1);
        // currentlevel picks which line of AllLevelsText is built, while currentlevelshow is only
        // the number on screen, as the stage text check below shows.
        PlayerPrefs.SetInt("currentlevelshow", 4);
        Play();
        Host.Run(1.5f);

        // Line 1: e.2, m.1, e.0 turned 90 on z, m.2.
        string[] names = { "Easy2", "Medium1", "Easy0", "Medium2" };
        for (int i = 0; i < 4; i++)
        {
            GameObject hurdle = Hurdle(2 * i), activator = Hurdle(2 * i + 1);
            Assert.Equal(names[i], hurdle.name);
            Assert.Same(Lg.ParentPatch.transform, hurdle.transform.parent);
            // Hurdles sit 1250 apart from -2500, and each activator sits 1860 below the next slot:
            // for i = 0 the hurdle is at -2500 and its activator at -1250 - 1860 = -3110.
            Assert.Equal(-2500 + 1250 * i, hurdle.transform.localPosition.y);
            Assert.Equal(-2500 + 1250 * (i + 1) - 1860, activator.transform.localPosition.y);
            Assert.Same(hurdle, activator.GetComponent<Hurdlesactivation>().gmb);
        }
        // Hurdle(4) is the third hurdle, because even indexes are hurdles and odd ones their
        // activators.
        Assert.Equal(Quaternion.Euler(new Vector3(0, 0, 90)), Hurdle(4).transform.localRotation);
        // Index 8 follows the four pairs and is the br object, 150 past the fifth slot: -2500 + 4
        // * 1250 + 150 = 2650.
        Assert.Equal(2650, Hurdle(8).transform.localPosition.y);
        Assert.Equal("br", Hurdle(8).tag);
        Assert.Equal("4", Lg.stageNumber.text);

        float y = Lg.ParentPatch.transform.localPosition.y;
        Host.Run(1);
        // One second moves the patch down about 35 units, the speed that K4 finds at a low score.
        Assert.InRange(y - Lg.ParentPatch.transform.localPosition.y, 34, 36);
        // Stage 4 is not the first, so this death does not restart the run; a second later the
        // scrolling has stopped and stays still.
        Touch(Hurdle(0));
        Host.Run(1);
        y = Lg.ParentPatch.transform.localPosition.y;
        Host.Run(1);
        Assert.Equal(0, Lg.downSpeed);
        Assert.Equal(y, Lg.ParentPatch.transform.localPosition.y);
    }

    [Fact]
    public void K2_OutOfRangeIndexTakesEntryZeroAndUnknownCategoryAddsNothing()
    {
        Play();
        // Entry e.7 is out of range and builds Easy0, and x is no known category and takes no
        // slot, so h.9 builds Hard0 in the second slot at -1250.
        Lg.AllLevelsText[0] = "e.7.0.0.0,x.1.0.0.0,h.9";
        Lg.LoadLevel();
        Host.Run(2);
        // Two hurdle and activator pairs plus the br object make five.
        Assert.Equal(5, Lg.generatedHurdles.Cast<GameObject>().Count(h => h));
        Assert.Equal("Easy0", Hurdle(0).name);
        Assert.Equal("Hard0", Hurdle(2).name);
        Assert.Equal(-1250, Hurdle(2).transform.localPosition.y);
        // With two slots the last object lands at -2500 + 2 * 1250 + 150 = 150, the same offset as
        // in the four-hurdle line.
        Assert.Equal(150, Hurdle(4).transform.localPosition.y);
    }

    [Fact]
    public void K3_EndlessModeFillsScrollsAndRecyclesTiles()
    {
        Play(true);
        Host.Run(1);
        GameObject[] tiles = { Lg.Tile0, Lg.Tile1, Lg.Tile2 };
        // Tiles start 7000 apart, and the 1.05 seconds of Play plus one more second move each of
        // them about 35 to 38 units down.
        float[] starts = { 2165, 9165, 16165 };
        string[] kinds = { "Easy", "Medium", "Hard" };
        for (int i = 0; i < 3; i++)
        {
            Assert.InRange(starts[i] - tiles[i].transform.localPosition.y, 35, 38);
            // Each tile's last child is its hurdle, and the kinds run Easy, Medium and Hard in
            // turn.
            Assert.StartsWith(kinds[i], tiles[i].transform.GetChild(tiles[i].transform.childCount - 1).name);
        }
        Assert.Equal("br", Lg.Tile2.transform.GetChild(0).tag);

        // Pushing Tile0 far down makes the next frames recycle it, so it becomes LastTile, 7000
        // above Tile2, holding a single child.
        Lg.Tile0.transform.localPosition = new Vector3(0, -4830, 0);
        Host.Run(0.5f);
        Assert.Same(Lg.Tile0.transform, Lg.LastTile);
        Assert.InRange(Lg.Tile0.transform.localPosition.y - Lg.Tile2.transform.localPosition.y, 6999, 7001);
        Assert.Equal(1, Lg.Tile0.transform.childCount);
        // The refill takes the sequence's next entry, sqnc[3].
        Assert.StartsWith("Medium", Lg.Tile0.transform.GetChild(0).name);
    }

    [Fact]
    public void K3_NoHurdleRepeatsUntilAllAreUsed()
    {
        Play(true);
        // Tile1 took the first medium hurdle: two more end that round.
        Lg.GetMediumHurdle();
        Lg.GetMediumHurdle();
        for (int round = 0; round < 2; round++)
            Assert.Equal(3, Enumerable.Range(0, 3).Select(_ => Lg.GetMediumHurdle()).Distinct().Count());
    }

    [Fact]
    public void K4_ScoreCountsEachTickAndPaysDiamondsAtEachThousand()
    {
        Play();
        Host.Run(1);
        // The counter ticks roughly 15 to 25 times in the first second, and the shown text stays
        // one below it.
        Assert.InRange(Dc.a, 15, 25);
        Assert.Equal((Dc.a - 1).ToString(), Dc.Dist.text);
        // From 998, the ticks in 0.2 seconds pass 1000, which leaves 25 diamonds.
        Dc.a = 998;
        Host.Run(0.2f);
        Assert.Equal(25, PlayerPrefs.GetInt("diamond"));
    }

    [Fact]
    public void K4_MilestonesBonusesAndSpeedTiers()
    {
        PlayerPrefs.SetInt("HighScore", 600);
        Play();
        // The score starts equal to the stored best of 600 and passes it within 0.2 seconds, which
        // gives 15 diamonds.
        Dc.a = 600;
        Host.Run(0.2f);
        Assert.Equal(15, PlayerPrefs.GetInt("diamond"));
        // Setting the counter to 1000 outright, rather than ticking onto it, adds no diamonds.
        Dc.a = 1000;
        Host.Run(0.2f);
        Assert.Equal(15, PlayerPrefs.GetInt("diamond"));

        // Ticking past 2000 unlocks kite 20 and saves 2000 under rv.
        Dc.a = 1998;
        Host.Run(0.2f);
        Assert.Equal(1, PlayerPrefs.GetInt("kite20p"));
        Assert.Equal(20, GameScenes.gc.UnlockedKiteNum);
        Assert.Equal(2000, PlayerPrefs.GetInt("rv"));

        Dc.DoubleScoring = true;
        Dc.scoreFactor = 2;
        int before = Dc.a;
        Host.Run(0.2f);
        // With factor 2, 0.2 seconds add 8 points, and the text gains a 2X prefix and trails the
        // counter by 2 instead of 1.
        Assert.Equal(before + 8, Dc.a);
        Assert.Equal("2X\t\t" + (Dc.a - 2), Dc.Dist.text);
        Dc.DoubleScoring = false;

        // Passing 5000 moves to speed 43 with a 0.03-second tick and switches the music to one of
        // the listed clips.
        Dc.a = 4998;
        Host.Run(0.2f);
        Assert.Equal(43, Lg.downSpeed);
        Assert.Equal(0.03f, Dc.tim);
        Assert.Contains(GameScenes.gc.music.clip, GameScenes.gc.musics);
    }

    [Fact]
    public void K4_NoBestBonusAfterARevive_Kite37pInFreeMode()
    {
        PlayerPrefs.SetInt("HighScore", 600);
        Play(true);
        // After a revive, crossing 10000 from 9998 past the stored best of 600 leaves 25 diamonds,
        // and free mode also unlocks kite 37.
        GameScenes.gc.gameRevivedchk = true;
        Dc.a = 9998;
        Host.Run(0.2f);
        Assert.Equal(25, PlayerPrefs.GetInt("diamond"));
        Assert.Equal(1, PlayerPrefs.GetInt("kite37p"));
    }

    [Theory]
    [InlineData(100, 35, 0.034f)]
    [InlineData(12000, 47, 0.026f)]
    [InlineData(40000, 69, 0.0085f)]
    public void K4_CheckPicksTheTierOfTheCurrentScore(int score, int speed, float tick)
    {
        Play();
        Dc.a = score;
        // check is called directly, so the tier comes from the score alone, with no ticks in
        // between.
        Dc.check();
        Assert.Equal(speed, Lg.downSpeed);
        Assert.Equal(tick, Dc.tim);
    }

    [Fact]
    public void K5_FirstStageDeathRestartsTheRun()
    {
        // Setting vib to 1 makes the death vibrate, which shows as Vibrate 500 in the captured
        // console.
        PlayerPrefs.SetInt("vib", 1);
        Play();
        Host.Run(1);
        int score = Dc.a;
        // With no stage saved the run is on its first stage, so this death leads to a restart
        // rather than a dialog.
        Touch(Hurdle(0));

        Assert.True(CollisionChecker.killed);
        Assert.Equal(1, PlayerPrefs.GetInt("death"));
        // The score at death becomes the best, since the unset best reads as 0.
        Assert.Equal(score, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal("blink", Kite.self.state);
        Assert.Equal(4, Kite.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Contains("Vibrate 500", output.ToString());
        Host.Run(0.5f);
        // Half a second in, the flash and frame images have begun to fade.
        Assert.True(Kite.flash.GetComponent<UnityEngine.UI.Image>().color.a < 1);
        Assert.True(Kite.SC_Frame.GetComponent<UnityEngine.UI.Image>().color.a < 1);

        // About 2.05 seconds after the death the run has restarted: gravity is off again, the
        // score counts from zero and the kite is back in its def state.
        Host.Run(1.55f);
        Assert.False(CollisionChecker.killed);
        Assert.Equal(0, Kite.GetComponent<Rigidbody2D>().gravityScale);
        Assert.InRange(Dc.a, 1, 3);
        Assert.InRange(Lg.ParentPatch.transform.localPosition.y, 7445, 7449);
        Assert.Equal("def", Kite.self.state);
    }

    [Theory]
    [InlineData(700, 0, true)]
    [InlineData(400, 0, false)]
    [InlineData(700, 5, false)]
    public void K5_LaterDeathOffersAReviveOnlyPast500AndUnderFiveRevives(int score, int revived, bool revive)
    {
        // Stage 3 is past the first, so the death ends in the revive dialog or the game-over
        // panel, not a restart.
        PlayerPrefs.SetInt("currentlevelshow", 3);
        Play();
        GameScenes.gc.gameRevived = revived;
        Dc.a = score;
        Touch(Hurdle(0));
        // Neither panel is up 2.4 seconds after the death, and one is up by 2.6 seconds, so the
        // asserts bracket the delay.
        Host.Run(2.4f);
        Assert.False(GameScenes.gc.reviveDialog.activeSelf || GameScenes.gc.gameOverPanel.activeSelf);
        Host.Run(0.2f);
        Assert.Equal(revive, GameScenes.gc.reviveDialog.activeSelf);
        Assert.Equal(!revive, GameScenes.gc.gameOverPanel.activeSelf);
    }

    [Fact]
    public void K6_StageClearAdvancesTheLevel()
    {
        PlayerPrefs.SetInt("currentlevel", 2);
        PlayerPrefs.SetInt("currentlevelshow", 5);
        PlayerPrefs.SetInt("death", 3);
        Play();
        Host.Run(1.5f);
        // Hurdle(8) is touched as the finish line, and the report carries the shown level and the
        // deaths before they are reset.
        Touch(Hurdle(8));

        Assert.Contains("StageCleared level=5, deaths=3", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("death"));
        Assert.Equal(1, PlayerPrefs.GetInt("kite19p"));
        Assert.Equal(19, GameScenes.gc.UnlockedKiteNum);
        Assert.Equal(3, PlayerPrefs.GetInt("currentlevel"));
        Assert.Equal(6, PlayerPrefs.GetInt("currentlevelshow"));
        // Three seconds later level 3 is built: Hard0 comes first and there are 11 objects, five
        // pairs plus the finish.
        Host.Run(3);
        Assert.Equal("6", Lg.stageNumber.text);
        Assert.Equal("Hard0", Hurdle(0).name);
        Assert.Equal(11, Lg.generatedHurdles.Cast<GameObject>().Count(h => h));
    }

    [Fact]
    public void K6_LastLevelPicksFromTheLastThreeQuarters()
    {
        Play();
        // The level after the last one is picked at random, so twenty tries each check that it
        // lands in 1 to 4.
        for (int i = 0; i < 20; i++)
        {
            PlayerPrefs.SetInt("currentlevel", 4);
            Touch(Lg.EndingLine);
            Assert.InRange(PlayerPrefs.GetInt("currentlevel"), 1, 4);
        }
    }

    [Fact]
    public void K6_FreeModeIgnoresTheFinishLine()
    {
        Play(true);
        Touch(Lg.EndingLine);
        // Both keys stay at the 0 that GetInt gives when unset, so nothing was saved.
        Assert.Equal(0, PlayerPrefs.GetInt("currentlevelshow"));
        Assert.Equal(0, PlayerPrefs.GetInt("currentlevel"));
    }

    [Fact]
    public void K7_StageUpPickup()
    {
        Play();
        GameObject pickup = Pickup("stageup");
        float y = pickup.transform.position.y;
        Touch(pickup);

        Assert.Contains("PlayClipAtPoint StageUp", output.ToString());
        // The effect is the newest child of gamePlay, and its first child sits at x 0 and z 90,
        // level with the pickup's world height.
        GameObject effect = GameScenes.gc.gamePlay.transform.GetChild(GameScenes.gc.gamePlay.transform.childCount - 1).gameObject;
        Assert.Equal("StageUpEffect", effect.name);
        Vector3 child = effect.transform.GetChild(0).position;
        Assert.Equal((0f, y, 90f), (child.x, child.y, child.z));
        Assert.All(Lg.diamondline, d => Assert.False(d.activeSelf));
        // The pickup pays its 10 diamonds at once, but the diamond text shows them only by 0.85
        // seconds.
        Assert.Equal(10, PlayerPrefs.GetInt("diamond"));

        Host.Run(0.85f);
        Assert.Equal("10", GameScenes.gc.diamondText.text);
        Host.Run(0.7f);
        // The effect is destroyed by 1.55 seconds, and the hidden diamond line is back by 3.05.
        Assert.False(effect);
        Host.Run(1.5f);
        Assert.All(Lg.diamondline, d => Assert.True(d.activeSelf));
    }

    [Fact]
    public void K8_ScoreBoosterDoublesForItsTime()
    {
        Play();
        GameObject booster = Pickup("scorebooster"), second = Pickup("scorebooster");
        Touch(booster);
        // The second booster arrives while doubling is on and stays in place, so only the first is
        // taken.
        Touch(second);
        // One frame lets the taken booster's destruction take effect before it is checked.
        Host.Frame();

        Assert.True(Dc.DoubleScoring);
        Assert.Equal(2, Dc.scoreFactor);
        Assert.Equal("sorebooster", Kite.ScoreBoosteranim.state);
        Assert.Equal(0.2f, Kite.ScoreBoosteranim.speed);
        Assert.False(booster);
        Assert.True(second);

        // After five seconds the boost has ended: doubling is off, the factor is back to 1 and the
        // bar shows nofill.
        Host.Run(5);
        Assert.False(Dc.DoubleScoring);
        Assert.Equal(1, Dc.scoreFactor);
        Assert.Equal("nofill", Kite.ScoreBoosteranim.state);
    }

    [Fact]
    public void K9_PowerRingFillsBoostsAndDrains()
    {
        Play(true);
        GameObject pwr = Kite.pwr.gameObject;
        Dc.a = 300;
        // At score 300 in free mode the ring appears within 0.6 seconds, somewhere in x -350 to
        // 349 at y 960, with its collider on.
        Host.Run(0.6f);
        Assert.InRange(pwr.transform.localPosition.x, -350, 349);
        Assert.Equal(960, pwr.transform.localPosition.y);
        Assert.InRange(pwr.transform.localScale.x, 1.25f, 1.3f);
        Assert.True(pwr.GetComponent<CircleCollider2D>().enabled);

        Touch(pwr, "OnTriggerStay2D");
        Assert.True(Kite.Powercirlce.GetBool("fill"));
        // A full ring on the next stay starts the boost, and the ring moves under the kite's
        // parent at scale 0.75.
        Kite.powerRing.fillAmount = 1;
        Touch(pwr, "OnTriggerStay2D");
        Assert.Equal(Color.yellow, Kite.powerRing.color);
        Assert.Equal(100, Lg.downSpeed);
        Assert.True(Kite.TailEffect.activeSelf && Kite.boostsound.isPlaying && Dc.Boost);
        Assert.Same(Kite.transform.parent, Kite.powerRing.transform.parent);
        Assert.Equal(0.75f, Kite.powerRing.transform.localScale.x);
        // While boosting, a hurdle contact kills nothing and a score booster does not start
        // doubling.
        Touch(Lg.Tile1.transform.GetChild(0).gameObject);
        Touch(Pickup("scorebooster"));
        Assert.False(CollisionChecker.killed || Dc.DoubleScoring);

        Host.Run(0.1f);
        Assert.False(Kite.Powercirlce.GetBool("fill"));
        // With no further stay contact, filling is off; draining to 0 ends the boost, drops speed
        // back to 35 and puts the ring back under pwr at scale 0.535.
        Kite.powerRing.fillAmount = 0;
        Host.Run(0.1f);
        Assert.False(Kite.TailEffect.activeSelf || Kite.boostsound.isPlaying || Dc.Boost);
        Assert.Equal(35, Lg.downSpeed);
        Assert.Same(pwr.transform, Kite.powerRing.transform.parent);
        Assert.Equal(0.535f, Kite.powerRing.transform.localScale.x);
        // A hurdle 1.4 seconds after the boost ends is still harmless, but one at 1.6 seconds
        // kills, which brackets the grace period.
        Host.Run(1.3f);
        Touch(Lg.Tile0.transform.GetChild(0).gameObject);
        Assert.False(CollisionChecker.killed);
        Host.Run(0.2f);
        Touch(Lg.Tile0.transform.GetChild(0).gameObject);
        Assert.True(CollisionChecker.killed);
    }

    [Fact]
    public void K9_LeavingDrainsAndEarlyStagesGetNoPickup()
    {
        Play();
        Dc.a = 400;
        Host.Run(0.5f);
        // Level mode on an early stage keeps the power pickup at scale 0, even at score 400.
        Assert.Equal(0, Kite.pwr.localScale.x);

        GameObject pwr = Kite.pwr.gameObject;
        Kite.Unfillspeed = 4;
        Touch(pwr, "OnTriggerStay2D");
        Kite.powerRing.fillAmount = 0.5f;
        // Leaving at half fill with Unfillspeed 4 stops filling and runs the ring animation at
        // speed 0.25.
        Touch(pwr, "OnTriggerExit2D");
        Host.Run(0.1f);
        Assert.False(Kite.Powercirlce.GetBool("fill"));
        Assert.Equal(0.25f, Kite.Powercirlce.speed);
    }

    [Fact]
    public void K10_ChangeMusicPlaysTheClip()
    {
        Play();
        AudioClip clip = GameScenes.gc.musics[2];
        GameScenes.gc.ChangeMusic(clip);
        Assert.Same(clip, GameScenes.gc.music.clip);
        Assert.True(GameScenes.gc.music.isPlaying);
    }

    [Fact]
    public void K11_ActivatorShowsAndHidesItsHurdle()
    {
        Play();
        GameObject hurdle = Hurdle(0), activator = Hurdle(1);
        Assert.False(hurdle.activeSelf);
        // The activator tells the kite's two children apart: contact from the first shows the
        // hurdle, and contact from the second hides it.
        activator.SendMessage("OnTriggerEnter2D", Kite.transform.GetChild(0).GetComponent<Collider2D>());
        Assert.True(hurdle.activeSelf);
        activator.SendMessage("OnTriggerEnter2D", Kite.transform.GetChild(1).GetComponent<Collider2D>());
        Assert.False(hurdle.activeSelf);
    }

    [Fact]
    public void K12_ScreenshotIsSavedShownAndShared()
    {
        // An 8 by 6 screen makes the saved PNG 8 by 6, because the stub's blank texture still
        // carries the size.
        Host.SetScreen(8, 6);
        PlayerPrefs.SetInt("HighScore", 321);
        Play();
        MyShare ms = GameScenes.gc.GetComponent<MyShare>();
        string dir = Path.GetFullPath(Application.persistentDataPath), file = Path.Combine(dir, "..", "SavedScreen.png");
        // The old file is deleted first, so the reads below see this test's screenshot.
        File.Delete(file);

        ms.TakeSC();
        Host.Frame();
        Assert.Contains("PlayClipAtPoint CamShutter", output.ToString());
        BigGustave.Png png = BigGustave.Png.Open(File.ReadAllBytes(file));
        Assert.Equal((8, 6), (png.Width, png.Height));
        Assert.NotNull(ms.iconn.sprite);

        ms.iconn.transform.localScale = Vector3.one;
        ms.cap();
        // cap scales the preview from 1 to 7.5 by 10.25.
        Assert.Equal((7.5f, 10.25f, 1f), (ms.iconn.transform.localScale.x, ms.iconn.transform.localScale.y, ms.iconn.transform.localScale.z));
        UnityEngine.UI.Image parent = ms.iconn.transform.parent.GetComponent<UnityEngine.UI.Image>();
        // The preview has faded by 0.7 seconds while its parent stays opaque until after 0.8.
        Host.Run(0.7f);
        Assert.True(ms.iconn.color.a < 1);
        Assert.Equal(1, parent.color.a);
        Host.Run(0.1f);
        Assert.True(parent.color.a < 1);

        // The mark cuts the output down to what the two share calls print.
        int mark = output.ToString().Length;
        ms.ShareSS();
        ms.ShareSS2();
        string shared = output.ToString().Substring(mark);
        Assert.Contains("I reached \t" + Dc.a + "\t", shared);
        Assert.Contains("My best score\t 321", shared);
        // The shared path joins ../SavedScreen.png onto persistentDataPath with forward slashes.
        Assert.Contains("file=" + Application.persistentDataPath + "/../SavedScreen.png", shared);
        Assert.Contains("Share title=Challenge text=I reached \t321\t", shared);

        // The Android helpers go through the stub Java objects: the files path adds
        // ../SavedScreen.png to persistentDataPath, and the cache directory is its sibling, so
        // cache/../files leads back to dir.
        Assert.Equal(dir + "/../SavedScreen.png", ms.GetAndroidFriendlyFilesPath());
        Assert.True(Directory.Exists(ms.GetAndroidFriendlyCachePath()));
        Assert.Equal(dir, Path.GetFullPath(Path.Combine(ms.GetAndroidFriendlyCachePath(), "..", "files")));
    }
}
