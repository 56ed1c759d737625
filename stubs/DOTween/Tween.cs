// Stand-in for DG.Tweening.Tween, Tweener and Sequence (DOTween): a tween sets its target from its
// start to its end value over the frames of its duration, with loops and callbacks.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T value);

    public enum LoopType
    {
        Restart,
        Yoyo
    }

    public enum Ease
    {
        Linear,
        InQuad,
        OutQuad,
        InOutQuad
    }

    public enum RotateMode
    {
        Fast
    }

    public enum LogBehaviour
    {
        ErrorsOnly
    }

    public abstract class Tween
    {
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool isRelative;
        internal bool isIndependentUpdate;
        internal bool isSequenced;
        internal bool killed;
        internal object target;
        internal TweenCallback onUpdate;
        internal TweenCallback onComplete;
        internal bool started;
        private float elapsed;

        public float Duration(bool includeLoops = true)
        {
            if (!includeLoops || loops == 1) return duration;
            return loops < 0 ? float.PositiveInfinity : duration * loops;
        }

        // Advances the tween by one frame's time; returns false once it has ended.
        internal bool Update(float deltaTime)
        {
            if (killed) return false;
            if (target is UnityEngine.Object o && o == null)
            {
                killed = true;
                return false;
            }
            elapsed += deltaTime;
            Goto(elapsed);
            onUpdate?.Invoke();
            if (loops >= 0 && elapsed >= Duration())
            {
                killed = true;
                onComplete?.Invoke();
                return false;
            }
            return true;
        }

        // Sets the target to the given point of the tween's whole time (all loops).
        internal void Goto(float time)
        {
            if (!started)
            {
                started = true;
                Startup();
            }
            int loop = 0;
            float position = 1f;
            if (duration > 0f)
            {
                if (loops >= 0) time = Math.Min(time, duration * loops);
                loop = (int)(time / duration);
                position = (time - loop * duration) / duration;
                if (loops >= 0 && loop >= loops)
                {
                    loop = loops - 1;
                    position = 1f;
                }
            }
            else if (loops > 0)
            {
                loop = loops - 1;
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1) position = 1f - position;
            Apply(position);
        }

        internal float Eased(float p)
        {
            switch (ease)
            {
                case Ease.Linear: return p;
                case Ease.InQuad: return p * p;
                case Ease.InOutQuad: return p < 0.5f ? 2f * p * p : 1f - 2f * (1f - p) * (1f - p);
                default: return p * (2f - p);
            }
        }

        internal abstract void Startup();

        internal abstract void Apply(float position);
    }

    public class Tweener : Tween
    {
        internal Tweener() { }

        internal override void Startup() { }

        internal override void Apply(float position) { }
    }

    // A tween of one value read and written through a getter and a setter.
    internal class ValueTweener<T> : Tweener
    {
        private readonly DOGetter<T> getter;
        private readonly DOSetter<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<T, T, T> add;
        private T startValue;
        private T endValue;

        internal ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
        }

        internal override void Startup()
        {
            startValue = getter();
            // For rotations add is null, so SetRelative has no effect in this stub; DOTween's
            // DORotate with SetRelative turns by endValue from the current rotation.
            if (isRelative && add != null) endValue = add(startValue, endValue);
        }

        internal override void Apply(float position)
        {
            setter(lerp(startValue, endValue, Eased(position)));
        }
    }

    // Shakes a transform's local position around where it was, and puts it back at the end.
    internal class ShakeTweener : Tweener
    {
        private static readonly Random random = new Random();
        private readonly UnityEngine.Transform transform;
        private readonly float strength;
        private readonly bool snapping;
        private readonly bool fadeOut;
        private UnityEngine.Vector3 startPosition;

        internal ShakeTweener(UnityEngine.Transform transform, float duration, float strength, bool snapping, bool fadeOut)
        {
            this.transform = transform;
            target = transform;
            this.duration = duration;
            this.strength = strength;
            this.snapping = snapping;
            this.fadeOut = fadeOut;
            ease = Ease.Linear;
        }

        internal override void Startup() { startPosition = transform.localPosition; }

        internal override void Apply(float position)
        {
            if (position >= 1f)
            {
                transform.localPosition = startPosition;
                return;
            }
            float power = strength * (fadeOut ? 1f - position : 1f);
            var offset = new UnityEngine.Vector3(Next(), Next(), 0f) * power;
            if (snapping) offset = new UnityEngine.Vector3((float)Math.Round(offset.x), (float)Math.Round(offset.y), 0f);
            transform.localPosition = startPosition + offset;
        }

        private static float Next() { return (float)(random.NextDouble() * 2.0 - 1.0); }
    }

    public sealed class Sequence : Tween
    {
        private readonly List<(Tween tween, float start)> children = new List<(Tween, float)>();
        private float lastStart;

        internal Sequence() { }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        public Sequence Join(Tween t)
        {
            float start = lastStart;
            Insert(start, t);
            return this;
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            t.isSequenced = true;
            lastStart = atPosition;
            children.Add((t, atPosition));
            duration = Math.Max(duration, atPosition + t.Duration());
            return this;
        }

        internal override void Startup() { }

        internal override void Apply(float position)
        {
            float time = position * duration;
            foreach (var (tween, start) in children)
            {
                if (time < start && !tween.started) continue;
                // Children are moved only through Goto, so their OnUpdate and OnComplete callbacks
                // never run in this stub, while DOTween calls the callbacks of nested tweens.
                tween.Goto(Math.Max(0f, Math.Min(time - start, tween.Duration())));
            }
        }
    }
}
