// Stand-in for the engine (UnityEngine): the application's folders and levels, the search of all
// objects, and asset bundles.
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// The host points this at a folder.
        /// </summary>
        public static string streamingAssetsPath = "StreamingAssets";
        public static string loadedLevelName = "";

        /// <summary>
        /// Clears the scene and keeps the level's name; the host builds what the level holds.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Scene.Clear();
            loadedLevelName = name;
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Every live object of the type, inactive ones too.
        /// </summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Scene.Objects.SelectMany(o => o.components).OfType<T>().ToArray();
        }
    }

    /// <summary>
    /// A bundle file is plain text: one AnimationClip name a line.
    /// </summary>
    public class AssetBundle : Object
    {
        private Object[] assets;

        public static AssetBundle LoadFromFile(string path)
        {
            return new AssetBundle { name = Path.GetFileName(path), assets = File.ReadAllLines(path).Where(l => l.Trim() != "").Select(l => new AnimationClip { name = l.Trim() }).ToArray() };
        }

        public T[] LoadAllAssets<T>() where T : Object
        {
            return assets.OfType<T>().ToArray();
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            assets = new Object[0];
        }
    }
}
