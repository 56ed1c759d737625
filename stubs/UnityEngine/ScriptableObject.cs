// Stand-in for UnityEngine.ScriptableObject (Unity engine): a data asset.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var asset = (ScriptableObject)Activator.CreateInstance(type, true);
            Serialization.FillDefaults(asset);
            Messages.SendToAsset(asset, "Awake");
            Messages.SendToAsset(asset, "OnEnable");
            return asset;
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }
    }
}
