// Stand-in for Unity's UnityEngine.Resources and TextAsset: loads from the Resources folder
// (Engine.ResourcesPath). Text files (.xml, .txt, .bytes) load as TextAssets; anything else
// (prefabs, textures, sounds: no art is in the tree) loads as a blank placeholder, unless the
// host's Engine.PrefabProvider supplies the object.
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly string[] s_textExtensions = { ".xml", ".txt", ".bytes" };

        /// <summary>
        /// The same object for the same path until Engine.Reset. Missing assets: "sound/..." an
        /// empty AudioClip; "prefabs/..." or ".../model" an empty prefab (a GameObject template
        /// named after the last path segment); a missing "DBConfig/..." table null; anything else
        /// an empty Texture.
        /// </summary>
        public static Object Load(string path)
        {
            Object asset;
            if (Engine.s_resources.TryGetValue(path, out asset) && asset != null)
            {
                return asset;
            }
            if (Engine.PrefabProvider != null)
            {
                asset = Engine.PrefabProvider(path);
            }
            if (asset == null)
            {
                asset = LoadText(path);
            }
            if (asset == null)
            {
                asset = Placeholder(path);
            }
            if (asset != null)
            {
                Engine.s_resources[path] = asset;
            }
            return asset;
        }

        /// <summary>Nothing is held beyond the loaded assets, so this completes at once.</summary>
        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.m_bDone = true;
            return op;
        }

        static string LastSegment(string path)
        {
            int i = path.LastIndexOf('/');
            return i < 0 ? path : path.Substring(i + 1);
        }

        static TextAsset LoadText(string path)
        {
            string sBase = Path.Combine(Engine.ResourcesPath, path.Replace('/', Path.DirectorySeparatorChar));
            foreach (string sExt in s_textExtensions)
            {
                if (File.Exists(sBase + sExt))
                {
                    TextAsset text = new TextAsset(File.ReadAllText(sBase + sExt));
                    text.m_sName = LastSegment(path);
                    return text;
                }
            }
            return null;
        }

        static Object Placeholder(string path)
        {
            string sName = LastSegment(path);
            if (path.StartsWith("DBConfig/"))
            {
                return null;
            }
            if (path.StartsWith("sound/"))
            {
                AudioClip clip = new AudioClip();
                clip.m_sName = sName;
                return clip;
            }
            if (path.StartsWith("prefabs/") || sName == "model")
            {
                return Engine.CreatePrefab(sName);
            }
            Texture tex = new Texture();
            tex.m_sName = sName;
            return tex;
        }
    }

    public class TextAsset : Object
    {
        readonly string m_sText;

        internal TextAsset(string text)
        {
            m_sText = text;
        }

        public string text
        {
            get { return m_sText; }
        }
    }
}
