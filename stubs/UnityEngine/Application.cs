// Stand-in for Unity's UnityEngine.Application and AsyncOperation: level changes (no scene files:
// the old scene's objects are destroyed and Engine.LevelLoaded lets the host build the new one),
// Quit, the frame-rate setting and the app's writable folder.
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        static int s_iTargetFrameRate = -1;

        /// <summary>Only recorded; the host paces its own frames.</summary>
        public static int targetFrameRate
        {
            get { return s_iTargetFrameRate; }
            set { s_iTargetFrameRate = value; }
        }

        /// <summary>
        /// The level changes at the start of the next frame: every root object not kept with
        /// DontDestroyOnLoad is destroyed, Engine.LevelLoaded(name) is raised, then the operation
        /// is done.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.s_levelLoads.Add(new Engine.LevelLoad(name, op, Engine.s_iFrameCount));
            return op;
        }

        /// <summary>The app's writable folder: the one PlayerPrefs persist in.</summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Engine.PlayerPrefsPath))).FullName; }
        }

        /// <summary>Asks the host's frame loop to stop.</summary>
        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        internal static void ResetSettings()
        {
            s_iTargetFrameRate = -1;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_bDone;

        public bool isDone
        {
            get { return m_bDone; }
        }

        /// <summary>0 while waiting, 1 once done.</summary>
        public float progress
        {
            get { return m_bDone ? 1f : 0f; }
        }
    }
}
