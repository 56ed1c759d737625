// Stand-in for UnityEngine.WWW (Unity engine): a real transfer, read from disk for a file:// URL
// and with HttpClient otherwise; a coroutine that yields it waits until it is done.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient client = new HttpClient();
        private volatile bool done;

        public WWW(string url)
        {
            Task.Run(() => Fetch(url));
        }

        public byte[] bytes { get; private set; }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }

        public override bool keepWaiting { get { return !done; } }

        private async Task Fetch(string address)
        {
            try
            {
                if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                    bytes = File.ReadAllBytes(new Uri(address).LocalPath);
                else
                    bytes = await client.GetByteArrayAsync(address);
            }
            catch (Exception)
            {
                // A failed transfer leaves bytes null.
            }
            done = true;
        }

        public void Dispose() { bytes = null; }

        public void LoadImageIntoTexture(Texture2D texture) { texture.LoadImage(bytes); }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
    }
}
