/*
 * Registers two scene builders with Host: build 0 makes a lone Loader object, and build 1 runs
 * Game. Game wires a camera, a GameController object and a GamePlay root holding the kite and the
 * level generator, filling each script's public fields the way an inspector would. Root objects
 * start inactive and are switched on only at the end of Game, so every reference is in place
 * before any Awake or OnEnable runs. Prefab puts hurdle and marker templates under Host.Prefabs,
 * which stays inactive, so none of them runs unless it is copied. The static fields hold the
 * components of the latest Game build for Program to read.
 */
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, as the scene files would hold them, and puts them in the
/// host's build list: 0 Splash, 1 Game. Art and sound are blank placeholders.
/// </summary>
public static class GameScenes
{
    /// <summary>
    /// Null until scene 1 has been built; Program takes a null lg to mean the splash still shows.
    /// </summary>
    public static GameController gc;
    public static DistanceCounter dc;
    public static CollisionChecker kite;
    public static LevelGenerator lg;

    public static void Register(bool free)
    {
        // Registration order fixes the build indices: Splash is 0, which StartFirstScene builds,
        // and Game is 1.
        Host.AddScene("Splash", () => new GameObject("Loader").AddComponent<Loader>());
        Host.AddScene("Game", () => Game(free));
    }

    // Scene objects wake only once the whole scene is built, as a loaded scene's do.
    public static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static GameObject Child(string name, GameObject parent, bool rect = false)
    {
        // The rect form is needed wherever the transform is later cast to RectTransform, as for
        // Power below; a plain Transform would make that cast throw.
        GameObject go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // Parenting also refreshes the child's active state, so a child of an inactive Root stays
        // asleep until the Root is switched on.
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    static GameObject Prefab(string name, string tag, bool active = true)
    {
        // Templates sit under Host.Prefabs, which is inactive and is not cleared by scene loads,
        // so they never run themselves.
        GameObject go = Child(name, Host.Prefabs.gameObject);
        go.tag = tag;
        go.AddComponent<Collider2D>();
        // Only the template's own flag is set here, and copies inherit it: hurdle copies come out
        // inactive and the other templates' copies come out active.
        go.SetActive(active);
        return go;
    }

    static T Tween<T>(GameObject go, DOTweenAnimation.AnimationType type) where T : Component
    {
        // The Image goes on first because the animation builds its tween only when an Image is
        // present, reading the Image's colour as the start value once it wakes.
        go.AddComponent<Image>();
        DOTweenAnimation anim = go.AddComponent<DOTweenAnimation>();
        anim.animationType = type;
        // T picks which component comes back: the animation, the Image or the Transform, and the
        // calls below use all three.
        return go.GetComponent<T>();
    }

    static void Game(bool free)
    {
        GameObject cam = Root("Main Camera");
        cam.AddComponent<Camera>();
        cam.transform.localPosition = new Vector3(0, 0, -10);

        // The GameController object: HUD, music, revive dialog and game-over panel, and MyShare.
        GameObject control = Root("GameController");
        gc = control.AddComponent<GameController>();
        gc.music = control.AddComponent<AudioSource>();
        gc.musics = new[] { "Music1", "Music2", "Music3" }.Select(n => new AudioClip { name = n }).ToArray();
        gc.diamondText = Child("Diamonds", control).AddComponent<Text>();
        gc.reviveDialog = Child("ReviveDialog", control);
        gc.reviveDialog.SetActive(false);
        gc.gameOverPanel = Child("GameOver", control);
        gc.gameOverPanel.SetActive(false);
        MyShare share = control.AddComponent<MyShare>();
        share.gc = gc;
        share.camShutter = new AudioClip { name = "CamShutter" };
        GameObject frame = Child("ScreenshotFrame", control, true);
        // Id "a" lets a DORestartById("a") call on the frame object find and restart this fade.
        Tween<DOTweenAnimation>(frame, DOTweenAnimation.AnimationType.Fade).id = "a";
        share.iconn = Tween<Image>(Child("ScreenshotIcon", frame, true), DOTweenAnimation.AnimationType.Fade);

        // The gameplay root: the score, the kite and the level generator.
        GameObject play = Root("GamePlay");
        gc.gamePlay = play;
        gc.dc = dc = play.AddComponent<DistanceCounter>();
        dc.gc = gc;
        // The score Text hangs under the controller, not under the gameplay root, so switching
        // GamePlay off and on in Restart leaves the HUD text object in place.
        dc.Dist = Child("Score", control).AddComponent<Text>();
        dc.tim = 0.034f;

        GameObject kiteGo = Child("Kite", play);
        kiteGo.AddComponent<Rigidbody2D>();
        kiteGo.AddComponent<CircleCollider2D>();
        kite = kiteGo.AddComponent<CollisionChecker>();
        kite.self = kiteGo.AddComponent<Animator>();
        kite.gc = gc;
        // These two child colliders carry the tags Hurdlesactivation reacts to: an activator that
        // touches the first shows its hurdle, and one that touches the second hides it.
        Child("HurdleActivator", kiteGo).AddComponent<Collider2D>().tag = "hurdleactivator";
        Child("HurdleDisabler", kiteGo).AddComponent<Collider2D>().tag = "hurdledisabler";
        GameObject ring = Child("PowerRing", kiteGo, true);
        kite.powerRing = ring.AddComponent<Image>();
        kite.Powercirlce = ring.AddComponent<Animator>();
        kite.TailEffect = Child("Tail", kiteGo);
        kite.boostsound = Child("BoostSound", kiteGo).AddComponent<AudioSource>();
        kite.ScoreBoosteranim = Child("ScoreBooster", kiteGo).AddComponent<Animator>();
        kite.flash = Tween<DOTweenAnimation>(Child("Flash", kiteGo), DOTweenAnimation.AnimationType.Fade);
        kite.SC_Frame = Tween<DOTweenAnimation>(Child("Frame", kiteGo), DOTweenAnimation.AnimationType.Fade);
        GameObject power = Child("Power", play, true);
        power.tag = "powerup";
        power.AddComponent<CircleCollider2D>();
        // Power was made with a RectTransform, so the cast on the returned Transform holds.
        kite.pwr = (RectTransform)Tween<Transform>(power, DOTweenAnimation.AnimationType.Fade);
        kite.BoostDistance = 300;
        kite.fillspeed = 1;
        kite.Unfillspeed = 1;
        kite.BoostSpeed = 100;
        kite.scoreFactor = 2;
        kite.scoreboosterTime = 5;
        kite.catog = 0.5f;

        GameObject level = Child("LevelGenerator", play);
        lg = level.AddComponent<LevelGenerator>();
        kite.lg = lg;
        dc.md = new[] { lg };
        lg.Freemod = free;
        lg.ParentPatch = Child("ParentPatch", level, true);
        lg.Tile0 = Child("Tile0", level);
        lg.Tile1 = Child("Tile1", level);
        lg.Tile2 = Child("Tile2", level);
        // 80 repeats of the six-letter pattern give a 480-character sequence.
        lg.sqnc = string.Concat(Enumerable.Repeat("emhmeh", 80)).ToCharArray();
        lg.diamondline = new[] { Child("DiamondLine1", level), Child("DiamondLine2", level) };
        lg.stageNumber = Child("Stage", control).AddComponent<Text>();
        lg.StageUpSound = new AudioClip { name = "StageUp" };
        // Three easy, three medium and two hard hurdle templates, all inactive.
        lg.EasyHurdles = Enumerable.Range(0, 3).Select(i => Prefab("Easy" + i, "hurdle", false)).ToArray();
        lg.MediumHurdles = Enumerable.Range(0, 3).Select(i => Prefab("Medium" + i, "hurdle", false)).ToArray();
        lg.HardHurdles = Enumerable.Range(0, 2).Select(i => Prefab("Hard" + i, "hurdle", false)).ToArray();
        lg.EndingLine = Prefab("EndingLine", "br");
        lg.StageUpEffect = Prefab("StageUpEffect", "Untagged");
        Child("Sparks", lg.StageUpEffect);
        GameObject activator = Prefab("activator", "activator");
        activator.AddComponent<Hurdlesactivation>();
        // Registered under the path "activator" so it can be fetched as a Resources asset.
        Host.AddAsset("activator", activator);

        // Each SetActive wakes its whole tree at once, so the controller's scripts get Awake and
        // OnEnable before the kite and level scripts under GamePlay.
        cam.SetActive(true);
        control.SetActive(true);
        play.SetActive(true);
    }
}
