// Stand-in for the posing tool (kgpmcmds): the cutscene that runs the commands (PoseModCommands)
// and the tool's own state (kg_PoseMod2). It keeps what it is asked, where it can be read.
using System.Collections.Generic;
using UnityEngine;

namespace kgpmcmds
{
    public class PoseModCommands
    {
        /// <summary>
        /// The crash that a scene hook asked for, if any.
        /// </summary>
        public static int? CrashRequest;

        public GameObject _NewAsset;
        public Texture2D _Tex;
        public Texture2D _Tex2;
        public AssetBundle _Bundle;
        public GameObject EditObject;

        public static void forcecrash(int code)
        {
            CrashRequest = code;
        }

        public void seteditobject(GameObject obj)
        {
            EditObject = obj;
        }

        /// <summary>
        /// Puts _Tex on the material of that index of the object's renderer.
        /// </summary>
        public void texture(int material, GameObject obj)
        {
            obj.GetComponentInChildren<Renderer>().materials[material].mainTexture = _Tex;
        }

        public void assetbundle__createfromfile(string filename)
        {
            _Bundle = AssetBundle.LoadFromFile(kgcorlib.Generic.GetFile(filename));
        }

        public void assetbundle__unload()
        {
            _Bundle.Unload(false);
            _Bundle = null;
        }
    }

    public static class kg_PoseMod2
    {
        public static readonly List<string> StartedCutscenes = new List<string>();
        public static GameObject EditCharacter;
        public static GameObject PosedObject;
        public static string LoadedPose;
        public static bool MenuOpen = true;

        /// <summary>
        /// The tool's folder in StreamingAssets, ending in a slash.
        /// </summary>
        public static string Dir_PoseMod
        {
            get { return Application.streamingAssetsPath + "/PoseMod/"; }
        }

        public static void CloseMenu()
        {
            MenuOpen = false;
        }

        public static void LoadPose(string pose, GameObject obj)
        {
            LoadedPose = pose;
            PosedObject = obj;
        }

        public static void StartCutscene(string cutscene, bool fromMenu)
        {
            StartedCutscenes.Add(cutscene);
        }

        /// <summary>
        /// Merges through the game's own texture manager.
        /// </summary>
        public static Texture2D MergeTextures(Texture2D background, Texture2D top)
        {
            return Object.FindObjectOfType<TextureManagerScript>().MergeTextures(background, top);
        }
    }
}
