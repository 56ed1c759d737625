// Stand-in for UnityEngine.AnimationCurve and Keyframe (Unity engine): a curve of keys with
// tangents, evaluated with Hermite interpolation and held at its first and last values outside them.
using System;

namespace UnityEngine
{
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private Keyframe[] m_Curve;

        public AnimationCurve(params Keyframe[] keys) { m_Curve = keys ?? new Keyframe[0]; }

        public AnimationCurve() : this(new Keyframe[0]) { }

        /// <summary>
        /// Unlike Unity, keys have no tangent weights, and an infinite tangent goes into the
        /// Hermite sum, where Unity treats it as a step that holds the left key's value.
        /// </summary>
        public float Evaluate(float time)
        {
            var k = m_Curve;
            if (k.Length == 0) return 0f;
            if (time <= k[0].time) return k[0].value;
            if (time >= k[k.Length - 1].time) return k[k.Length - 1].value;
            int i = 1;
            while (k[i].time < time) i++;
            var a = k[i - 1];
            var b = k[i];
            float dt = b.time - a.time;
            if (dt <= 0f) return b.value;
            float s = (time - a.time) / dt;
            float s2 = s * s, s3 = s2 * s;
            return (2f * s3 - 3f * s2 + 1f) * a.value + (s3 - 2f * s2 + s) * dt * a.outTangent
                   + (-2f * s3 + 3f * s2) * b.value + (s3 - s2) * dt * b.inTangent;
        }
    }

    [Serializable]
    public struct Keyframe
    {
        [SerializeField] private float m_Time;
        [SerializeField] private float m_Value;
        [SerializeField] private float m_InSlope;
        [SerializeField] private float m_OutSlope;

        public float time { get { return m_Time; } set { m_Time = value; } }
        public float value { get { return m_Value; } set { m_Value = value; } }
        public float inTangent { get { return m_InSlope; } set { m_InSlope = value; } }
        public float outTangent { get { return m_OutSlope; } set { m_OutSlope = value; } }
    }
}
