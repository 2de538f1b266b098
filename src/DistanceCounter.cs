/*
 * Counts a run's distance score in a coroutine that ticks every tim seconds while
 * CollisionChecker.killed stays false, and shows it in the Dist text. Each tick can grant diamonds
 * and kite unlocks through PlayerPrefs and the GameController gc. At fixed scores it also raises
 * every LevelGenerator's downSpeed and shortens tim, so scrolling and counting both speed up.
 * BoostUp overrides this pace and stops the milestone changes, and check sets the pace back to the
 * tier that matches the current score. OnEnable resets the score, the kill flag and the cached
 * best before the loop starts.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DistanceCounter : MonoBehaviour
{

    public Text Dist;
    /// <summary>
    /// Current score. The loop compares it to exact values, so a milestone fires only if a lands on
    /// that number.
    /// </summary>
    public int a;
    /// <summary>
    /// Seconds between ticks. Smaller is faster: 0.034 gives about 29 ticks a second.
    /// WaitForSeconds still waits at least one frame, so the frame rate also limits the pace.
    /// </summary>
    public float tim;
    public LevelGenerator[] md;
    public bool Boost;
    public GameController gc;
    public bool DoubleScoring;
    /// <summary>
    /// Points added per tick while DoubleScoring is set. For example, with 3 the score goes 4998 to
    /// 5001, skipping every check for a == 5000.
    /// </summary>
    public int scoreFactor;
    public GameObject Diamonds;
    /// <summary>
    /// Best score read from PlayerPrefs once in OnEnable. It is not refreshed while the loop runs.
    /// </summary>
    private int HighScore;
    private bool beatBestPaid;
    public AudioClip mileStone;

    // Use this for initialization
    void OnEnable()
    {
        a = 0;
        Dist.text = a.ToString();
        // The flag is cleared before the coroutine starts; a still-true flag from the last run
        // would end the new loop at once.
        CollisionChecker.killed = false;

        StartCoroutine("counter");

        // Creating the key with 0 makes a first run count as having no best, so the bonus
        // condition of HighScore > 500 fails.
        if (!PlayerPrefs.HasKey("HighScore"))
            PlayerPrefs.SetInt("HighScore", 0);
        HighScore = PlayerPrefs.GetInt("HighScore");
        beatBestPaid = false;


    }//OnEnble

    // Update is called once per frame
    void LateUpdate()
    {
    }//LateUpdate

    IEnumerator counter()
    {
        while (!CollisionChecker.killed)
        {

            if (!DoubleScoring)
            {
                a++;
            }
            else
                a += scoreFactor;

            // Adds 25 diamonds each time the score lands on a multiple of 1000, read-modify-write
            // on the stored count. A scoreFactor that does not divide 1000 can skip some
            // multiples.
            if (a % 1000 == 0)
            {
                PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond") + 25);
            }
            // The beat-the-best bonus of 15 diamonds is paid at most once per enable, because
            // beatBestPaid is reset only in OnEnable. It needs a stored best above 500 and no
            // revive this run.
            if (HighScore > 500 && a > HighScore && !beatBestPaid && !gc.gameRevivedchk)
            {
                PlayerPrefs.SetInt("diamond", PlayerPrefs.GetInt("diamond") + 15);
                beatBestPaid = true;
            }
            // Each kite unlock happens only while its stored flag is 0, and the flag is then set
            // to 1. Because this is an else-if chain, at most one kite unlocks per tick.
            if (PlayerPrefs.GetInt("kite20p") == 0 && a == 2000)
            {
                PlayerPrefs.SetInt("kite20p", 1);
                gc.UnlockedKiteNum = 20;
                gc.isKiteUnlocked = true;
            }
            else if (PlayerPrefs.GetInt("kite23p") == 0 && a == 5000)
            {
                PlayerPrefs.SetInt("kite23p", 1);
                gc.UnlockedKiteNum = 23;
                gc.isKiteUnlocked = true;
            }
            else if (PlayerPrefs.GetInt("kite27p") == 0 && a == 10000)
            {
                PlayerPrefs.SetInt("kite27p", 1);
                gc.UnlockedKiteNum = 27;
                gc.isKiteUnlocked = true;
            }
            else if (PlayerPrefs.GetInt("kite30p") == 0 && a == 15000)
            {
                PlayerPrefs.SetInt("kite30p", 1);
                gc.UnlockedKiteNum = 30;
                gc.isKiteUnlocked = true;
            }
            else if (PlayerPrefs.GetInt("kite34p") == 0 && a == 50000)            {
                PlayerPrefs.SetInt("kite34p", 1);
                gc.UnlockedKiteNum = 34;
                gc.isKiteUnlocked = true;
            }
            else if (PlayerPrefs.GetInt("kite41p") == 0 && a == 70000)
            {
                PlayerPrefs.SetInt("kite41p", 1);
                gc.UnlockedKiteNum = 41;
                gc.isKiteUnlocked = true;
            }

            // The wait sits between the rewards and the display, so the text shows the score after
            // the wait, using the tim value current at that moment.
            yield return new WaitForSeconds(tim);
            if (!DoubleScoring)
            {
                Dist.text = a.ToString();
            }
            else
            {
                // With DoubleScoring on, the text shows the factor before the score, such as "2X"
                // followed by two tabs and the score.
                Dist.text = scoreFactor + "X" + "\t\t" + a.ToString();
            }
            // Milestone speed-ups are skipped once BoostUp has set Boost, and nothing in this
            // class sets it back to false.
            if (!Boost)
            {

                if (a == 5000)
                {

                    // The tim assignment and the ChangeMusic call sit inside the loop, so
                    // ChangeMusic runs once per entry in md, each time with a new random track.
                    foreach (LevelGenerator level in md)
                    {

                        level.downSpeed = 43;
                        tim = 0.03f;
                        gc.ChangeMusic(gc.musics[Random.Range(0, gc.musics.Length)]);
                    }
                }
                else if (a == 10000)
                {
                    foreach (LevelGenerator level in md)
                    {

                        level.downSpeed = 47;
                        tim = 0.026f;
                        gc.ChangeMusic(gc.musics[Random.Range(0, gc.musics.Length)]);
                    }
                }
                else if (a == 15000)
                {

                    foreach (LevelGenerator level in md)
                    {

                        level.downSpeed = 51;
                        tim = 0.023f;
                        gc.ChangeMusic(gc.musics[Random.Range(0, gc.musics.Length)]);
                    }
                }
                else if (a == 20000)
                {
                    foreach (LevelGenerator level in md)
                    {

                        level.downSpeed = 55;
                        tim = 0.020f;
                        gc.ChangeMusic(gc.musics[Random.Range(0, gc.musics.Length)]);
                    }

                }
                else if (a == 25000)
                {
                    foreach (LevelGenerator level in md)
                    {

                        level.downSpeed = 60;
                        tim = 0.0165f;
                        gc.ChangeMusic(gc.musics[Random.Range(0, gc.musics.Length)]);
                    }

                }
                else if (a == 30000)
                {
                    foreach (LevelGenerator level in md)
                    {

                        level.downSpeed = 64;
                        tim = 0.013f;
                        gc.ChangeMusic(gc.musics[Random.Range(0, gc.musics.Length)]);
                    }

                }
                else if (a == 35000)
                {
                    foreach (LevelGenerator level in md)
                    {

                        level.downSpeed = 69;
                        tim = 0.0085f;
                        gc.ChangeMusic(gc.musics[Random.Range(0, gc.musics.Length)]);
                    }
                }
            }

            // Indexes md[0], so md needs at least one entry. In that mode, reaching exactly 10000
            // sets the kite37p flag.
            if (md[0].Freemod)
            {
                if (a == 10000)
                {

                    PlayerPrefs.SetInt("kite37p", 1);
                }
            }
            // Stores the highest of these checkpoints reached as "rv". Later checkpoints overwrite
            // earlier ones within a run.
            if (a == 500)
            {
                PlayerPrefs.SetInt("rv", 500);

            }
            else if (a == 1000)
            {
                PlayerPrefs.SetInt("rv", 1000);


            }
            else if (a == 2000)
            {
                PlayerPrefs.SetInt("rv", 2000);


            }
            else if (a == 3000)
            {
                PlayerPrefs.SetInt("rv", 3000);


            }
            else if (a == 4000)
            {
                PlayerPrefs.SetInt("rv", 4000);


            }
            else if (a == 5000)
            {
                PlayerPrefs.SetInt("rv", 5000);

            }

        }
    }//counter

    /// <summary>
    /// Sets every generator's downSpeed to the given speed and tim to 0.010 seconds. Because Boost
    /// is set, counter stops changing the pace at milestones.
    /// </summary>
    public void BoostUp(int speed)
    {
        Boost = true;
        foreach (LevelGenerator level in md)
        {

            level.downSpeed = speed;
            tim = 0.010f;
        }
    }
    /// <summary>
    /// Picks the tier from the range a falls in, using the same downSpeed and tim pairs as the
    /// counter milestones. For example, a = 12000 gives 47 and 0.026. Below 5000 it restores the
    /// base pace of 35 and 0.034 without changing music. It does not clear Boost.
    /// </summary>
    public void check()
    {
        if (a >= 5000 && a < 10000)
        {
            foreach (LevelGenerator level in md)
            {

                level.downSpeed = 43;
                tim = 0.03f;
                gc.ChangeMusic(gc.musics[Random.Range(0, gc.musics.Length)]);
            }
        }
        else if (a >= 10000 && a < 15000)
        {
            foreach (LevelGenerator level in md)
            {

                level.downSpeed = 47;
                tim = 0.026f;
                gc.ChangeMusic(gc.musics[Random.Range(0, gc.musics.Length)]);
            }
        }
        else if (a >= 15000 && a < 20000)
        {
            foreach (LevelGenerator level in md)
            {

                level.downSpeed = 51;
                tim = 0.023f;
                gc.ChangeMusic(gc.musics[Random.Range(0, gc.musics.Length)]);
            }
        }
        else if (a >= 20000 && a < 25000)
        {
            foreach (LevelGenerator level in md)
            {

                level.downSpeed = 55;
                tim = 0.020f;
                gc.ChangeMusic(gc.musics[Random.Range(0, gc.musics.Length)]);
            }

        }
        else if (a >= 25000 && a < 30000)
        {
            foreach (LevelGenerator level in md)
            {

                level.downSpeed = 60;
                tim = 0.0165f;
                gc.ChangeMusic(gc.musics[Random.Range(0, gc.musics.Length)]);
            }

        }
        else if (a >= 30000 && a < 35000)
        {
            foreach (LevelGenerator level in md)
            {

                level.downSpeed = 64;
                tim = 0.013f;
                gc.ChangeMusic(gc.musics[Random.Range(0, gc.musics.Length)]);
            }

        }
        else if (a >= 35000)
        {
            foreach (LevelGenerator level in md)
            {

                level.downSpeed = 69;
                tim = 0.0085f;
                gc.ChangeMusic(gc.musics[Random.Range(0, gc.musics.Length)]);
            }
        }
        else
        {
            foreach (LevelGenerator level in md)
            {

                level.downSpeed = 35;
                tim = 0.034f;

            }
        }

    }

    void OnDisable()
    {
    }//OnDisalble

    public void ScoreBoosterSound()
    {
    }

    void scoreUpdate()
    {
        // Starts the coroutine on gc by its name, so it runs on gc's object rather than this one.
        gc.StartCoroutine("UpdateGamePlayDiamonds");
    }
}//class
