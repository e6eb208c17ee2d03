/*
 * Checks the tool's static hooks and the command object's basic bindings, each test on the fresh
 * school scene that Cutscene.Start builds. One test reads the game name, crash request, animation
 * lookups, atmosphere and active students through PoseModChan. Two tests check what OnRun binds
 * and how the atmosphere and sanity commands add up. The portrait tests drive ObjPortrait: with a
 * backdrop PNG in the Portraits folder it poses the student, frames are stepped, and a PNG named
 * after the student is left behind; without the backdrop it throws and no Portraits folder is
 * made.
 */
using System.IO;
using System.Linq;
using kgpmcmds;
using posemod_yanscmds;
using UnityEngine;
using Xunit;

namespace tests
{
    public class HookTests
    {
        [Fact]
        public void J1_HooksAnswerTheTool()
        {
            Cutscene.Start();
            StudentScript student = Cutscene.Student(1);
            // Cleared first, so the 0 asserted below can only come from the hook calls in between.
            PoseModCommands.CrashRequest = null;

            PoseModChan.OnSceneOpen_DiscordScene();
            PoseModChan.YanSim_SetAtmosphere(55f);

            Assert.Equal("YandereSimulator", PoseModChan.ThisGameName());
            Assert.Equal(0, PoseModCommands.CrashRequest);
            Assert.Same(student.CharacterAnimation, PoseModChan.CharacterAnim(student.gameObject));
            // The clip names are compared in order, so reordering the scene's clips fails this
            // line.
            Assert.Equal(new[] { "f02_idle_00", "f02_walk_00", "f02_run_00", "f02_sit_00", "f02_wave_00" }, PoseModChan.CharacterAnims(student.gameObject).Select(c => c.name));
            // One YanSim_SetAtmosphere call reaches both the global and the student manager's
            // copy, and the getter reads the value back.
            Assert.Equal(55f, SchoolGlobals.SchoolAtmosphere);
            Assert.Equal(55f, Object.FindObjectOfType<StudentManagerScript>().Atmosphere);
            Assert.Equal(55f, PoseModChan.YanSim_GetAtmosphere());
            // Deactivating Student_2 drops it from the list that YanSim_GetStudents returns.
            Cutscene.Student(2).gameObject.SetActive(false);
            Assert.Equal(new[] { "Student_1", "Student_3" }, PoseModChan.YanSim_GetStudents().Select(s => s.name));
        }

        [Fact]
        public void J3_OnRunBindsYanAndBothSubtitles()
        {
            posemod_commands_yan commands = Cutscene.Start();

            Assert.Same(Object.FindObjectOfType<YandereScript>(), commands.Yan);
            Assert.Same(GameObject.Find("EventSubtitle").GetComponent<UILabel>(), commands.Subtitle);
            Assert.Same(Object.FindObjectOfType<ArmDetectorScript>().DemonSubtitle, commands.Subtitle2);
        }

        [Fact]
        public void J4_AtmosphereAndSanity()
        {
            posemod_commands_yan commands = Cutscene.Start();

            commands.atmosphere(100f);
            commands.decatmosphere(20f);
            commands.sanity(80f);
            commands.decsanity(30f);
            commands.sanitybasedkills(true);

            // The atmosphere is 100 minus 20, giving 80 in both the global and the manager. The
            // sanity is 80 minus 30, giving 50.
            Assert.Equal(80f, SchoolGlobals.SchoolAtmosphere);
            Assert.Equal(80f, commands.Yan.StudentManager.Atmosphere);
            Assert.Equal(50f, commands.Yan.Sanity);
            Assert.True(commands.Yan.SanityBased);
        }

        [Fact]
        public void J2_PortraitIsWrittenUnderTheStudentsName()
        {
            Cutscene.Start();
            StudentScript student = Cutscene.Student(2);
            string portraits = Application.streamingAssetsPath + "/Portraits/";
            Directory.CreateDirectory(portraits);
            // Student_0.png is the backdrop the portrait needs, while the result is written as
            // Student_2.png.
            Cutscene.Png(portraits + "Student_0.png", 512, 512);

            new GameObject("Portrait").AddComponent<PoseModChan.ObjPortrait>().CreatePortrait(student, "Wave");
            Assert.False(Object.FindObjectOfType<YandereScript>().RPGCamera.enabled || kg_PoseMod2.MenuOpen);
            Assert.Equal(new Vector3(0f, 99.99f, 0f), student.transform.position);
            Assert.Same(student.gameObject, kg_PoseMod2.PosedObject);
            // Seven frames of 0.25 s, 1.75 s in all, let the portrait run to its end.
            Cutscene.Frames(7, 0.25f);

            byte[] png = File.ReadAllBytes(portraits + "Student_2.png");
            // Bytes 16 to 23 are the IHDR width and height, big-endian, and 0x200 is 512 for each.
            // The shot was therefore taken on a 512 by 512 screen; the next asserts show the
            // loading scene opened and the width set back to 1920.
            Assert.Equal(new byte[] { 0, 0, 2, 0, 0, 0, 2, 0 }, png.Skip(16).Take(8));
            Assert.Equal("LoadingScene", Application.loadedLevelName);
            Assert.Equal(1920, Screen.width);
        }

        [Fact]
        public void J2_MissingBackdropThrowsAndWritesNothing()
        {
            Cutscene.Start();
            // CreateDefaultPortrait takes no student argument, so the edited character is set for
            // it here.
            kg_PoseMod2.EditCharacter = Cutscene.Student(1).gameObject;

            // This test's folder has no Student_0.png backdrop, so the call throws an IOException.
            Assert.ThrowsAny<IOException>(() => new GameObject("Portrait").AddComponent<PoseModChan.ObjPortrait>().CreateDefaultPortrait());

            Assert.False(Directory.Exists(Application.streamingAssetsPath + "/Portraits"));
        }
    }
}
