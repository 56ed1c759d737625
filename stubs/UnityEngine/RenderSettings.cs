// Stand-in for UnityEngine.RenderSettings and Light (Unity engine): nothing is lit or drawn; the
// scene's settings are kept. A scene has a default skybox material and no sun light.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static float fogEndDistance { get; set; } = 300f;
        public static Color fogColor { get; set; } = Color.gray;
        public static Color ambientSkyColor { get; set; } = new Color(0.212f, 0.227f, 0.259f, 1f);
        public static Material skybox { get; set; } = (Material)Resources.Placeholder(typeof(Material), "Default-Skybox");
        public static Light sun { get; set; }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }
}
