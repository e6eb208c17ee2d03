/*
 * Covers the world-level commands: bone physics, jiggle bones, outlines, prompts, doors, scene
 * toggles, sky changes and UI colours. Each test starts a scene with Cutscene.Start, finds the
 * target objects by name or type, calls the commands through the C alias or the commands instance,
 * and asserts the component fields or global state they change. Prompt labels are expected with
 * five leading spaces before the given text, and some prompt effects appear only after
 * Cutscene.Frames runs.
 */
using System.Linq;
using kgpmcmds;
using posemod_yanscmds;
using UnityEngine;
using Xunit;
using C = posemod_yanscmds.posemod_commands_yan;

namespace tests
{
    public class WorldTests
    {
        [Fact]
        public void J12_PhysicsAndOutlines()
        {
            Cutscene.Start();
            GameObject hair = new GameObject("Hair");
            GameObject hidden = new GameObject("Hidden");
            // The bone is added before the object is deactivated, so the later
            // toggleallphysics(false) must still reach an inactive object.
            C.physics__add2(hidden);
            hidden.SetActive(false);

            // The added DynamicBone uses the object itself as its root; the gravity vector is
            // checked through its y component only.
            C.physics__add(hair, 0.2f, 0.3f, 0.4f, new Vector3(0f, -1f, 0f));
            DynamicBone bone = hair.GetComponent<DynamicBone>();
            Assert.Same(hair.transform, bone.m_Root);
            Assert.Equal(new[] { 0.2f, 0.3f, 0.4f, -1f }, new[] { bone.m_Damping, bone.m_Elasticity, bone.m_Inert, bone.m_Gravity.y });
            C.physics__damping(hair, 0.5f);
            C.physics__elasticity(hair, 0.6f);
            C.physics__inert(hair, 0.7f);
            C.physics__gravity(hair, new Vector3(0f, -2f, 0f));
            // physics__enabled(false) is followed by toggleallphysics(true), which must turn the
            // bone back on.
            C.physics__enabled(hair, false);
            Assert.Equal(new[] { 0.5f, 0.6f, 0.7f, -2f }, new[] { bone.m_Damping, bone.m_Elasticity, bone.m_Inert, bone.m_Gravity.y });
            C.toggleallphysics(true);
            Assert.True(bone.enabled);
            C.toggleallphysics(false);
            Assert.False(hidden.GetComponent<DynamicBone>().enabled);

            C.jigglebone__add(hair);
            C.jigglebone__damping(hair, 0.1f);
            C.jigglebone__mass(hair, 0.2f);
            C.jigglebone__gravity(hair, 0.3f);
            C.jigglebone__targetDistance(hair, 0.4f);
            C.jigglebone__enabled(hair, false);
            JiggleBone jiggle = hair.GetComponent<JiggleBone>();
            Assert.Equal(new[] { 0.1f, 0.2f, 0.3f, 0.4f }, new[] { jiggle.bDamping, jiggle.bMass, jiggle.bGravity, jiggle.targetDistance });
            Assert.False(jiggle.enabled);

            Color green = new Color(0f, 1f, 0f);
            C.outlines__add(hair);
            C.outlines__enabled(hair, false);
            C.outlines__color(hair, green);
            Assert.False(hair.GetComponent<OutlineScript>().enabled);
            Assert.Equal(green, hair.GetComponent<OutlineScript>().color);

            StudentScript student = Cutscene.Student(1);
            // The second call overwrites the first, so all three student outlines end up disabled
            // and clear.
            C.applystudentoutlinestochild(student, hair, true, green);
            C.applystudentoutlinestochild(student, hair, false, Color.clear);
            Assert.Equal(3, student.Outlines.Length);
            Assert.All(student.Outlines, o => Assert.False(o.enabled));
            Assert.All(student.Outlines, o => Assert.Equal(Color.clear, o.color));
        }

