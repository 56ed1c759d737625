// Stand-in for UnityEngine.AssetBundle and AssetBundleCreateRequest (Unity engine): a bundle is a
// file on disk whose lines are the paths of the scenes it holds. Loading reads the file (a
// missing file gives null); Unload does nothing.
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private string[] scenePaths = new string[0];

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            var lines = File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray();
            return new AssetBundle { name = Path.GetFileName(path), scenePaths = lines };
        }

        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            var request = new AssetBundleCreateRequest { assetBundle = LoadFromFile(path) };
            request.Complete();
            return request;
        }

        public string[] GetAllScenePaths() { return (string[])scenePaths.Clone(); }

        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }
}
