// Stand-in for DG.Tweening.DOTween (DOTween): creates tweens and plays them each frame from a
// hidden runner object, made on demand and kept across scene loads.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static DOTweenRunner runner;

        /// <summary>
        /// Every argument is ignored in this stub, which only makes sure the runner object exists;
        /// DOTween's Init applies recycling, safe mode and log settings from them.
        /// </summary>
        public static void Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.ErrorsOnly)
        {
            EnsureRunner();
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new ValueTweener<float>(getter, setter, endValue, duration, Mathf.LerpUnclamped, (a, b) => a + b));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Add(new ValueTweener<int>(getter, setter, endValue, duration,
                (a, b, t) => (int)System.Math.Round(a + (b - a) * t), (a, b) => a + b));
        }

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
        {
            return Add(new ValueTweener<Vector3>(getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b));
        }

        internal static Tweener To(DOGetter<Quaternion> getter, DOSetter<Quaternion> setter, Quaternion endValue, float duration)
        {
            return Add(new ValueTweener<Quaternion>(getter, setter, endValue, duration, Quaternion.SlerpUnclamped, null));
        }

        public static Sequence Sequence()
        {
            var sequence = new Sequence();
            sequence.ease = Ease.Linear;
            return Add(sequence);
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            EnsureRunner();
            tweens.Add(tween);
            return tween;
        }

        private static void EnsureRunner()
        {
            if (runner != null && runner.gameObject != null) return;
            tweens.Clear();
            var go = new GameObject("[DOTween]");
            runner = go.AddComponent<DOTweenRunner>();
            Object.DontDestroyOnLoad(go);
        }

        internal static void UpdateAll()
        {
            foreach (var tween in tweens.ToArray())
            {
                if (tween.isSequenced && !tween.killed) continue;
                if (!tween.Update(tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime)) tweens.Remove(tween);
            }
        }
    }

    internal class DOTweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.UpdateAll();
        }
    }
}
