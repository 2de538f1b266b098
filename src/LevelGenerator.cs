/*
 * Builds the vertical hurdle course in two modes. In level mode, Awake reads every level line from
 * a text resource, and OnEnable starts a coroutine that parses the current level's comma-separated
 * hurdle tokens and spawns hurdles, activators and a finish line under ParentPatch. Update then
 * scrolls ParentPatch down until CollisionChecker.killed makes it slow to a stop. In Freemod,
 * three tiles spaced 7000 apart scroll down instead. Each tile that drops far enough is moved
 * above the topmost tile and refilled with a hurdle chosen by the next character of sqnc, using
 * pickers that shuffle the prefab arrays in place so no prefab repeats until all have been used.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelGenerator : MonoBehaviour
{
    /// <summary>
    /// One entry per line of the Game_Levels resource, indexed by the currentlevel preference.
    /// </summary>
    public string[] AllLevelsText;
    public GameObject[] EasyHurdles;
    public GameObject[] MediumHurdles;
    public GameObject[] HardHurdles;
    public GameObject ParentPatch;
    public GameObject EndingLine;
    public GameObject StageUpEffect;
    public int downSpeed;
    public AudioClip StageUpSound;
    public Text stageNumber;
    /// <summary>
    /// Every object spawned for the current level (hurdles, activators and the finish line), so
    /// they can be destroyed together on reload or disable.
    /// </summary>
    public ArrayList generatedHurdles;
    /// <summary>
    /// Spawn position of the next level-mode hurdle; it is reset to y -2500 at each load and raised
    /// 1250 per hurdle.
    /// </summary>
    Vector3 Startpos;
    public GameObject[] diamondline;
    /// <summary>
    /// Selects between scripted levels (false) and the endless three-tile mode (true); OnEnable,
    /// Update and OnDisable all branch on it.
    /// </summary>
    public bool Freemod;
    public GameObject Tile0, Tile1, Tile2;
    /// <summary>
    /// Topmost tile; a recycled tile is placed 7000 above it and then becomes the new LastTile.
    /// </summary>
    public Transform LastTile;
    /// <summary>
    /// Index of the next character of sqnc to turn into a free-mode hurdle.
    /// </summary>
    int freemodCounter;
    /// <summary>
    /// Free-mode difficulty sequence: 'e', 'm' and 'h' pick easy, medium or hard hurdles, and any
    /// other character leaves the tile without one.
    /// </summary>
    public char[] sqnc;
    void Awake()
    {
        // Awake runs before OnEnable, so AllLevelsText is filled before OnEnable's LoadLevel
        // indexes it.
        ReadFile();
    }
    void Start() {

    }
    private void OnEnable()
    {
        if (!Freemod)
        {
            // A fresh list is created on each enable, because OnDisable destroyed the objects from
            // the previous run.
            generatedHurdles = new ArrayList();
            LoadLevel();
            stageNumber.gameObject.SetActive(true);
            ParentPatch.SetActive(true);
            Tile0.SetActive(false);
            Tile1.SetActive(false);
            Tile2.SetActive(false);
        }
        else
        {
            // Tiles start 7000 apart (2165, 9165, 16165), matching the spacing Update uses when it
            // recycles them.
            Tile0.transform.localPosition = new Vector3(0, 2165, 0);
            Tile1.transform.localPosition = new Vector3(0, 9165, 0);
            Tile2.transform.localPosition = new Vector3(0, 16165, 0);
            freemodCounter = 0;
            ChangeInternalHurdle(Tile0);
            ChangeInternalHurdle(Tile1);
            ChangeInternalHurdle(Tile2);
            stageNumber.gameObject.SetActive(false);
            // Tile2 is the highest tile, so the first recycled tile goes 7000 above it.
            LastTile = Tile2.transform;
            ParentPatch.SetActive(false);
            Tile0.SetActive(true);
            Tile1.SetActive(true);
            Tile2.SetActive(true);
        }
        // Both modes restart at speed 35 because a death lowers downSpeed.
        downSpeed = 35;
    }
    private void Update()
    {
        if (!Freemod)
        {
            if (!CollisionChecker.killed)
                ParentPatch.transform.Translate(Vector3.down * Time.deltaTime * downSpeed);
            else
            {
                // Each frame moves downSpeed a fraction Time.deltaTime*0.85 of the way to zero,
                // and the cast truncates the result. At 60 fps, 35 becomes 34.52 and then 34, so
                // the patch decelerates until the speed reaches zero.
                downSpeed = (int)Mathf.Lerp(downSpeed, 0, Time.deltaTime* .85f);
                ParentPatch.transform.Translate(Vector3.down * Time.deltaTime * downSpeed);
            }
        }
        else
        {
            // In free mode the tiles keep moving after a death, at the decaying speed.
            if (CollisionChecker.killed)
            {
                downSpeed = (int)Mathf.Lerp(downSpeed, 0, Time.deltaTime * .85f);
            }
            Tile0.transform.Translate(Vector3.down * Time.deltaTime *downSpeed);
            Tile1.transform.Translate(Vector3.down * Time.deltaTime *downSpeed);
            Tile2.transform.Translate(Vector3.down * Time.deltaTime *downSpeed);
            // A tile that has fallen one tile spacing (7000) below Tile0's start goes back on top,
            // 7000 above LastTile, with a new hurdle.
            foreach (GameObject tile in new[] { Tile0, Tile1, Tile2 })
            {
                if (tile.transform.localPosition.y <= 2165 - 7000)
                {
                    // Placing the tile relative to LastTile rather than its own position keeps the
                    // 7000 gap exact, even if the tile passed the threshold by part of a frame's
                    // movement.
                    tile.transform.localPosition = LastTile.localPosition + new Vector3(0, 7000, 0);
                    ChangeInternalHurdle(tile);
                    LastTile = tile.transform;
                }
            }
        }
    }
    void ReadFile()
    {
        //Load the asset 
        TextAsset levelsAsset = (TextAsset)Resources.Load("Game_Levels", typeof(TextAsset));
        // Each line of the resource is one level, and the line count is saved as totallevels.
        AllLevelsText = levelsAsset.text.Split('\n');
        PlayerPrefs.SetInt("totallevels", AllLevelsText.Length);
    } //ReadFile



    /// <summary>
    /// Clears the previous level, resets the patch to y 7449, then spawns one hurdle per token half
    /// a second apart so the course builds while it scrolls. Each token has the form
    /// "cat.num.x.y.z": a category letter, a prefab index and Euler angles, with missing parts left
    /// at 0. For example, "m.3.0.0.90" gives medium prefab 3 turned 90 degrees about z. int.Parse
    /// throws on a non-numeric part, which ends the coroutine.
    /// </summary>
    public IEnumerator loadinglevels()
    {
        if (generatedHurdles.Count > 0)
        {
            DestroyAllHurdles();
        }

        ParentPatch.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 7449, 0);
        Startpos = new Vector3(0, -2500, 0);


        int LevelNumber = PlayerPrefs.GetInt("currentlevel");
        // currentlevel indexes the level list, while currentlevelshow is only the number shown to
        // the player.
        stageNumber.text = PlayerPrefs.GetInt("currentlevelshow").ToString();
        AllLevelsText[LevelNumber].Trim();
        string[] Hurdles = AllLevelsText[LevelNumber].Split(',');
        
         for (int i = 0; i < Hurdles.Length; i++)
        {
            Hurdles[i] = Hurdles[i].Trim();
            string cat = string.Empty;
            int num = 0;
            int x = 0;
            int y = 0;
            int z = 0;

            string[] parts = Hurdles[i].Split('.');
            for (int j = 0; j < parts.Length; j++)
            {
                parts[j] = parts[j].Trim();
                if (parts.Length > 0)
                    cat = parts[0];
                if (parts.Length > 1)
                    num = int.Parse(parts[1]);
                if (parts.Length > 2)
                    x = int.Parse(parts[2]);
                if (parts.Length > 3)
                    y = int.Parse(parts[3]);
                if (parts.Length > 4)
                    z = int.Parse(parts[4]);
            }

            CreateHurdle(cat, num, x, y, z);

            // The finish line follows the last token and is placed relative to Startpos after that
            // hurdle has raised it.
            if (i == Hurdles.Length - 1)
                CreateEndPoint();

            // Waits half a second between spawns.
            yield return new WaitForSeconds(.5f);
        }
    }


    public void LoadLevel()
    {
        // Stops a load still in progress so its remaining tokens don't add hurdles to the new
        // level.
        StopAllCoroutines();
        StartCoroutine("loadinglevels");

    }
    public void soundEffect()
    {
        AudioSource.PlayClipAtPoint(StageUpSound, Camera.main.transform.position, .45f);
    }
    /// <summary>
    /// Spawns a prefab from the array for cat ("e", "m" or "h") at Startpos, falling back to index
    /// 0 when num is out of range. It then raises Startpos by 1250 and adds an activator 1860 below
    /// the new Startpos, which is 610 below the hurdle: a hurdle at -2500 gets its activator at
    /// -3110. The activator's gmb holds the hurdle. An unknown category logs a message, spawns
    /// nothing and leaves Startpos unchanged.
    /// </summary>
    void CreateHurdle(string cat, int num, int x, int y, int z)
    {
        switch (cat)
        {
            case "e":
                GameObject hurdle;
                if (num < EasyHurdles.Length && num >= 0)
                {
                    hurdle = Instantiate(EasyHurdles[num], Startpos, Quaternion.Euler(new Vector3(x, y, z)));
                }
                else
                {
                    hurdle = Instantiate(EasyHurdles[0], Startpos, Quaternion.Euler(new Vector3(x, y, z)));
                }

                generatedHurdles.Add(hurdle);
                Startpos += new Vector3(0, 1250, 0);

                // Setting hurdle under LevelGenerator GameObject
                // We do this so that when we disable this object, the hurldes also get disabled.
                hurdle.transform.SetParent(ParentPatch.transform, false);
                GameObject easyActivator = Instantiate(Resources.Load("activator") as GameObject, Startpos - new Vector3(0, 1860, 0),
                    Quaternion.Euler(new Vector3(x, y, z)));
                generatedHurdles.Add(easyActivator);
                easyActivator.transform.SetParent(ParentPatch.transform, false);
                easyActivator.GetComponent<Hurdlesactivation>().gmb = hurdle;
                break;

            case "m":
                if (num < MediumHurdles.Length && num >= 0)
                {
                    hurdle = Instantiate(MediumHurdles[num], Startpos, Quaternion.Euler(new Vector3(x, y, z)));
                }
                else
                {
                    hurdle = Instantiate(MediumHurdles[0], Startpos, Quaternion.Euler(new Vector3(x, y, z)));
                }
              
                generatedHurdles.Add(hurdle);
                Startpos += new Vector3(0, 1250, 0);

                // Setting hurdle under LevelGenerator GameObject
                // We do this so that when we disable this object, the hurldes also get disabled.
                hurdle.transform.SetParent(ParentPatch.transform, false);
                GameObject mediumActivator = Instantiate(Resources.Load("activator") as GameObject, Startpos - new Vector3(0, 1860, 0),
                    Quaternion.Euler(new Vector3(x, y, z)));
                generatedHurdles.Add(mediumActivator);
                mediumActivator.transform.SetParent(ParentPatch.transform, false);
                mediumActivator.GetComponent<Hurdlesactivation>().gmb = hurdle;
                break;

            case "h":
                if (num < HardHurdles.Length && num >= 0)
                {
                    hurdle = Instantiate(HardHurdles[num], Startpos, Quaternion.Euler(new Vector3(x, y, z)));
                }
                else
                {
                    hurdle = Instantiate(HardHurdles[0], Startpos, Quaternion.Euler(new Vector3(x, y, z)));
                }
                
                generatedHurdles.Add(hurdle);
                Startpos += new Vector3(0, 1250, 0);

                // Setting hurdle under LevelGenerator GameObject
                // We do this so that when we disable this object, the hurldes also get disabled.
                hurdle.transform.SetParent(ParentPatch.transform, false);
                GameObject hardActivator = Instantiate(Resources.Load("activator") as GameObject, Startpos - new Vector3(0, 1860, 0),
                    Quaternion.Euler(new Vector3(x, y, z)));
                generatedHurdles.Add(hardActivator);
                hardActivator.transform.SetParent(ParentPatch.transform, false);
                hardActivator.GetComponent<Hurdlesactivation>().gmb = hurdle;
                break;

            default:
                Debug.Log("category not properly defined");
                break;
        }

    }


    void CreateEndPoint()
    {
        GameObject finishLine = Instantiate(EndingLine, Startpos - new Vector3(0, -150, 0), Quaternion.identity);
        generatedHurdles.Add(finishLine);
        finishLine.transform.SetParent(ParentPatch.transform, false);

    }

    /// <summary>
    /// Removes hurdles, activators and the finish line alike, since all of them were added to
    /// generatedHurdles.
    /// </summary>
    void DestroyAllHurdles()
    {
        foreach (GameObject hurdle in generatedHurdles)
        {
            Destroy(hurdle);
        }
    }

    void OnDisable()
    {
        // Free-mode tiles are scene objects reused on the next enable, so only level mode tears
        // down its spawned objects.
        if (!Freemod)
        {
            if (generatedHurdles.Count > 0)
            {
                DestroyAllHurdles();
            }
        }
    }
    /// <summary>
    /// Spawns the effect under the root of ParentPatch's hierarchy so it does not scroll with the
    /// patch. It moves the effect's first child to x 0, z 90 at the given height and removes the
    /// effect after 1.5 seconds.
    /// </summary>
    public void CreateStageUpEffect(Vector3 pos)
    {
        GameObject stagepop = Instantiate(StageUpEffect, pos, Quaternion.identity);
        stagepop.transform.SetParent(ParentPatch.transform.root, false);
        Transform kidpop = stagepop.transform.GetChild(0);
        kidpop.position = new Vector3(0, pos.y, 90);

        Destroy(stagepop, 1.5f);

    }
    public void HideDiamondLine()
    {
        foreach (GameObject item in diamondline)
        {
            item.SetActive(false);

        }
        // enab re-enables the same objects after 3 seconds; calling this again before then
        // schedules a second Invoke.
        Invoke("enab", 3);
    }

    private void enab()
    {
        foreach (GameObject item in diamondline)
        {
            item.SetActive(true);
        }
    }
    #region freemode
    /// <summary>
    /// Clears a tile's old children and gives it one hurdle for the next sqnc character, plus a
    /// finish line at local y 1250 when the tile is Tile2. Destroy takes effect at the end of the
    /// frame, so childCount stays the same while the loop runs and every child is reached.
    /// </summary>
    public void ChangeInternalHurdle(GameObject parent)
    {
        if (freemodCounter == sqnc.Length)
        {
            freemodCounter = 455;
        }
        if (parent.transform.childCount > 0)
        {
            for (int i = 0; i < parent.transform.childCount; i++)
            {
                Destroy(parent.transform.GetChild(i).gameObject);
            }
        }
        // Because this compares against the Tile2 object, the finish line follows that tile
        // wherever it is recycled.
        if (parent == Tile2)
        {
            GameObject finishLine= Instantiate(EndingLine, new Vector3(0, 1250, 0), Quaternion.identity);
            finishLine.transform.SetParent(parent.transform, false);

        }
        if (sqnc[freemodCounter].ToString()=="e")
        {
            GameObject hurdle = Instantiate(GetEasyHurdle(), Vector3.zero, Quaternion.identity);
            hurdle.transform.SetParent(parent.transform, false);
            hurdle.SetActive(true);
        }
        else if (sqnc[freemodCounter].ToString() == "m")
        {
            GameObject hurdle = Instantiate(GetMediumHurdle(), Vector3.zero, Quaternion.identity);
            hurdle.transform.SetParent(parent.transform, false);
            hurdle.SetActive(true);
        }
        else if (sqnc[freemodCounter].ToString() == "h")
        {
            GameObject hurdle = Instantiate(GetHardHurdle(), Vector3.zero, Quaternion.identity);
            hurdle.transform.SetParent(parent.transform, false);
            hurdle.SetActive(true);
        }

        // The counter advances even when the character matched no category.
        freemodCounter++;
       
    }
    /// <summary>
    /// Per-category count of picks in the current cycle; the last that many array entries are the
    /// prefabs already returned.
    /// </summary>
    int echecker, mchecker, hchecker;
    /// <summary>
    /// Draws without repeats: it takes a random index among the first Length - echecker entries and
    /// swaps that prefab to the end of the unused region. With 3 prefabs, the first call picks from
    /// slots 0–2 and moves the pick to slot 2, the second picks from slots 0–1 and moves it to slot
    /// 1, and the third returns slot 0. The fourth call resets echecker and starts a new cycle.
    /// </summary>
    public GameObject GetEasyHurdle()
    {
        if (echecker == EasyHurdles.Length)
        {
            echecker = 0;
        }

        int a = UnityEngine.Random.Range(0, EasyHurdles.Length - echecker);
        GameObject t = EasyHurdles[a];
        GameObject lt = EasyHurdles[EasyHurdles.Length - echecker - 1];
        EasyHurdles[EasyHurdles.Length - echecker - 1] = EasyHurdles[a];
        EasyHurdles[a] = lt;
        echecker++;
        return t;
    }
    /// <summary>
    /// Uses the same draw-without-repeats scheme over MediumHurdles, tracked by mchecker.
    /// </summary>
    public GameObject GetMediumHurdle()
    {
        if (mchecker == MediumHurdles.Length)
        {
            mchecker = 0;
        }

        int a = UnityEngine.Random.Range(0, MediumHurdles.Length - mchecker);
        GameObject t = MediumHurdles[a];
        GameObject lt = MediumHurdles[MediumHurdles.Length - mchecker - 1];
        MediumHurdles[MediumHurdles.Length - mchecker - 1] = MediumHurdles[a];
        MediumHurdles[a] = lt;
        mchecker++;
        return t;
    }
    /// <summary>
    /// Uses the same draw-without-repeats scheme over HardHurdles, tracked by hchecker.
    /// </summary>
    public GameObject GetHardHurdle()
    {
        if (hchecker == HardHurdles.Length)
        {
            hchecker = 0;
        }

        int a = UnityEngine.Random.Range(0, HardHurdles.Length - hchecker);
        GameObject t = HardHurdles[a];
        GameObject lt = HardHurdles[HardHurdles.Length - hchecker - 1];
        HardHurdles[HardHurdles.Length - hchecker - 1] = HardHurdles[a];
        HardHurdles[a] = lt;
        hchecker++;
        return t;
    }
    #endregion
    public void PoststageToLeaderboard()
    {

    }
}
