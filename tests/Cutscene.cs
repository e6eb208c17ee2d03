using System;
using System.IO;
using System.Linq;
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
            int size = (int)(16000 * seconds);
            // "RIFF", size, "WAVE", "fmt ", 16, PCM and 1 channel, 8000 Hz, 16000 bytes/s,
            // 2-byte frames of 16 bits, "data", size.
            int[] header = { 0x46464952, 36 + size, 0x45564157, 0x20746D66, 16, 0x00010001, 8000, 16000, 0x00100002, 0x61746164, size };
            File.WriteAllBytes(Application.streamingAssetsPath + "/PoseMod/Sounds/" + name, header.SelectMany(BitConverter.GetBytes).Concat(new byte[size]).ToArray());
        }

        public static void Frames(int count, float deltaTime)
        {
            for (int i = 0; i < count; i++)
                Scene.Step(deltaTime);
        }
    }
}
