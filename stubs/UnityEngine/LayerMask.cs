// Stand-in for UnityEngine.LayerMask (Unity engine): a bit per layer.
namespace UnityEngine
{
    [System.Serializable]
    public struct LayerMask
    {
        [SerializeField] private int m_Mask;

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
    }
}
