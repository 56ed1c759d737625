// Stand-in for UnityEngine.Material (Unity engine): nothing is drawn; the colors set are kept.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        private Material() { }

        public Material(Material source)
        {
            name = source.name;
            foreach (var pair in source.colors) colors[pair.Key] = pair.Value;
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

        public Color GetColor(string propertyName)
        {
            Color value;
            // A color never set reads as white in this stub, whatever default the shader gives.
            return colors.TryGetValue(propertyName, out value) ? value : Color.white;
        }
    }
}
