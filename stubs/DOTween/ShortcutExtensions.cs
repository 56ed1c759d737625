// Stand-in for DOTween's shortcut and settings extension methods (DG.Tweening): the Transform
// tweens and the chained settings (SetLoops, SetRelative, SetUpdate, OnUpdate, OnComplete...).
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// snapping is ignored here and in DOMoveX and DOMoveY, whereas in DOTween true rounds the
        /// tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.position, x => target.position = x, endValue, duration), target);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.position.x, x => target.position = new Vector3(x, target.position.y, target.position.z), endValue, duration), target);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return Target(DOTween.To(() => target.position.y, y => target.position = new Vector3(target.position.x, y, target.position.z), endValue, duration), target);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Target(DOTween.To(() => target.rotation, x => target.rotation = x, Quaternion.Euler(endValue), duration), target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return Target(DOTween.To(() => target.localScale, x => target.localScale = x, new Vector3(endValue, endValue, endValue), duration), target);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return Target(DOTween.To(() => target.localScale.y, y => target.localScale = new Vector3(target.localScale.x, y, target.localScale.z), endValue, duration), target);
        }

        /// <summary>
        /// vibrato and randomness are ignored in this stub, which jumps to a new random x and y
        /// offset each frame; DOTween uses them to set the shake count and direction spread.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            return DOTween.Add(new ShakeTweener(target, duration, strength, snapping, fadeOut));
        }

        private static Tweener Target(Tweener tween, Object target)
        {
            tween.target = target;
            return tween;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            t.isRelative = isRelative;
            return t;
        }

        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}
