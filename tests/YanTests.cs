/*
 * xUnit tests that call the yan cutscene commands and then check the state they leave on Yan, a
 * student, the clock and Yan's animation component. Each test gets a fresh command object from
 * Cutscene.Start and reads the character through commands.Yan. Tests that need outside content
 * first put a GameObject into ThisCutscene._NewAsset, which later commands such as skinmeshchange
 * and yanaddnew take meshes or clips from. Order inside a test matters, because later calls and
 * asserts depend on the state earlier calls left behind.
 */
using System.IO;
using kgpmcmds;
using posemod_yanscmds;
using UnityEngine;
using Xunit;

namespace tests
{
    public class YanTests
    {
        [Fact]
        public void J5_VisibilityHudAndBody()
        {
            // Every test starts from here, so state from a previous test's command object is not
            // reused.
            posemod_commands_yan commands = Cutscene.Start();
            YandereScript yan = commands.Yan;
            StudentScript student = Cutscene.Student(1);
            GameObject asset = new GameObject("Asset");
            // The chained assignment keeps assetMesh as the same Mesh the renderer holds, so the
            // identity check after skinmeshchange can use Assert.Same.
            Mesh assetMesh = asset.AddComponent<SkinnedMeshRenderer>().sharedMesh = new Mesh();
            commands.ThisCutscene._NewAsset = asset;

            // Yan's renderer is first hidden and then shown again by yanvisible2(true), so the
            // later assert expects it enabled.
            commands.yanvisible3(false);
            Assert.False(yan.MyRenderer.enabled);
            commands.yanvisible2(true);
            commands.hud(false);
            commands.hud2(false);
            commands.hud3(false);
            commands.yancanmove(false);
            commands.yanemptyhands();
            commands.yanemptytorso();
            commands.studemptytorso(student);
            commands.destroyyanpantys();

            Assert.True(yan.MyRenderer.enabled);
            Assert.False(yan.HeartCamera.enabled);
            Assert.False(Object.FindObjectOfType<DemonPortalScript>().HUD.active);
            Assert.False(yan.HUD.gameObject.active);
            Assert.Equal(0f, yan.HUD.alpha);
            Assert.False(yan.CanMove);
            Assert.Null(yan.EquippedWeapon);
            Assert.Same(yan.NoTorsoMesh, yan.MyRenderer.sharedMesh);
            Assert.Same(yan.NudePanties, yan.MyRenderer.materials[2].mainTexture);
            // After the batch of calls above, the debug menu's censor counter is expected to be
            // exactly one.
            Assert.Equal(1, yan.TheDebugMenuScript.CensorUpdates);
            Assert.Same(yan.NoTorsoMesh, student.MyRenderer.sharedMesh);
            // The student's first material is expected to carry the face texture from its
            // cosmetic.
            Assert.Same(student.Cosmetic.FaceTexture, student.MyRenderer.materials[0].mainTexture);
            Assert.Null(yan.PantyAttacher.GetComponent<SkinnedMeshRenderer>());

            commands.skinmeshchange();
            Assert.Same(assetMesh, yan.MyRenderer.sharedMesh);
            // Without an argument, yanvisible2 is expected to leave Yan's renderer with no mesh,
            // as the null check below shows.
            commands.yanvisible2();
            posemod_commands_yan.emptystudentmesh(student);
            Assert.Null(yan.MyRenderer.sharedMesh);
            Assert.Null(student.MyRenderer.sharedMesh);
        }

        [Fact]
        public void J5_YanvisibleHidesThenBringsHerBack()
        {
            posemod_commands_yan commands = Cutscene.Start();
            YandereScript yan = commands.Yan;
            // Hairstyle 0 starts active so the test can show that hiding leaves it alone, while
            // showing again swaps it for hairstyle 1.
            yan.Hairstyles[0].SetActive(true);

            commands.yanvisible(false);

            Assert.Null(yan.MyRenderer.sharedMesh);
            Assert.True(yan.Hairstyles[0].active);
            Assert.False(yan.Hairstyles[1].active);
            Assert.Equal(Vector3.zero, yan.LeftEye.localScale);
            Assert.Equal(Vector3.zero, yan.RightEye.localScale);
            Assert.False(yan.Barcode.active);
            Assert.True(yan.Punching);
            Assert.False(yan.PantyAttacher.newRenderer.enabled);

            // Schoolwear picks the uniform mesh that is restored: with 3, Uniforms[3] is expected
            // on the renderer.
            yan.Schoolwear = 3;
            commands.yanvisible(true);

            Assert.Same(yan.Uniforms[3], yan.MyRenderer.sharedMesh);
            Assert.True(yan.Hairstyles[1].active);
            Assert.False(yan.Hairstyles[0].active);
            Assert.Equal(Vector3.one, yan.LeftEye.localScale);
            Assert.True(yan.Barcode.active);
            Assert.False(yan.Punching);
            Assert.True(yan.PantyAttacher.newRenderer.enabled);
        }

