/*
 * Tests the commands that drive student animations, pathfinding routes and schedules, and Yan's
 * temporary AI pathing. The tests set up a scene with Cutscene.Start, call the commands through
 * the C alias or the commands instance, and then read back the Animation states, AIPath fields and
 * the student's Destinations array. Commands that load from disk read from
 * streamingAssetsPath/PoseMod, so the test writes its bundle file there and sets
 * ThisCutscene._NewAsset first.
 */
using System.IO;
using Pathfinding;
using posemod_yanscmds;
using UnityEngine;
using Xunit;
using C = posemod_yanscmds.posemod_commands_yan;

namespace tests
{
    public class StudentRouteTests
    {
        [Fact]
        public void J8_StudentAnimations()
        {
            posemod_commands_yan commands = Cutscene.Start();
            StudentScript student = Cutscene.Student(2);
            Animation anim = student.CharacterAnimation;
            GameObject asset = new GameObject("Asset");
            asset.AddComponent<Animation>().AddClip(new AnimationClip { name = "f02_dance_00" }, "f02_dance_00");
            // characteraddanimations reads from _NewAsset, and the clip names it builds come from
            // the bundle file written below. Both must be in place before the call.
            commands.ThisCutscene._NewAsset = asset;
            File.WriteAllLines(Application.streamingAssetsPath + "/PoseMod/moves.bundle", new[] { "f02_bow_00", "f02_clap_00" });

            // Replacing the idle animation points the f02_idle_00 state at the same clip object as
            // f02_wave_00, not at a copy.
            C.characterreplaceanim(student, "f02_idle_00", "f02_wave_00");
            Assert.Same(anim["f02_wave_00"].clip, anim["f02_idle_00"].clip);
            C.characteranimationplay(student, "f02_run_00");
            Assert.True(anim["f02_run_00"].enabled);
            C.characteranimationcrossfade(student, "f02_sit_00");
            Assert.True(anim["f02_sit_00"].enabled);
            C.characteranimationstop(student);
            Assert.False(anim["f02_sit_00"].enabled);
            C.charactersetidleanim(student, "idle");
            C.charactersetwalkanim(student, "walk");
            C.charactersetrunanim(student, "run");
            // The camera-reaction and socialize setters fill every slot of their arrays except
            // index 0, which stays null, as the asserts below show.
            C.charactersetcamerareactionanim(student, "pose");
            C.charactersetsocializeanim(student, "chat");
            C.charactersetstalkanim(student, "peek");
            C.charactersetbulliedwalkanim(student, "sad");
            C.studentanimation__layer(student, "f02_run_00", 3);
            C.studentanimation__weight(student, "f02_run_00", 0);

            Assert.Equal(new[] { "idle", "walk", "run", "peek", "sad" }, new[] { student.IdleAnim, student.WalkAnim, student.RunAnim, student.PeekAnim, student.BulliedWalkAnim });
            Assert.Equal(new[] { null, "pose", "pose", "pose" }, student.CameraAnims);
            Assert.Equal(new[] { null, "chat", "chat", "chat" }, student.SocialAnims);
            Assert.Equal(3, anim["f02_run_00"].layer);
            Assert.Equal(0f, anim["f02_run_00"].weight);

            // characteraddnew gives the student Yan's f02_down_22 clip as the same instance.
            commands.characteraddnew(student);
            // After loading, the asset's f02_dance_00 is present, and each name from the file is a
            // legacy clip set to loop. _Bundle is cleared back to null.
            commands.characteraddanimations("moves.bundle", student);
            Assert.Same(commands.Yan.CharacterAnimation["f02_down_22"].clip, anim["f02_down_22"].clip);
            Assert.NotNull(anim["f02_dance_00"]);
            Assert.True(anim.GetClip("f02_clap_00").legacy);
            Assert.Equal(WrapMode.Loop, anim.GetClip("f02_bow_00").wrapMode);
            Assert.Null(commands.ThisCutscene._Bundle);
        }

        [Theory]
        [InlineData(0, WrapMode.Once)]
        [InlineData(1, WrapMode.Loop)]
        [InlineData(-3, WrapMode.PingPong)]
        public void J8_LoopMapping(int value, WrapMode expected)
        {
            Cutscene.Start();

            C.charactersetanimloop(Cutscene.Student(1), "f02_walk_00", value);

            Assert.Equal(expected, Cutscene.Student(1).CharacterAnimation["f02_walk_00"].wrapMode);
        }