        [Fact]
        public void J16_Prompts()
        {
            Cutscene.Start();
            GameObject door = GameObject.Find("Door");
            PromptScript prompt = door.GetComponent<PromptScript>();

            // Disabling a prompt both hides it and turns the component off.
            C.prompt__enabled(door, false);
            Assert.True(prompt.Hidden && !prompt.enabled);
            C.refenableprompt(door, true);
            C.refprompts(door, true);
            // refprompts(true) hides every button. refprompts3 then shows button 1 only, and
            // button 3 is expected to stay unhidden.
            C.refprompts3(door, 1, false);
            C.promptlabeltext(door, 0, "Lock");
            C.promptlabelcolor(door, 0, Color.clear);
            C.prompt__fillamount(door, 0.3f);
            Assert.True(prompt.enabled);
            Assert.Equal(new[] { true, false, true, false }, prompt.HideButton);
            Assert.Equal("     Lock", prompt.Label[0].text);
            Assert.Equal(Color.clear, prompt.Label[0].color);
            Assert.Equal(0.3f, prompt.Circle[0].fillAmount);
            // Resetting puts the first circle back to fill 1.
            C.prompt__resetfillamount(door);
            Assert.Equal(1f, prompt.Circle[0].fillAmount);

            StudentScript student = Cutscene.Student(1);
            C.disablestudentprompt(student);
            Assert.True(student.Prompt.Hidden && !student.Prompt.enabled);
            C.enablestudentprompt(student);
            Assert.True(student.Prompt.enabled);

            // The weapon is found by "KNIFE", renamed, and its label at index 3 gets the new name.
            C.changeweaponname("KNIFE", "Scissors");
            WeaponScript weapon = Object.FindObjectOfType<WeaponScript>();
            Assert.Equal("Scissors", weapon.Name);
            Assert.Equal("     Scissors", weapon.Prompt.Label[3].text);
        }

        [Fact]
        public void J16_NewPromptClonesAndLeavesTheOriginal()
        {
            Cutscene.Start();
            PromptScript original = GameObject.Find("Locker").GetComponent<PromptScript>();
            GameObject door = GameObject.Find("Door");
            // StartedCutscenes is cleared so the asserts count only cutscenes that this prompt
            // starts.
            kg_PoseMod2.StartedCutscenes.Clear();

            C.newprompt(door, "Open", "E", "open.cutscene", true);
            PromptScript clone = GameObject.Find("Locker(Clone)").GetComponent<PromptScript>();
            // The clone is disabled by hand to show that the command turns it back on within one
            // frame.
            clone.enabled = false;
            Cutscene.Frames(1, 0.1f);

            Assert.True(clone.enabled);
            Assert.False(clone.DisableAtStart || clone.Hidden);
            Assert.Equal(door.transform.position, clone.transform.position);
            Assert.Equal("     Open", clone.Label[0].text);
            Assert.All(clone.AcceptingInput.Concat(clone.ButtonActive), Assert.True);
            Assert.Empty(kg_PoseMod2.StartedCutscenes);
            // A single frame after setup starts nothing. Pressing E across two frames starts
            // "open.cutscene" exactly once and destroys the clone.
            for (int i = 0; i < 2; i++)
            {
                Input.Press("E");
                Cutscene.Frames(1, 0.1f);
            }
            Assert.Equal(new[] { "open.cutscene" }, kg_PoseMod2.StartedCutscenes);
            Assert.Null(GameObject.Find("Locker(Clone)"));
            // The original Locker prompt is left disabled at start, with an empty label and no
            // input or buttons active.
            Assert.True(original.DisableAtStart);
            Assert.Empty(original.Label[0].text);
            Assert.All(original.AcceptingInput.Concat(original.ButtonActive), Assert.False);
        }

