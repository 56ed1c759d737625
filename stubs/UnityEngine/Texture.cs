// Stand-in for UnityEngine.Texture, Texture2D, TextureFormat and Sprite (Unity engine): nothing is
// drawn; a texture keeps its size, and image data loaded into it sets the size a PNG file names.
namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private Texture2D() : this(8, 8) { }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height) { }

        // Reads the size from a PNG header; other data gives Unity's 8x8 "no image" texture.
        internal bool LoadImage(byte[] data)
        {
            bool png = data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
            width = png ? ReadInt(data, 16) : 8;
            height = png ? ReadInt(data, 20) : 8;
            return png;
        }

        private static int ReadInt(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }
    }

    public enum TextureFormat
    {
        ARGB32 = 5
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture != null ? texture.name : "" };
        }
    }
}
