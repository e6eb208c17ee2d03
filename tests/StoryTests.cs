/*
 * Checks that the student-state, story and record commands write straight into StudentScript
 * fields, StudentGlobals, the StudentJson records and ClassGlobals. Each assertion names the exact
 * field or global a command is expected to change, so a command that acts on a different object
 * fails here.
 */
using posemod_yanscmds;
using UnityEngine;
using Xunit;
using C = posemod_yanscmds.posemod_commands_yan;

namespace tests
{
    public class StoryTests
    {
        [Fact]
        public void J19_StudentStateAndStory()
        {
            posemod_commands_yan commands = Cutscene.Start();
            StudentScript s = Cutscene.Student(2);
            SpyScript spy = s.gameObject.AddComponent<SpyScript>();

            // Calling it twice counts two murders; the second call also passes true. The final
            // state is alarmed, off routine, showing the witness camera and with the prompt
            // hidden.
            C.witnessmurder(s);
            C.witnessmurder(s, true);
            Assert.True(s.WitnessedMurder && s.Alarmed && !s.Routine && s.WitnessCamera.Show && s.WitnessCamera.MyCamera.enabled);
            Assert.Equal(StudentWitnessType.Murder, s.Witnessed);
            Assert.Equal(SubtitleType.FemaleMurderReport, s.Subtitle.CurrentType);
            Assert.InRange(s.MurderReaction, 1, 5);
            Assert.Equal(2, s.MurdersWitnessed);
            Assert.True(s.Prompt.Hidden && !s.Prompt.enabled);

            // Killing student 2 sets both the dying and dead globals for ID 2, and the student
            // becomes a ragdoll.
            C.killcharacter(s);
            Assert.True(StudentGlobals.GetStudentDying(2) && StudentGlobals.GetStudentDead(2) && s.Ragdoll);

            C.private2(s, true);
            C.cantalk(s, true);
            C.teacher(s, true);
            C.inevent(s, true);
            C.pushable(s, true);
            C.drownable(s, true);
            C.stopspying(s.gameObject);
            Assert.True(s.Private && s.CanTalk && s.Teacher && s.InEvent && s.Pushable && s.Drownable && !spy.Spying);
            // private2 and @private both drive s.Private; the false here proves the
            // keyword-escaped name clears it.
            C.@private(s, false);
            Assert.False(s.Private);

            // Reputation 10 minus 4 gives 6. reputationpenalty goes to PendingRep as -3 and leaves
            // Reputation alone.
            C.setstudentreputation(s, 10f);
            C.decreputation(s, 4f);
            C.reputationpenalty(s, 3f);
            C.charactersetvisiondistance(s, 5f);
            C.timeforcamerapose(s, 2f);
            Assert.Equal(new[] { 6f, -3f, 5f, 2f }, new[] { s.Reputation.Reputation, s.Reputation.PendingRep, s.VisionDistance, s.PhotoPatience });

            // Ragdoll is cleared first so that the true asserted after the frame can only come
            // from the invoked BecomeRagdoll, which takes effect within one frame.
            s.Ragdoll = false;
            C.invokestudentmethod(s, "Lunch");
            C.invokestudentmethod(s, "BecomeRagdoll");
            Cutscene.Frames(1, 0.1f);
            Assert.True(s.Ragdoll);

            commands.spawnstudent(4, "Kokona");
            Assert.Equal("Kokona", Cutscene.Student(4).Name);
            Assert.True(Cutscene.Student(4).Prompt.enabled);

            // Game over plays Yan's f02_down_22 clip, shows the heartbroken camera and game-over
            // music, disables Yan and its RPG camera, and drops the weapon. Student 1 must stop
            // its countdown, chase and flight, and the police are marked exposed.
            commands.setgameover();
            YandereScript yan = commands.Yan;
            Assert.True(yan.Character.GetComponent<Animation>()["f02_down_22"].enabled);
            Assert.True(yan.ShoulderCamera.HeartbrokenCamera.active && yan.Jukebox.GameOverPlaying);
            Assert.False(yan.RPGCamera.enabled || yan.enabled);
            Assert.Null(yan.EquippedWeapon);
            StudentScript first = Cutscene.Student(1);
            Assert.False(first.Countdown.gameObject.active || first.ChaseCamera.active || first.Fleeing);
            Assert.True(first.Police.Heartbroken.Exposed);
        }

        [Fact]
        public void J19_ToggleAllStudents()
        {
            Cutscene.Start();

            // Turning students off leaves no StudentScript findable; turning them back on restores
            // the three that the scene holds.
            C.toggleallstudents(false);
            Assert.Empty(Object.FindObjectsOfType<StudentScript>());
            C.toggleallstudents(true);
            Assert.Equal(3, Object.FindObjectsOfType<StudentScript>().Length);
        }

        [Fact]
        public void J20_StudentRecordsAndGrades()
        {
            Cutscene.Start();
            StudentScript s = Cutscene.Student(1);
            StudentJson json = s.JSON.Students[1];

            // These setters change both the live StudentScript and its JSON entry. The info text
            // is checked only in the JSON, because the student fields compared do not include it.
            C.charactersetname(s, "Osana");
            C.charactersetpersona(s, 2);
            C.charactersetclub(s, (int)ClubType.Drama);
            C.charactersetinfo(s, "Childhood friend");
            C.charactersetcrush(s, 3);
            C.charactersetpesonality(Cutscene.Student(2), 4);
            Assert.Equal(new object[] { "Osana", PersonaType.TeachersPet, ClubType.Drama, 3 }, new object[] { s.Name, s.Persona, s.Club, s.Crush });
            Assert.Equal(new object[] { "Osana", PersonaType.TeachersPet, ClubType.Drama, "Childhood friend", 3 }, new object[] { json.Name, json.Persona, json.club, json.info, json.crush });
            Assert.Equal(PersonaType.Coward, Cutscene.Student(2).Persona);

            // The setstudent* commands take a student ID rather than a StudentScript and write
            // only to the JSON record.
            C.setstudentname(2, "Taro");
            C.setstudentseat(2, 7);
            C.setstudentclass(2, 32);
            C.setstudentstrength(2, 5);
            StudentJson taro = s.JSON.Students[2];
            Assert.Equal(new object[] { "Taro", 7, 32, 5 }, new object[] { taro.Name, taro.Seat, taro.Class, taro.Strength });

            foreach (string subject in new[] { "Biology", "Chemistry", "Language", "Physical", "Psychology" })
                C.modifyskills(subject, 4);
            // The lowercase subject and the unknown "Art" leave all five grades at 4, so only the
            // exact subject names listed above are matched.
            C.modifyskills("biology", 1);
            C.modifyskills("Art", 1);
            Assert.Equal(new[] { 4, 4, 4, 4, 4 }, new[] { ClassGlobals.BiologyGrade, ClassGlobals.ChemistryGrade, ClassGlobals.LanguageGrade, ClassGlobals.PhysicalGrade, ClassGlobals.PsychologyGrade });
        }
    }
}
