/*
 * Captures the screen to a PNG file, shows it in an on-screen image, animates it and shares it or
 * a score message through NativeShare. TakeSC plays a shutter sound and starts the capture
 * coroutine, which sets filePath. ShareSS attaches that file, so a capture must come first. cap
 * and parentAnim run DOTween animations on the image and its parent.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class MyShare : MonoBehaviour
{

    public Image iconn;
    string filePath;
    public GameController gc;
    public AudioClip camShutter;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void TakeSC()
    {
        AudioSource.PlayClipAtPoint(camShutter, Camera.main.transform.position, .45f);
        StartCoroutine(CapturingSS());
    }

    public IEnumerator CapturingSS()
    {
        // Waits for rendering to finish so that ReadPixels reads the completed frame.
        yield return new WaitForEndOfFrame();

        Texture2D screenshot = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenshot.Apply();

        // The file goes in the parent folder of persistentDataPath, and each capture overwrites
        // it.
        filePath = Application.persistentDataPath + "/../SavedScreen.png";
        File.WriteAllBytes(filePath, screenshot.EncodeToPNG());

        Texture2D texture = new Texture2D(Screen.width, Screen.height);
        // LoadImage resizes the new texture to the size of the PNG it decodes.
        texture.LoadImage(File.ReadAllBytes(filePath));
        iconn.sprite = Sprite.Create(texture, new Rect(0f, 0f, Screen.width, Screen.height), new Vector2(0.5f, 0.5f));

        // Only the capture texture is destroyed; the reloaded texture backs the sprite.
        Destroy(screenshot);
    }

    public void cap()
    {


        // Resets the scale so the rebuilt tween always starts from the same size.
        iconn.gameObject.GetComponent<RectTransform>().localScale = new Vector3(7.500f, 10.250f, 1f);
        DOTweenAnimation _anim = iconn.gameObject.GetComponent<DOTweenAnimation>();

        // Kills the old tween without completing it, then rebuilds and plays it when the animation
        // is valid.
        _anim.tween.Kill(false);
        if (_anim.isValid)
        {
            _anim.CreateTween();
            _anim.tween.Play();
        }


        // parentAnim restarts the parent's tween with id a, 0.75 seconds after this one starts.
        Invoke("parentAnim", 0.75f);


    }

    void parentAnim()
    {

        DOTweenAnimation _anim = iconn.transform.parent.gameObject.GetComponent<DOTweenAnimation>();

        _anim.DORestartById("a");

    }

    public void ShareSS()
    {

        // The HighScore value reads 0 if it was never set.
        new NativeShare()
          .AddFile(filePath)
          .SetText("I reached \t" + gc.dc.a + "\tin Kite Flight the most challenging game of 2019" + "\nMy best score\t " + PlayerPrefs.GetInt("HighScore") + "\n can you beat me ?" + "\nhttps://play.google.com/store/apps/details?id=com.example.kite.flight")
          .Share();
    }

    public void ShareSS2()
    {

        new NativeShare()
            .SetTitle("Challenge")
            .SetText("I reached \t" + PlayerPrefs.GetInt("HighScore") + "\tin Kite Flight, can you beat me? \n Exciting adventure of the rising up in the sky with unlimited fun of challenging levels." + "https://play.google.com/store/apps/details?id=com.example.kite.flight")
            .Share();
    }

    /// <summary>
    /// Builds a path to SavedScreen.png in the parent of the app's files directory through Android
    /// Java calls, so it works only on an Android player.
    /// </summary>
    public string GetAndroidFriendlyFilesPath()
    {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");

        AndroidJavaObject filesDir = context.Call<AndroidJavaObject>("getFilesDir");
        return filesDir.Call<string>("getCanonicalPath") + "/" + "../SavedScreen.png";
    }

    /// <summary>
    /// Returns the canonical path of the app's cache directory, also through Android Java calls.
    /// </summary>
    public string GetAndroidFriendlyCachePath()
    {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");

        AndroidJavaObject cacheDir = context.Call<AndroidJavaObject>("getCacheDir");
        return cacheDir.Call<string>("getCanonicalPath");
    }
}
