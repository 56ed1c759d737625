// Stand-in for UnityEngine.LayerMask (Unity engine): a bit per layer, with Unity's built-in layer names.
namespace UnityEngine
{
    [System.Serializable]
    public struct LayerMask
    {
        private static readonly string[] layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        [SerializeField] private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        public static int NameToLayer(string layerName)
        {
            int index = System.Array.IndexOf(layerNames, layerName);
            return string.IsNullOrEmpty(layerName) ? -1 : index;
        }

        public static string LayerToName(int layer) { return layer >= 0 && layer < layerNames.Length ? layerNames[layer] : ""; }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (var n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