        [Fact]
        public void J18_RoutesAndSchedules()
        {
            posemod_commands_yan commands = Cutscene.Start();
            StudentScript student = Cutscene.Student(1);
            AIPath path = student.Pathfinding;
            GameObject spot = new GameObject("Spot");
            spot.transform.position = new Vector3(4f, 0f, 4f);

            // refpathfinding sets both the AIPath destination and its target to the spot's
            // transform.
            C.refpathfinding(student, spot);
            Assert.Equal(spot.transform.position, path.destination);
            Assert.Same(spot.transform, path.target);
            C.refpathfindingspeed(student, 3f);
            // Disabling pathfinding also takes the student off their routine.
            C.pathfinding__enabled(student, false);
            Assert.Equal(3f, path.speed);
            Assert.False(path.canMove || path.canSearch || student.Routine);

            C.pathfinding__settarget(student, new Vector3(1f, 2f, 3f), new Vector3(0f, 90f, 0f));
            Assert.Equal(new Vector3(1f, 2f, 3f), path.target.position);
            Assert.Equal(new Vector3(0f, 90f, 0f), student.CurrentDestination.eulerAngles);
            // Returning to routine sets Routine again and retargets Destinations[1].
            C.pathfinding__returntoroutine(student);
            Assert.True(student.Routine);
            Assert.Same(student.Destinations[1], path.target);
            // One update is expected to cause exactly one AstarPath scan.
            C.pathfinding__update();
            Assert.Equal(1, Object.FindObjectOfType<AstarPath>().Scans);

            C.changecurrentdestinationlocation(student, 5f, 0f, 5f);
            C.changedestinationrotation(student, 2, new Vector3(0f, 45f, 0f));
            C.changescheduledestinationtarget(student, 3, new Vector3(9f, 0f, 9f), Vector3.zero);
            Assert.Equal(new Vector3(5f, 0f, 5f), student.Destinations[1].position);
            Assert.Equal(new Vector3(0f, 45f, 0f), student.Destinations[2].eulerAngles);
            Assert.Equal(new Vector3(9f, 0f, 9f), student.Destinations[3].position);
            C.changescheduledestinationtargettospot(student, 0, spot);
            Assert.Same(spot.transform, student.Destinations[0]);

            // Renaming destination 0 to "Club" points both Destinations[0] and Destinations[3] at
            // the scene object named Club.
            commands.changedestinationname(student, 0, "Club");
            commands.changeactionname(student, 1, "Read");
            Assert.Equal("Read", student.ScheduleBlocks[1].action);
            Assert.Same(GameObject.Find("Club").transform, student.Destinations[0]);
            Assert.Same(GameObject.Find("Club").transform, student.Destinations[3]);

            commands.characterplace(student, new Vector3(7f, 0f, 1f));
            C.studentsetfollowtarget(student, Cutscene.Student(2));
            Assert.Equal(new Vector3(7f, 0f, 1f), student.transform.position);
            Assert.Same(Cutscene.Student(2), student.FollowTarget);
        }

        [Fact]
        public void J18_ChangeShoesOnlyBeforePhaseTwo()
        {
            Cutscene.Start();
            StudentScript early = Cutscene.Student(1);
            StudentScript late = Cutscene.Student(2);
            // Phase 2 is where changeshoes stops applying. The late student must keep Indoors
            // false, while the early one is moved indoors, advanced to phase 2 and retargeted to
            // Destinations[2].
            late.Phase = 2;

            C.changeshoes(early);
            C.changeshoes(late);

            Assert.True(early.Indoors);
            Assert.Equal(2, early.Phase);
            Assert.Same(early.Destinations[2], early.Pathfinding.target);
            Assert.Same(early.Destinations[2], early.CurrentDestination);
            Assert.False(late.Indoors);

            // changeshoes2 changes shoes even in phase 2.
            C.changeshoes2(late);
            Assert.True(late.Indoors);
        }

        [Fact]
        public void J18_YanpathKeepsOneAIPathUntilYancontwol()
        {
            posemod_commands_yan commands = Cutscene.Start();

            // A second path command reuses the one AIPath rather than adding another; its
            // destination becomes the latest target. Yan and its controller stay disabled while
            // the path is in use.
            commands.yanpath(new Vector3(1f, 0f, 1f));
            commands.yanpathsu(2f, 0f, 3f);

            Assert.Single(commands.Yan.GetComponentsInChildren<AIPath>(true));
            Assert.Equal(new Vector3(2f, 0f, 3f), commands.Yan.GetComponent<AIPath>().destination);
            Assert.False(commands.Yan.enabled || commands.Yan.MyController.enabled);

            // yancontwol removes the AIPath and turns Yan and its controller back on.
            commands.yancontwol();

            Assert.Null(commands.Yan.GetComponent<AIPath>());
            Assert.True(commands.Yan.enabled && commands.Yan.MyController.enabled);
        }
    }
}