        [Fact]
        public void J17_DoorsAndTheWorld()
        {
            posemod_commands_yan commands = Cutscene.Start();
            DoorScript door = Object.FindObjectOfType<DoorScript>();
            DebugMenuScript debug = Object.FindObjectOfType<DebugMenuScript>();

            // The door at (10, 0, 5) opens with student 1 recorded as its student; locking it
            // closes it and hides its prompt.
            C.opendoorat(10f, 0f, 5f);
            Assert.True(door.Open);
            Assert.Same(Cutscene.Student(1), door.Student);
            C.lockdoorat(new Vector3(10f, 0f, 5f));
            Assert.False(door.Open);
            Assert.True(door.Prompt.Hidden && !door.Prompt.enabled);

            C.fence(false);
            Assert.False(kgcorlib.YanSim.Yan_RooftopScript.Fence.active);
            C.fence__set(true);
            Assert.True(GameObject.Find("Fence").active);
            // The class-seat position is written to debug teleport spot 2, which then becomes the
            // edit object.
            C.classseatposition(1f, 2f, 3f);
            commands.seteditobjecttoclassseat();
            Assert.Equal(new Vector3(1f, 2f, 3f), debug.TeleportSpot[2].position);
            Assert.Same(debug.TeleportSpot[2].gameObject, commands.ThisCutscene.EditObject);
            commands.rainysky();
            Assert.Same(commands.Yan.SlenderSkybox, RenderSettings.skybox);
            commands.nightsky();
            Assert.Same(commands.Yan.HatefulSkybox, RenderSettings.skybox);
            commands.enableeastereggs(true);
            C.shouldercam(true);
            Assert.True(commands.Yan.Egg && debug.Zoom.OverShoulder);
            commands.removeeastereggmenu();
            C.removedebugmenu();
            Assert.Null(GameObject.Find("EasterEggMenu"));
            Assert.Null(Object.FindObjectOfType<DebugMenuScript>());
        }

        [Fact]
        public void J17_DoorTolerance()
        {
            Cutscene.Start();
            DoorScript door = Object.FindObjectOfType<DoorScript>();

            // A y offset of 0.02 misses the door while 0.01 finds it. The locking call, 0.02 off
            // in z, leaves the door open.
            C.opendoorat(10f, 0.02f, 5f);
            Assert.False(door.Open);
            C.opendoorat(10f, 0.01f, 5f);
            Assert.True(door.Open);
            C.lockdoorat(10f, 0f, 5.02f);
            Assert.True(door.Open);
        }

        [Fact]
        public void J21_NotificationTwiceShowsTheLast()
        {
            Cutscene.Start();
            UILabel label = Object.FindObjectOfType<NotificationManagerScript>().NotificationLabel;

            C.notification("First");
            Assert.Equal("First", label.text);
            C.notification("Second");
            Assert.Equal("Second", label.text);
        }

        [Fact]
        public void J21_ColoursKeepOrReplaceAlpha()
        {
            Cutscene.Start();
            UISprite sprite = Object.FindObjectOfType<UISprite>();
            UILabel label = GameObject.Find("EventSubtitle").GetComponent<UILabel>();
            sprite.color = new Color(1f, 1f, 1f, 0.5f);
            label.color = new Color(1f, 1f, 1f, 0.25f);

            // The three-float overloads change RGB and keep each element's alpha: 0.5 on the
            // sprite and 0.25 on the label.
            C.allspritescolor(1f, 0f, 0f);
            C.alllabelscolor(0f, 1f, 0f);
            Assert.Equal(new Color(1f, 0f, 0f, 0.5f), sprite.color);
            Assert.Equal(new Color(0f, 1f, 0f, 0.25f), label.color);

            // The Color overloads replace alpha as well: the sprite takes the colour's default
            // alpha of 1, and the label takes 0.75.
            C.allspritescolor(new Color(0f, 0f, 1f));
            C.alllabelscolor(new Color(0f, 0f, 1f, 0.75f));
            Assert.Equal(new Color(0f, 0f, 1f), sprite.color);
            Assert.Equal(new Color(0f, 0f, 1f, 0.75f), label.color);

            C.uilabeltext(label.gameObject, "Hello");
            C.uilabelcolor(label.gameObject, Color.clear);
            Assert.Equal("Hello", label.text);
            Assert.Equal(Color.clear, label.color);
        }
    }
}
