// A small working replacement for the parts of DOTween (and its DOTweenAnimation and DOTweenPath
// components) that the game uses. Not the real library: a tween moves one value from its start
// to its end over its duration, one step each frame of its component.
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// In the global namespace, as the kite's CollisionChecker calls them without importing DG.Tweening.
public static class TweenExtensions
{
    public static Tween Play(this Tween t)
    {
        if (t != null)
            t.playing = !t.killed;
        return t;
    }

    public static void Kill(this Tween t, bool complete = false)
    {
        if (t == null)
            return;
        if (complete)
            t.apply(1);
        t.playing = false;
        t.killed = true;
    }
}

namespace DG.Tweening
{
    public class Tween
    {
        readonly float duration;
        internal readonly Action<float> apply;
        float elapsed;
        internal bool playing, killed;

        internal Tween(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
        }

        internal void Restart()
        {
            if (killed)
                return;
            elapsed = 0;
            apply(0);
            playing = true;
        }

        internal void Step(float deltaTime)
        {
            if (!playing)
                return;
            elapsed += deltaTime;
            float t = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
            apply(t);
            playing = t < 1;
        }
    }

    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType { Fade, Color }

        public float duration = 1;
        public string id = "";
        public AnimationType animationType;
        public float endValueFloat;
        public Color endValueColor;
        public Tween tween;

        public bool isValid => GetComponent<Image>() != null;

        void Awake()
        {
            if (isValid)
                CreateTween();
        }

        void Update() => tween?.Step(Time.deltaTime);

        // A new tween from the Image's current value to the end value; it waits for Play.
        public void CreateTween()
        {
            Image image = GetComponent<Image>();
            Color from = image.color;
            Color to = animationType == AnimationType.Fade ? new Color(from.r, from.g, from.b, endValueFloat) : endValueColor;
            tween = new Tween(duration, t => image.color = new Color(
                Mathf.Lerp(from.r, to.r, t), Mathf.Lerp(from.g, to.g, t), Mathf.Lerp(from.b, to.b, t), Mathf.Lerp(from.a, to.a, t)));
        }

        public void DORestart() => tween?.Restart();

        public void DORestartById(string id)
        {
            foreach (DOTweenAnimation a in gameObject.comps.OfType<DOTweenAnimation>().Where(a => a.id == id))
                a.DORestart();
        }
    }

    public class DOTweenPath : MonoBehaviour
    {
        public Vector3[] waypoints;
        public float duration = 1;
        Tween tween;

        void Update() => tween?.Step(Time.deltaTime);

        // Puts the object on the first waypoint and moves it along the others at even steps.
        public void DORestart()
        {
            tween = new Tween(duration, t =>
            {
                int n = waypoints.Length - 1;
                float s = t * n;
                int i = Math.Min((int)s, Math.Max(n - 1, 0));
                transform.position = n == 0 ? waypoints[0] : waypoints[i] + (waypoints[i + 1] - waypoints[i]) * (s - i);
            });
            tween.Restart();
        }
    }
}
