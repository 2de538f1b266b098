/*
 * Decides what happens when the player touches things, and runs the power-ring boost. OnEnable
 * resets the ring, flags, pickup and distance counter, and LateUpdate then places a pickup
 * whenever distance passes currentDis by BoostDistance. OnTriggerEnter2D sorts hits by tag into
 * death, stage clear, stage-up diamonds or a timed score boost, while staying on the pickup fills
 * the ring and leaving it drains it. A full ring starts a combo boost that the Unfill coroutine
 * ends once the ring is empty. The static killed flag and combo gate most handlers, and Invoke
 * calls by name finish death, score boost and combo later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CollisionChecker : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares one death state. It is set on a fatal hit and cleared only
    /// in OnEnable.
    /// </summary>
    public static bool killed;

    public Animator self;

    public GameController gc;
    public DG.Tweening.DOTweenAnimation flash;
    public MyShare MS;
    public DG.Tweening.DOTweenAnimation SC_Frame;



    public Image powerRing;
    public RectTransform pwr;
    public GameObject TailEffect;
    public AudioSource boostsound;

    /// <summary>
    /// Distance to travel past currentDis before the next power pickup is placed.
    /// </summary>
    public float BoostDistance;
    public Animator Powercirlce;
    public float fillspeed;
    public float Unfillspeed;
    public int BoostSpeed;
    public int scoreFactor;
    public Animator ScoreBoosteranim;
    public float scoreboosterTime;

    public LevelGenerator lg;
    /// <summary>
    /// True from a full ring until FinishCombo runs, 1.5 s after the ring drains. While true, fatal
    /// hits, score boosters and new fills are ignored.
    /// </summary>
    bool combo;
    DistanceCounter dc;
    /// <summary>
    /// Distance at which the current pickup cycle started. It is reset to 0 on enable and to dc.a
    /// when a combo ends.
    /// </summary>
    int currentDis;
    /// <summary>
    /// Keeps LateUpdate from placing more than one pickup per cycle.
    /// </summary>
    bool comboPlaced;
    private CircleCollider2D pwrCollider;
    /// <summary>
    /// Fraction of Screen.height used as the pickup's local y.
    /// </summary>
    public float catog;

    private void OnEnable()
    {
        powerRing.fillAmount = 0;
        killed = false;
        self.Play("def");
        combo = false;
        TailEffect.SetActive(false);
        powerRing.color = new Vector4(0/255f, 0.614f, 255/255f, 255/255f);
        pwr.localScale = Vector3.zero;

        // The DistanceCounter must sit on the root object. Zeroing a and currentDis means the
        // first pickup appears once a passes BoostDistance.
        dc = gameObject.transform.root.gameObject.GetComponent<DistanceCounter>();
        dc.a = 0;
        currentDis = dc.a;

        if (pwrCollider==null)
        {
            pwrCollider = pwr.gameObject.GetComponent<CircleCollider2D>();
        }

        // The pickup stays untouchable until LateUpdate places it.
        pwrCollider.enabled = false;

        ScoreBoosteranim.Play("nofill");

        gameObject.GetComponent<Rigidbody2D>().gravityScale = 0;
        gameObject.transform.localPosition = Vector3.zero;
        MS = gc.gameObject.GetComponent<MyShare>();

        
        // A combo leaves the ring under this object's parent, so here it is put back at the
        // pickup's centre.
        powerRing.gameObject.transform.SetParent(pwr.transform, false);
        powerRing.gameObject.transform.localPosition = Vector3.zero;
    }

    private void LateUpdate()
    {
        // Places the next power pickup once distance passes currentDis + BoostDistance, e.g. 200 +
        // 300 spawns it when a exceeds 500. comboPlaced keeps this to once until a boost ends or the
        // kite dies.
        if (dc.a>currentDis+BoostDistance)
        {
            if (!comboPlaced)
            {
                if (!killed)
                {
                    ReplaceCombo();
                    comboPlaced = true;
                    pwrCollider.enabled = true;
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        string tg = other.gameObject.tag;

        // Any tag outside this list is fatal, but only while alive and not in a combo. So a boost
        // makes the player immune, and further hits after death are ignored.
        if (!killed && tg != "powerup" && tg != "scorebooster" && !combo && tg != "br" && tg != "br2" && tg != "activator" && tg != "hurdledisabler" && tg != "hurdleactivator" 
            && tg != "tiles" && tg != "stageup")
        {
            // The death count persists across runs until the next stage clear, where it is sent to
            // analytics and reset.
            PlayerPrefs.SetInt("death", PlayerPrefs.GetInt("death") + 1);
            show();
            killed = true;
            powerRing.fillAmount = 0;
            pwr.localScale = Vector3.zero;
            comboPlaced = false;
            self.Play("blink",-1,0f);
            // Gravity 4 lets the player fall; OnEnable sets it back to 0.
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 4;
            ScoreBoosteranim.Play("nofill");

            // The old tween is killed first so the flash restarts from its beginning, and it is
            // rebuilt only if the animation is valid.
            flash.tween.Kill();
            if (flash.isValid)
            {
                flash.CreateTween();
                flash.tween.Play();
            }
            SC_Frame.gameObject.SetActive(true);
            SC_Frame.tween.Kill();
            if (SC_Frame.isValid)
            {
                SC_Frame.CreateTween();
                SC_Frame.tween.Play();
            }
            
            // Vibrates only when the stored vib setting is exactly 1.
            if (PlayerPrefs.GetInt("vib") == 1)
            {
                Vibration.Vibrate(500);
            }

            string hitPath = string.Empty;
            for (Transform current = other.gameObject.transform; current.name != other.gameObject.transform.root.name; current = current.parent)
            {
                hitPath += current.name + "_";
            }
            


            // On the first shown level outside free mode the game restarts after 2 s. Otherwise en
            // runs after 2.5 s and chooses between revive and game over.
            if (PlayerPrefs.GetInt("currentlevelshow") == 0 && !lg.Freemod)
            {
                Invoke("en2", 2f);
            }
            else
            {
                Invoke("en", 2.5f);
            }
        }
        else if (other.gameObject.tag == "br" && !lg.Freemod)
        {
            // Stage clear, reached only outside free mode. The deaths for the level are reported
            // before the counter is reset.
            var eventParams = new Dictionary<string, object>();
            eventParams.Add("level", PlayerPrefs.GetInt("currentlevelshow"));
            eventParams.Add("deaths", PlayerPrefs.GetInt("death"));
            UnityEngine.Analytics.Analytics.CustomEvent("StageCleared", eventParams);

            PlayerPrefs.SetInt("death", 0);
            // At most one kite unlocks per clear: the first branch whose level matches and whose
            // flag is still 0. The stored flag makes each unlock happen once, and the test uses
            // currentlevel before it advances below.
            if (PlayerPrefs.GetInt("kite19p") == 0 && PlayerPrefs.GetInt("currentlevel") == 2)
            {
                PlayerPrefs.SetInt("kite19p", 1);
                gc.UnlockedKiteNum = 19;
                gc.isKiteUnlocked = true;
            }
            else if (PlayerPrefs.GetInt("kite21p") == 0 && PlayerPrefs.GetInt("currentlevel") == 15)
            {
                PlayerPrefs.SetInt("kite21p", 1);
                gc.UnlockedKiteNum = 21;
                gc.isKiteUnlocked = true;
            }
            else if (PlayerPrefs.GetInt("kite29p") == 0 && PlayerPrefs.GetInt("currentlevel") == 35)
            {
                PlayerPrefs.SetInt("kite29p", 1);
                gc.UnlockedKiteNum = 29;
                gc.isKiteUnlocked = true;
            }
            else if (PlayerPrefs.GetInt("kite32p") == 0 && PlayerPrefs.GetInt("currentlevel") == 50)
            {
                PlayerPrefs.SetInt("kite32p", 1);
                gc.UnlockedKiteNum = 32;
                gc.isKiteUnlocked = true;
            }
            else if (PlayerPrefs.GetInt("kite36p") == 0 && PlayerPrefs.GetInt("currentlevel") == 75)
            {
                PlayerPrefs.SetInt("kite36p", 1);
                gc.UnlockedKiteNum = 36;
                gc.isKiteUnlocked = true;
            }
            else if (PlayerPrefs.GetInt("kite38p") == 0 && PlayerPrefs.GetInt("currentlevel") == 80)
            {
                PlayerPrefs.SetInt("kite38p", 1);
                gc.UnlockedKiteNum = 38;
                gc.isKiteUnlocked = true;
            }

            lg.PoststageToLeaderboard();
            // Levels advance one at a time up to totallevels - 1. For example, with 100 levels, 98
            // becomes 99, and 99 triggers the random pick.
            if (PlayerPrefs.GetInt("currentlevel") < PlayerPrefs.GetInt("totallevels") - 1)
            {
                PlayerPrefs.SetInt("currentlevel", PlayerPrefs.GetInt("currentlevel") + 1);
            }
            else
            {
               // Replays a random level from the last three quarters. With 100 levels the low
               // bound is (int)(100 - 75) = 25, and the int Range excludes 100, giving 25 to 99.
               int rand= Random.Range( (int)(PlayerPrefs.GetInt("totallevels") - (PlayerPrefs.GetInt("totallevels")*.75f)),
               PlayerPrefs.GetInt("totallevels"));
                PlayerPrefs.SetInt("currentlevel", rand);
            }
            // currentlevelshow rises by one on every clear, even when currentlevel was drawn at
            // random.
            PlayerPrefs.SetInt("currentlevelshow", PlayerPrefs.GetInt("currentlevelshow") + 1);
            loadNextLevel();
        }
        else if (other.gameObject.tag == "stageup" && !killed)
        {
            if (!lg.Freemod)
            {
                lg.soundEffect();
            }
            // The diamond reward of 10 is stored at once, and the displayed count refreshes 0.8 s
            // later through scoreUpdate.
            lg.CreateStageUpEffect(other.gameObject.transform.position);
            lg.HideDiamondLine();
            PlayerPrefs.SetInt("diamond",PlayerPrefs.GetInt("diamond")+10);
            Invoke("scoreUpdate", 0.8f);
        }
        else if (other.tag == "scorebooster" && !dc.DoubleScoring && !combo)
        {
            // A booster is taken only when none is running and no combo is active, and the pickup
            // is destroyed.
            dc.scoreFactor = scoreFactor;
            // Speed 1/scoreboosterTime stretches the clip. With scoreboosterTime 5 the speed is
            // 0.2, so a one-second clip lasts the same 5 s as the Invoke below.
            ScoreBoosteranim.speed = 1f / scoreboosterTime;
            ScoreBoosteranim.Play("sorebooster",-1, 0f);

            Invoke("scoreboosterfinish", scoreboosterTime);
            dc.DoubleScoring = true;
            dc.ScoreBoosterSound();
            Destroy(other.gameObject);
        }
    }

    void scoreUpdate()
    {
        
        // Runs the coroutine on gc by name, so it lives on the controller rather than on this
        // object.
        gc.StartCoroutine("UpdateGamePlayDiamonds");
    }

    /// <summary>
    /// Ends the booster by restoring scoreFactor 1 and clearing DoubleScoring.
    /// </summary>
    void scoreboosterfinish()
    {
        dc.DoubleScoring = false;
        dc.scoreFactor = 1;
        ScoreBoosteranim.Play("nofill");
    }

void OnTriggerStay2D(Collider2D col)
	{
		// The ring fills only while alive and not already in a combo.
		if (col.gameObject.tag == "powerup"&&!killed&&!combo)
        {

            // fillAmount is only read here. While it is under 1, draining stops and Powercirlce
            // plays its fill at speed 1/fillspeed.
            if (powerRing.fillAmount < 1)
            {
                StopCoroutine("Unfill");
                Powercirlce.speed = 1f/fillspeed;
                Powercirlce.SetBool("fill",true);
            }
            else
            {
                // Once the ring is full the combo starts: boost speed and a yellow ring, draining
                // begins at once, the pickup shrinks away, and the ring moves under this object's
                // parent at scale 0.75.
                combo = true;
                powerRing.color = Color.yellow;
                dc.BoostUp(BoostSpeed);
                StartCoroutine("Unfill");
                StopCoroutine("Enlarge");
                StartCoroutine("dislarge");
                TailEffect.SetActive(true);
                boostsound.Play();
                
                powerRing.gameObject.transform.SetParent(gameObject.transform.parent, false);
                powerRing.gameObject.transform.localPosition = Vector3.zero;
                powerRing.gameObject.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
            }

            
        }
        
	}

    void OnTriggerExit2D(Collider2D col)
	{
		if (col.gameObject.tag == "powerup")
		{
            

            // Leaving the pickup starts draining the ring again.
            StartCoroutine("Unfill");
			
            
        }
	}

    IEnumerator Unfill()
    {
        while (powerRing.fillAmount>0)
        {
           
            // Waits about one frame between checks, and each pass keeps the fill flag off at speed
            // 1/Unfillspeed.
            yield return new WaitForSeconds(Time.deltaTime);

            Powercirlce.speed = 1f / Unfillspeed;
            Powercirlce.SetBool("fill", false);
            
        }
        // Only a drain that ends a combo resets the boost. FinishCombo keeps the immunity for 1.5
        // s more, currentDis restarts the pickup distance from here, and comboPlaced lets
        // LateUpdate place the next pickup.
        if (powerRing.fillAmount == 0 && combo)
        {
            Invoke("FinishCombo",1.5f);
            powerRing.color = new Vector4(0 / 255f, 0.614f, 255 / 255f, 255 / 255f);
            dc.Boost = false;
            dc.check();
            currentDis = dc.a;

            comboPlaced = false;
            TailEffect.SetActive(false);
            boostsound.Stop();

            powerRing.gameObject.transform.SetParent(pwr.transform, false);
            powerRing.gameObject.transform.localPosition = Vector3.zero;
            powerRing.gameObject.transform.localScale = new Vector3(0.535f, 0.535f, 0.535f);
        }
        
    }

    void FinishCombo()
    {
        combo = false;
    }
    void en()
    {


        // A revive is offered only once distance passes 500 and while gameRevived is below 5;
        // otherwise the game ends.
        if (dc.a > 500 && gc.gameRevived < 5)
        {
            gc.ShowReviveDialog();
            
        }
        else
        {
          
            gc.GameOver();
        }
    }

    void en2()
    {
      
        gc.Restart();
    }
    void show()
    {
        // Saves the distance as the high score only when it beats the stored one.
        if (gc.dc.a > PlayerPrefs.GetInt("HighScore"))
        {
          
            PlayerPrefs.SetInt("HighScore",gc.dc.a) ;
        }
    }

    

    /// <summary>
    /// A pickup is placed in free mode or from currentlevelshow 10 on; otherwise nothing moves,
    /// though LateUpdate still marks it placed. The x comes from the int Range -350 to 349.
    /// </summary>
    public void ReplaceCombo()
   {
        if (lg.Freemod)
        {

            pwr.localPosition = new Vector3(Random.Range(-350, 350), Screen.height*catog, 0);
            pwr.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

            // The end value is set to 0.35, and the tween is killed and rebuilt so it replays with
            // that value.
            DG.Tweening.DOTweenAnimation pwrTween = pwr.GetComponent<DG.Tweening.DOTweenAnimation>();
            pwrTween.endValueFloat = 0.35f;
            pwrTween.tween.Kill();
            if (pwrTween.isValid)
            {
                pwrTween.CreateTween();
                pwrTween.tween.Play();
            }

            // Stopping dislarge first keeps it from shrinking the pickup while Enlarge grows it.
            StopCoroutine("dislarge");
            StartCoroutine("Enlarge");
        }
        else if (PlayerPrefs.GetInt("currentlevelshow") >= 10)
        {

            pwr.localPosition = new Vector3(Random.Range(-350, 350), Screen.height * catog, 0);
            pwr.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);

            DG.Tweening.DOTweenAnimation pwrTween = pwr.GetComponent<DG.Tweening.DOTweenAnimation>();

            pwrTween.endValueFloat = 0.35f;
            pwrTween.tween.Kill();
            if (pwrTween.isValid)
            {
                pwrTween.CreateTween();
                pwrTween.tween.Play();
            }

            StopCoroutine("dislarge");
            StartCoroutine("Enlarge");
        }
    }

     /// <summary>
     /// Grows the pickup by 0.05 per frame-length step until x reaches 1.25, about 25 steps from
     /// zero.
     /// </summary>
     IEnumerator Enlarge()
    {
        while (pwr.localScale.x<1.25f)
        {
            pwr.localScale += new Vector3(0.05f, 0.05f, 0.05f);
            yield return new WaitForSeconds(Time.deltaTime);
        } 
    }

    /// <summary>
    /// Shrinks the pickup by 0.1 per step and keeps its collider off, so the shrinking pickup
    /// cannot refill the ring.
    /// </summary>
    IEnumerator dislarge()
    {
        while (pwr.localScale.x > 0)
        {
            pwrCollider.enabled = false;
            pwr.localScale -= new Vector3(0.1f, 0.1f, 0.1f);
            yield return new WaitForSeconds(Time.deltaTime);
        }
        // The last step can pass zero, so the scale is set to exactly zero.
        pwr.localScale = Vector3.zero;

        
    }

    void loadNextLevel()
    {
        lg = lg.gameObject.GetComponent<LevelGenerator>();
        lg.LoadLevel();
    }
}
