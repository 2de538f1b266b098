/*
 * Every 10.5 s after enabling, gives a colour tween a random end colour from clr and replays it,
 * for as long as the object stays active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ColourSwitcher : MonoBehaviour {
    public DOTweenAnimation dtm;
    public Color[] clr;

    private void OnEnable()
    {
        StartCoroutine("colourChange");
    }

    IEnumerator colourChange()
    {
        while (true)
        {
            yield return new WaitForSeconds(10.5f);
            // The int Range excludes clr.Length, so the index is always inside the array.
            int colourIndex = Random.Range(0, clr.Length);
            dtm.endValueColor = clr[colourIndex];
            // Killing and rebuilding the tween makes it use the new end colour.
            dtm.tween.Kill();
            if (dtm.isValid)
            {
                dtm.CreateTween();
                dtm.tween.Play();
            }

        }
    }

}
