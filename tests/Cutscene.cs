using System;
using System.IO;
using kgpmcmds;
using posemod_yanscmds;
using UnityEngine;
using Xunit;

// The stand-in scene is one static scene: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    /// <summary>
    /// Joins the command set as the posing tool does, on a fresh school scene and its own
    /// StreamingAssets folder.
    /// </summary>
    public static class Cutscene
    {
        public static posemod_commands_yan Start()
        {
            SchoolScene.Load();
            Application.streamingAssetsPath = Path.Combine(Path.GetTempPath(), "posemod_tests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Application.streamingAssetsPath + "/PoseMod/Sounds");
            posemod_commands_yan commands = new GameObject("PoseModCommands").AddComponent<posemod_commands_yan>();
            commands.ThisCutscene = new PoseModCommands { _Tex = new Texture2D(64, 64) { name = "Tex" }, _Tex2 = new Texture2D(128, 32) { name = "Tex2" } };
            commands.OnRun();
            return commands;
        }

        public static StudentScript Student(int index)
        {
            return UnityEngine.Object.FindObjectOfType<StudentManagerScript>().Students[index];
        }

        /// <summary>
        /// A PNG's signature and header, all that the texture stand-in reads.
        /// </summary>
        public static void Png(string path, int width, int height)
        {
            byte[] png = { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, (byte)(width >> 8), (byte)width, 0, 0, (byte)(height >> 8), (byte)height, 8, 2, 0, 0, 0 };
            File.WriteAllBytes(path, png);
        }

        /// <summary>
        /// A silent 8 kHz, mono, 16-bit WAV file of that many seconds, in the tool's Sounds folder.
        /// </summary>
        public static void Wav(string name, float seconds)
        {
            int size = (int)(8000 * 2 * seconds);
            MemoryStream wav = new MemoryStream();
            BinaryWriter w = new BinaryWriter(wav);
            w.Write("RIFF".ToCharArray());
            w.Write(36 + size);
            w.Write("WAVEfmt ".ToCharArray());
            w.Write(16);
            w.Write((short)1);
            w.Write((short)1);
            w.Write(8000);
            w.Write(16000);
            w.Write((short)2);
            w.Write((short)16);
            w.Write("data".ToCharArray());
            w.Write(size);
            w.Write(new byte[size]);
            File.WriteAllBytes(Application.streamingAssetsPath + "/PoseMod/Sounds/" + name, wav.ToArray());
        }

        public static void Frames(int count, float deltaTime)
        {
            for (int i = 0; i < count; i++)
                Scene.Step(deltaTime);
        }
    }
}