        [Fact]
        public void J6_ClockAndTimedCutscene()
        {
            posemod_commands_yan commands = Cutscene.Start();
            ClockScript clock = commands.Yan.Police.Clock;
            // The started-cutscene list is static, so it is cleared to keep entries from earlier
            // tests out of the checks.
            kg_PoseMod2.StartedCutscenes.Clear();

            commands.timepaused(true);
            commands.timetext("Lunchtime");
            // The value is in minutes: 480 reads back as HourTime 8, since 480 / 60 = 8.
            commands.settime(480f);
            posemod_commands_yan.worldlight__brightness(0.25f);
            // The event is set for hour 9, so at hour 8 nothing may start yet.
            posemod_commands_yan.attimestartevent(9f, "ninth.cutscene");
            Cutscene.Frames(3, 0.1f);

            Assert.Equal("Lunchtime", clock.TimeText);
            Assert.Equal(8f, clock.HourTime);
            Assert.Equal(0.25f, clock.MainLight.intensity);
            Assert.Empty(kg_PoseMod2.StartedCutscenes);

            // 540 minutes is hour 9, which starts the first event. 600 is hour 10, and an event
            // registered for hour 8, which has already passed, still starts on the next frame. The
            // exact two-item list shows that each event starts once and in this order.
            commands.settime(540f);
            Cutscene.Frames(3, 0.1f);
            commands.settime(600f);
            posemod_commands_yan.attimestartevent(8f, "late.cutscene");
            Cutscene.Frames(1, 0.1f);
            Assert.Equal(new[] { "ninth.cutscene", "late.cutscene" }, kg_PoseMod2.StartedCutscenes);
        }

        [Fact]
        public void J7_YanAnimations()
        {
            posemod_commands_yan commands = Cutscene.Start();
            Animation anim = commands.Yan.CharacterAnimation;
            // The run clip is kept so that replacing and copying can be checked by reference.
            AnimationClip run = anim["f02_run_00"].clip;
            GameObject asset = new GameObject("Asset");
            asset.AddComponent<Animation>().AddClip(new AnimationClip { name = "f02_dance_00" }, "f02_dance_00");
            commands.ThisCutscene._NewAsset = asset;

            commands.yanlistanims();
            // yanlistanims is expected to write the state names, one per line and in component
            // order, to this file.
            Assert.Equal(new[] { "f02_idle_00", "f02_walk_00", "f02_run_00", "f02_down_22" }, File.ReadAllLines(Application.streamingAssetsPath + "/Yana nims.txt"));

            commands.yanreplaceanim("f02_idle_00", "f02_run_00");
            commands.yanrenameanim("f02_down_22", "f02_fall_00");
            // Even with run named as both arguments, the walk state is expected to end up holding
            // the run clip.
            commands.walk_yanreplaceanim("f02_run_00", "f02_run_00");
            commands.walk_yanexistinganimationspeed2();
            commands.yansetidleanim("f02_sit_00");
            commands.yansetrunanim("f02_dash_00");
            commands.yandereanimation__layer("f02_run_00", 2);
            // The walk anim is set after the layer call, and it is expected to read back as the
            // given name.
            commands.yansetwalkanim("f02_sit_00");

            Assert.Same(run, anim["f02_idle_00"].clip);
            Assert.NotNull(anim["f02_fall_00"]);
            Assert.Null(anim["f02_down_22"]);
            Assert.Same(run, anim["f02_walk_00"].clip);
            Assert.Equal(1.5f, anim["f02_walk_00"].speed);
            Assert.Equal("f02_sit_00", commands.Yan.IdleAnim);
            Assert.Equal("f02_sit_00", commands.Yan.WalkAnim);
            Assert.Equal("f02_dash_00", commands.Yan.RunAnim);
            Assert.Equal(2, anim["f02_run_00"].layer);
            // yanaddnew is expected to bring in the wave clip that student 3 uses and the dance
            // clip from the planted asset.
            commands.yanaddnew();
            Assert.Same(Cutscene.Student(3).CharacterAnimation["f02_wave_00"].clip, anim["f02_wave_00"].clip);
            Assert.NotNull(anim["f02_dance_00"]);

            posemod_commands_yan.yanplayexistinganimation("f02_run_00");
            Assert.True(anim["f02_run_00"].enabled);
            posemod_commands_yan.yancrossfadeexistinganimation("f02_wave_00");
            Assert.True(anim["f02_wave_00"].enabled);
            Assert.False(anim["f02_run_00"].enabled);
            posemod_commands_yan.yanstopexistinganimation();
            Assert.False(anim["f02_wave_00"].enabled);
            posemod_commands_yan.yanexistinganimationspeed("f02_run_00", 0.5f);
            posemod_commands_yan.yansetanimweight("f02_run_00", 0.75f);
            // The wrap mode is passed as its integer value and is expected to read back as
            // PingPong.
            posemod_commands_yan.yansetanimloop("f02_run_00", (int)WrapMode.PingPong);
            Assert.Equal(0.5f, anim["f02_run_00"].speed);
            Assert.Equal(0.75f, anim["f02_run_00"].weight);
            Assert.Equal(WrapMode.PingPong, anim["f02_run_00"].wrapMode);
        }
    }
}
