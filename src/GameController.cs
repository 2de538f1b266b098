using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hub the kite's scripts call: music, the HUD diamond count, the revive dialog, game over and
/// restarting the gameplay.
/// </summary>
public class GameController : MonoBehaviour
{
    public DistanceCounter dc;
    public int UnlockedKiteNum;
    public bool isKiteUnlocked;
    public int gameRevived;
    public bool gameRevivedchk;
    public AudioClip[] musics;
    public AudioSource music;
    public Text diamondText;
    public GameObject reviveDialog;
    public GameObject gameOverPanel;
    public GameObject gamePlay;

    public void ChangeMusic(AudioClip clip)
    {
        music.clip = clip;
        music.Play();
    }

    public void ShowReviveDialog()
    {
        reviveDialog.SetActive(true);
    }

    public void GameOver()
    {
        reviveDialog.SetActive(false);
        gameOverPanel.SetActive(true);
    }

    /// <summary>
    /// The gameplay's OnDisable/OnEnable reset the kite, the score and the level.
    /// </summary>
    public void Restart()
    {
        reviveDialog.SetActive(false);
        gameOverPanel.SetActive(false);
        gamePlay.SetActive(false);
        gamePlay.SetActive(true);
    }

    IEnumerator UpdateGamePlayDiamonds()
    {
        diamondText.text = PlayerPrefs.GetInt("diamond").ToString();
        yield return null;
    }
}
