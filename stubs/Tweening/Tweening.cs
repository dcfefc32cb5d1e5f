// Stand-in for the tweening library used by SettingsMenuController.cs: DOLocalMoveY slides a
// transform's local y over a duration, and a sequence runs its tweens and callbacks one after
// another. Tweens advance with the frame loop (Time.deltaTime) from a hidden runner object.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public abstract class Tween
    {
        /// <summary>Moves the tween on by up to <paramref name="time"/> seconds and takes what it used
        /// from it; true once it is finished.</summary>
        internal abstract bool Advance(ref float time);

        /// <summary>Set when its target was destroyed: it and the sequence holding it stop.</summary>
        internal bool killed;
    }

    public class Sequence : Tween
    {
        private readonly Queue<Tween> parts = new Queue<Tween>();

        public Sequence Append(Tween tween)
        {
            TweenRunner.Release(tween);
            parts.Enqueue(tween);
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            parts.Enqueue(new CallbackTween(callback));
            return this;
        }

        internal override bool Advance(ref float time)
        {
            while (parts.Count > 0)
            {
                Tween part = parts.Peek();
                if (!part.Advance(ref time))
                {
                    return false;
                }
                if (part.killed)
                {
                    parts.Clear();
                    killed = true;
                    return true;
                }
                parts.Dequeue();
            }
            return true;
        }
    }

    internal class CallbackTween : Tween
    {
        private readonly TweenCallback callback;

        internal CallbackTween(TweenCallback callback)
        {
            this.callback = callback;
        }

        internal override bool Advance(ref float time)
        {
            if (callback != null)
            {
                callback();
            }
            return true;
        }
    }

    internal class LocalMoveYTween : Tween
    {
        private readonly Transform target;
        private readonly float endValue;
        private readonly float duration;
        private float startValue;
        private float elapsed = -1f;

        internal LocalMoveYTween(Transform target, float endValue, float duration)
        {
            this.target = target;
            this.endValue = endValue;
            this.duration = duration;
        }

        /// <summary>Starts from wherever the transform is when the tween first runs.</summary>
        internal override bool Advance(ref float time)
        {
            if (target == null)
            {
                killed = true;
                return true;
            }
            if (elapsed < 0f)
            {
                startValue = target.localPosition.y;
                elapsed = 0f;
            }
            float remaining = duration - elapsed;
            bool done = time >= remaining;
            if (done)
            {
                time -= remaining;
                elapsed = duration;
            }
            else
            {
                elapsed += time;
                time = 0f;
            }
            float y = done ? endValue : startValue + (endValue - startValue) * (elapsed / duration);
            Vector3 position = target.localPosition;
            target.localPosition = new Vector3(position.x, y, position.z);
            return done;
        }
    }

    public static class DOTween
    {
        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            TweenRunner.Play(sequence);
            return sequence;
        }
    }

    public static class TransformTweenExtensions
    {
        public static Tween DOLocalMoveY(this Transform target, float endValue, float duration)
        {
            var tween = new LocalMoveYTween(target, endValue, duration);
            TweenRunner.Play(tween);
            return tween;
        }
    }

    /// <summary>Runs the playing tweens each frame; made on first use and again if it was destroyed.</summary>
    internal class TweenRunner : MonoBehaviour
    {
        private static readonly List<Tween> playing = new List<Tween>();
        private static TweenRunner runner;

        internal static void Play(Tween tween)
        {
            playing.Add(tween);
            if (runner == null)
            {
                var holder = new GameObject("TweenRunner");
                DontDestroyOnLoad(holder);
                runner = holder.AddComponent<TweenRunner>();
            }
        }

        /// <summary>A tween put in a sequence is run by the sequence, not on its own.</summary>
        internal static void Release(Tween tween)
        {
            playing.Remove(tween);
        }

        private void Update()
        {
            foreach (Tween tween in playing.ToArray())
            {
                float time = Time.deltaTime;
                if (tween.Advance(ref time))
                {
                    playing.Remove(tween);
                }
            }
        }
    }
}
