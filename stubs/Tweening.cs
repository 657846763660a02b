// Stand-in for the tween library (DG.Tweening): each tween eases its target's value from where it
// is to the end value over its duration, advanced by the frame loop. Only the calls the game's
// scripts make.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DG.Tweening
{
    public enum Ease { Linear, InOutSine, InOutElastic }

    public enum RotateMode { Fast, WorldAxisAdd }

    public delegate void TweenCallback();

    public class Tweener
    {
        static readonly List<Tweener> running = new();
        readonly Object target;
        readonly float duration;
        readonly Action<float> apply;
        float elapsed;
        Ease ease;
        bool inverted;
        TweenCallback onComplete;

        internal Tweener(Object target, float duration, Action<float> apply)
        {
            this.target = target;
            this.duration = duration;
            this.apply = apply;
            running.Add(this);
        }

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }

        // Plays from the end value back to the start.
        public Tweener SetInverted(bool inverted) { this.inverted = inverted; return this; }

        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

        static float Eval(Ease ease, float t) => ease switch
        {
            Ease.InOutSine => -(MathF.Cos(MathF.PI * t) - 1) / 2,
            Ease.InOutElastic => t <= 0 || t >= 1 ? t : t < 0.5f
                ? -(MathF.Pow(2, 20 * t - 10) * MathF.Sin((20 * t - 11.125f) * 2 * MathF.PI / 4.5f)) / 2
                : MathF.Pow(2, -20 * t + 10) * MathF.Sin((20 * t - 11.125f) * 2 * MathF.PI / 4.5f) / 2 + 1,
            _ => t,
        };

        // Host's part: advances every tween; one whose target is gone is dropped.
        internal static void StepAll(float deltaTime)
        {
            foreach (Tweener tween in running.ToList())
            {
                if (tween.target == null)
                {
                    running.Remove(tween);
                    continue;
                }
                tween.elapsed += deltaTime;
                float done = tween.duration > 0 ? Math.Min(1f, tween.elapsed / tween.duration) : 1f;
                tween.apply(Eval(tween.ease, tween.inverted ? 1 - done : done));
                if (done >= 1f)
                {
                    running.Remove(tween);
                    tween.onComplete?.Invoke();
                }
            }
        }

        internal static void Clear() => running.Clear();
    }

    public static class ShortcutExtensions
    {
        static Vector3 Lerp(Vector3 from, Vector3 to, float t) => from + (to - from) * t;

        public static Tweener DOMove(this Transform transform, Vector3 endValue, float duration)
        {
            Vector3 from = transform.position;
            return new Tweener(transform, duration, t => transform.position = Lerp(from, endValue, t));
        }

        public static Tweener DOScale(this Transform transform, Vector3 endValue, float duration)
        {
            Vector3 from = transform.localScale;
            return new Tweener(transform, duration, t => transform.localScale = Lerp(from, endValue, t));
        }

        public static Tweener DOScale(this Transform transform, float endValue, float duration) =>
            transform.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DORotate(this Transform transform, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 from = transform.eulerAngles;
            Vector3 to = mode == RotateMode.WorldAxisAdd ? from + endValue : endValue;
            return new Tweener(transform, duration, t => transform.eulerAngles = Lerp(from, to, t));
        }

        // Shakes the scale by up to strength, dying down, and ends at the scale it started from.
        public static Tweener DOShakeScale(this Transform transform, float duration, float strength, int vibrato, float randomness, bool fadeOut)
        {
            Vector3 from = transform.localScale;
            // The vibrato, randomness and fadeOut arguments are ignored. Every axis gets the same
            // random offset each frame.
            return new Tweener(transform, duration, t => transform.localScale = t >= 1 ? from : from + Vector3.one * ((UnityEngine.Random.value - 0.5f) * strength * (1 - t)));
        }

        public static Tweener DOBlendableColor(this SpriteRenderer renderer, Color endValue, float duration)
        {
            Color from = renderer.color;
            // The tween writes the whole colour each frame, so two tweens on one renderer
            // overwrite each other rather than blending as DOTween's blendable tweens do.
            return new Tweener(renderer, duration, t => renderer.color = new Color(
                from.r + (endValue.r - from.r) * t, from.g + (endValue.g - from.g) * t, from.b + (endValue.b - from.b) * t, from.a + (endValue.a - from.a) * t));
        }

        public static Tweener DOFade(this SpriteRenderer renderer, float endValue, float duration)
        {
            float from = renderer.color.a;
            return new Tweener(renderer, duration, t => renderer.color = new Color(renderer.color.r, renderer.color.g, renderer.color.b, from + (endValue - from) * t));
        }

        public static Tweener DOValue(this Slider slider, float endValue, float duration)
        {
            float from = slider.value;
            return new Tweener(slider, duration, t => slider.value = from + (endValue - from) * t);
        }
    }
}
