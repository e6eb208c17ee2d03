using System;
using System.Collections.Generic;

using System.IO;
using System.Reflection;

using Pathfinding;
using kgpmcmds;
using kgcorlib;

using UnityEngine;
using UnityEngine.Video;

namespace posemod_yanscmds
{
    public class posemod_commands_yan : MonoBehaviour
    {
        /// <summary>
        /// Supplies _Tex, _Tex2, _NewAsset, _Bundle and the edit-object and texture helpers that
        /// many commands read. Nothing here assigns it, so it has to be set from outside before
        /// those commands run.
        /// </summary>
        public PoseModCommands ThisCutscene;

        /// <summary>
        /// Cached by OnRun and read by every instance command that touches the player. yancontwol
        /// is the only other method that assigns it.
        /// </summary>
        public YandereScript Yan;

        /// <summary>
        /// Filled by OnRun from the scene object named EventSubtitle and used by the subtitle*
        /// commands.
        /// </summary>
        public UILabel Subtitle;
        /// <summary>
        /// Taken from the DemonSubtitle of the first ArmDetectorScript found, and used by the
        /// subtitle2* commands.
        /// </summary>
        public UILabel Subtitle2;

        /// <summary>
        /// Looks each reference up once. If EventSubtitle is absent, GetComponent is called on null
        /// and throws, leaving Yan set but both subtitles still null.
        /// </summary>
        public void OnRun()
        {
            Yan=FindObjectOfType<YandereScript>();

            Subtitle=GameObject.Find("EventSubtitle").GetComponent<UILabel>();
            Subtitle2=FindObjectOfType<ArmDetectorScript>().DemonSubtitle;
        }




        /// <summary>
        /// Follows one AudioSource added by playsound3 or playsound4. It ties the source's pitch to
        /// the time scale every frame and removes the source and itself once playback stops.
        /// </summary>
        public class pm_SoundMonitor : MonoBehaviour
        {
            /// <summary>
            /// Stays false until MonitorSound runs, so the finished check in Update cannot fire
            /// before a source is attached.
            /// </summary>
            public bool Monitor;

            public AudioSource AudioSourceReference;

            /// <summary>
            /// Base pitch captured when monitoring starts. Update multiplies this stored value
            /// rather than the source's current pitch, so repeated frames at a scale of 0.5 keep
            /// half pitch instead of halving again each frame.
            /// </summary>
            public float Pitch;

            /// <summary>
            /// Called right after AddComponent within the same command, so the reference and pitch
            /// are in place before this component's first Update.
            /// </summary>
            public void MonitorSound(AudioSource audioSourceReference)
            {
                AudioSourceReference=audioSourceReference;
                Pitch=audioSourceReference.pitch;

                Monitor=true;
            }

            public void Update()
            {
                // A looping source keeps isPlaying true, so its monitor and source stay on the
                // object until something else stops the sound.
                if (!AudioSourceReference.isPlaying && Monitor)
                {
                    // Cleanup order: stop this Update, disable the source, drop the clip
                    // reference, then remove the AudioSource and this monitor, so repeated calls
                    // leave no sources behind.
                    enabled=false;
                    AudioSourceReference.enabled=false;
                    AudioSourceReference.clip=null;
                    Destroy(AudioSourceReference);
                    Destroy(this);
                }

                // Pitch follows Time.timeScale, so slow motion or a pause also slows or silences
                // the sound. A scale of 0.5 plays at half the pitch the source was given, and 0
                // stops it audibly.
                AudioSourceReference.pitch=Pitch*Time.timeScale;
            }
        }




        /// <summary>
        /// SetAtmosphere takes no argument, so the global has to be written before it is called.
        /// </summary>
        public void atmosphere(float value)
        {
            SchoolGlobals.SchoolAtmosphere=value;
            Yan.StudentManager.SetAtmosphere();
        }

        /// <summary>
        /// Goes through atmosphere, so the manager is refreshed too. With SchoolAtmosphere at 100
        /// and value 20, the new value is 80. No clamping is done here.
        /// </summary>
        public void decatmosphere(float value)
        {
            atmosphere(SchoolGlobals.SchoolAtmosphere-value);
        }

        public void sanity(float value)
        {
            Yan.Sanity=value;
        }

        /// <summary>
        /// Subtracts with no bounds check: sanity 50 minus 70 is written as -20.
        /// </summary>
        public void decsanity(float value)
        {
            Yan.Sanity-=value;
        }




        /// <summary>
        /// Hides or restores the player's look as one unit: mesh, hair, eyes, barcode and panty
        /// renderer. Punching is set to the opposite of value.
        /// </summary>
        public void yanvisible(bool value)
        {
            if (!value)
            {
                // Clearing the shared mesh hides the body. The true branch calls SetUniform in its
                // place rather than restoring a saved mesh.
                Yan.MyRenderer.sharedMesh=null;
                // The loop starts at index 1, so Hairstyles[0] keeps whatever active state it had.
                for (int hair = 1; hair<Yan.Hairstyles.Length; hair++)
                    Yan.Hairstyles[hair].SetActive(false);
                // Eyes are hidden by zero scale rather than deactivation and come back at unit
                // scale, so any other eye scale set earlier is lost.
                Yan.LeftEye.localScale=Vector3.zero;
                Yan.RightEye.localScale=Vector3.zero;
            }
            else
            {
                // Goes through kgcorlib.YanSim.Yan rather than the cached Yan field.
                kgcorlib.YanSim.Yan.SetUniform();
                Yan.LeftEye.localScale=Vector3.one;
                Yan.RightEye.localScale=Vector3.one;
                Yan.UpdateHair();
            }

            Yan.Barcode.SetActive(value);

            Yan.Punching=!value;

            Yan.PantyAttacher.newRenderer.enabled=value;
        }

        /// <summary>
        /// Removes the mesh outright. The bool overload below only toggles the renderer, so that
        /// one can be undone by calling it again with true.
        /// </summary>
        public void yanvisible2()
        {
            Yan.MyRenderer.sharedMesh=null;
        }

        public void yanvisible2(bool value)
        {
            Yan.MyRenderer.enabled=value;
        }

        public void yanvisible3(bool value)
        {
            kgcorlib.YanSim.Yan.Visible=value;
        }




        /// <summary>
        /// The three hud variants share the heart camera toggle and differ in what they hide. hud
        /// uses the HUD of the first DemonPortalScript, hud2 deactivates the player's HUD object,
        /// and hud3 only sets its alpha to 1 or 0, leaving it active.
        /// </summary>
        public void hud(bool value)
        {
            Yan.HeartCamera.enabled=value;
            FindObjectOfType<DemonPortalScript>().HUD.active=value;
        }

        public void hud2(bool value)
        {
            Yan.HeartCamera.enabled=value;
            FindObjectOfType<YandereScript>().HUD.gameObject.active=value;
        }

        public void hud3(bool value)
        {
            Yan.HeartCamera.enabled=value;
            FindObjectOfType<YandereScript>().HUD.alpha=(value)?1:0;
        }




        /// <summary>
        /// These three write fields of the clock held by Police directly; no clock method is
        /// called.
        /// </summary>
        public void timepaused(bool value)
        {
            Yan.Police.Clock.StopTime=value;
        }
        public void timetext(string value)
        {
            Yan.Police.Clock.TimeText=value;
        }
        public void settime(float value)
        {
            Yan.Police.Clock.PresentTime=value;
        }




        /// <summary>
        /// Writes the name of each animation state on the player into "Yana nims.txt" under
        /// StreamingAssets, one per line, overwriting any earlier file.
        /// </summary>
        public void yanlistanims()
        {
            Animation player = Yan.CharacterAnimation;
            // The array is sized by GetClipCount. If enumeration yields more states than that, the
            // index runs past the end and the empty catch stops the listing with what was
            // gathered. Entries never filled stay null and are written as empty lines.
            string[] list = new string[player.GetClipCount()];
            int index = 0;

            try
            {
                foreach (AnimationState animState in player)
                {
                    list[index] = animState.name;
                    index++;
                }
            }
            catch { }

            File.WriteAllLines(Application.streamingAssetsPath+"/Yana nims.txt", list);
        }

        /// <summary>
        /// Afterwards, playing anim1 plays anim2's clip. The two names must differ, because anim1
        /// is removed before anim2's state is read.
        /// </summary>
        public void yanreplaceanim(string anim1, string anim2)
        {
            Yan.CharacterAnimation.RemoveClip(anim1);
            Yan.CharacterAnimation.AddClip(Yan.CharacterAnimation[anim2].clip, anim1);
        }

        /// <summary>
        /// Renames the state in place, so lookups by anim1 no longer find it.
        /// </summary>
        public void yanrenameanim(string anim1, string anim2)
        {
            Yan.CharacterAnimation[anim1].name=anim2;
        }




        /// <summary>
        /// Puts anim1's clip under whatever name WalkAnim holds, so walking uses the new motion
        /// without WalkAnim itself changing.
        /// </summary>
        public void walk_yanreplaceanim(string anim1, string anim2)
        {
            Yan.CharacterAnimation.RemoveClip(Yan.WalkAnim);
            Yan.CharacterAnimation.AddClip(Yan.CharacterAnimation[anim1].clip, Yan.WalkAnim);
        }

        public void walk_yanexistinganimationspeed(float value)
        {
            Yan.CharacterAnimation[Yan.WalkAnim].speed=value;
        }

        /// <summary>
        /// Fixed preset of 1.5 times the normal walk speed.
        /// </summary>
        public void walk_yanexistinganimationspeed2()
        {
            walk_yanexistinganimationspeed(1.50f);
        }

        public void sanitybasedkills(bool value)
        {
            Yan.SanityBased=value;
        }

        /// <summary>
        /// These static animation commands act on kgcorlib.Generic.Player's animation, not on the
        /// cached Yan.
        /// </summary>
        public static void yansetanimweight(string anim, float value)
        {
            kgcorlib.Generic.Player.animation.SetClipWeight(anim, value);
        }

        public void yancanmove(bool value)
        {
            Yan.CanMove=value;
        }

        public static void yanplayexistinganimation(string anim)
        {
            kgcorlib.Generic.Player.animation.Play(anim);
        }

        public static void yancrossfadeexistinganimation(string anim)
        {
            kgcorlib.Generic.Player.animation.CrossFade(anim);
        }

        public static void yanstopexistinganimation()
        {
            kgcorlib.Generic.Player.animation.Stop();
        }

        public static void yanexistinganimationspeed(string anim, float value)
        {
            kgcorlib.Generic.Player.animation.SetClipSpeed(anim, value);
        }




        public void yanhair(int value)
        {
            Yan.Hairstyle=value;
            Yan.UpdateHair();
        }




        /// <summary>
        /// Saves the current volume as LastVolume before overwriting it, and sets FadeSpeed to 10
        /// before writing the new target Volume.
        /// </summary>
        public static void musicvolume(float value)
        {
            JukeboxScript jukebox=FindObjectOfType<JukeboxScript>();
            jukebox.LastVolume=jukebox.Volume;
            jukebox.FadeSpeed=10;
            jukebox.Volume=value;
        }





        /// <summary>
        /// This float overload and the others like it pack their coordinates into a Vector3 and
        /// forward to the Vector3 overload.
        /// </summary>
        public static void  classseatposition(float x, float y, float z)
        {
             classseatposition(new Vector3(x, y, z));
        }

        public static void  classseatposition(Vector3 value)
        {
            // Moves TeleportSpot[2] of the first DebugMenuScript. Once removedebugmenu has taken
            // effect, the lookup returns null and this throws.
            FindObjectOfType<DebugMenuScript>().TeleportSpot[2].position=value;
        }

        public void seteditobjecttoclassseat()
        {
            ThisCutscene.seteditobject(FindObjectOfType<DebugMenuScript>().TeleportSpot[2].gameObject);
        }




        /// <summary>
        /// Random.Range with int arguments excludes the upper bound, so the style lands in
        /// 1..Length-1 and is never 0. With five male hairstyles, the result is 1 to 4.
        /// </summary>
        public static void randstuds(StudentScript student)
        {
            int newStyle;

            if (student.Male)
                newStyle=UnityEngine.Random.Range(1, student.Cosmetic.MaleHair.Length);
            else
                newStyle=UnityEngine.Random.Range(1, student.Cosmetic.FemaleHair.Length);

            // hairstyle swaps the active hair object and carries the old colour over; the random
            // colour set next then replaces it.
            hairstyle(student, newStyle);

            student.Cosmetic.HairRenderer.material.color=new Color 
            (
                UnityEngine.Random.Range(0.00f, 1.00f), 
                UnityEngine.Random.Range(0.00f, 1.00f), 
                UnityEngine.Random.Range(0.00f, 1.00f)
            );

            // Both eyes take the same random colour just given to the hair.
            student.Cosmetic.RightEyeRenderer.material.color=student.Cosmetic.HairRenderer.material.color;
            student.Cosmetic.LeftEyeRenderer.material.color=student.Cosmetic.HairRenderer.material.color;
        }

        /// <summary>
        /// Each branch runs the same steps on the male, teacher or female arrays (males, non-male
        /// teachers, other females). It saves the hair colour, deactivates the current style, then
        /// activates the requested one and points HairRenderer at its renderer. Passing -1 only
        /// hides the current style and leaves Hairstyle and HairRenderer unchanged.
        /// </summary>
        public static void hairstyle(StudentScript student, int hair)
        {
            Color color;

            if (student.Male)
            {
                // The colour is read from the old renderer before HairRenderer is replaced,
                // because the new style's renderer carries its own material.
                color=student.Cosmetic.HairRenderer.material.color;

                student.Cosmetic.MaleHair[student.Cosmetic.Hairstyle].active=false;

                if (hair!=-1)
                {
                    student.Cosmetic.Hairstyle=hair;
                    // Styles past the end fall back to 1: style 9 with six entries becomes 1.
                    // Negative values other than -1 pass this check and index out of range.
                    if (student.Cosmetic.Hairstyle>student.Cosmetic.MaleHair.Length-1)
                        student.Cosmetic.Hairstyle=1;
                    student.Cosmetic.MaleHair[student.Cosmetic.Hairstyle].active=true;
                    student.Cosmetic.HairRenderer=student.Cosmetic.MaleHairRenderers[student.Cosmetic.Hairstyle];
                    student.Cosmetic.HairRenderer.material.color=color;
                }
            }
            else
            {
                if (student.Teacher)
                {
                    color=student.Cosmetic.HairRenderer.material.color;

                    student.Cosmetic.TeacherHair[student.Cosmetic.Hairstyle].active=false;

                    if (hair!=-1)
                    {
                        student.Cosmetic.Hairstyle=hair;
                        if (student.Cosmetic.Hairstyle>student.Cosmetic.TeacherHair.Length-1)
                            student.Cosmetic.Hairstyle=1;
                        student.Cosmetic.TeacherHair[student.Cosmetic.Hairstyle].active=true;
                        student.Cosmetic.HairRenderer=student.Cosmetic.TeacherHairRenderers[student.Cosmetic.Hairstyle];
                        student.Cosmetic.HairRenderer.material.color=color;
                    }
                }
                else
                {
                    color=student.Cosmetic.HairRenderer.material.color;

                    student.Cosmetic.FemaleHair[student.Cosmetic.Hairstyle].active=false;

                    if (hair!=-1)
                    {
                        student.Cosmetic.Hairstyle=hair;
                        if (student.Cosmetic.Hairstyle>student.Cosmetic.FemaleHair.Length-1)
                            student.Cosmetic.Hairstyle=1;
                        student.Cosmetic.FemaleHair[student.Cosmetic.Hairstyle].active=true;
                        student.Cosmetic.HairRenderer=student.Cosmetic.FemaleHairRenderers[student.Cosmetic.Hairstyle];
                        student.Cosmetic.HairRenderer.material.color=color;
                    }
                }
            }
        }




        /// <summary>
        /// Sets Schoolwear on the cached Yan, then applies it through the static overload, which
        /// calls SetUniform on kgcorlib.YanSim.Yan.
        /// </summary>
        public void yansetuniform(int value)
        {
            Yan.Schoolwear=value;
            yansetuniform();
        }

        public static void yansetuniform()
        {
            kgcorlib.YanSim.Yan.SetUniform();
        }

        /// <summary>
        /// These three setters only change the animation name stored on the player; no clip is
        /// added or played here.
        /// </summary>
        public void yansetidleanim(string value)
        {
            Yan.IdleAnim=value;
        }

        public void yansetwalkanim(string value)
        {
            Yan.WalkAnim=value;
        }

        public void yansetrunanim(string value)
        {
            Yan.RunAnim=value;
        }

        /// <summary>
        /// Takes an int wrap code and leaves the mapping to SetClipWrap, unlike
        /// charactersetanimloop, which does its own mapping.
        /// </summary>
        public static void yansetanimloop(string anim, int value)
        {
            kgcorlib.Generic.Player.animation.SetClipWrap(anim, value);
        }




        /// <summary>
        /// Swaps in NoTorsoMesh, fills materials 0 to 2 with the face texture and NudePanties, and
        /// calls UpdateCensor only after the swap.
        /// </summary>
        public void yanemptytorso()
        {
            Yan.MyRenderer.sharedMesh=Yan.NoTorsoMesh;
            // Reading Renderer.materials gives this renderer its own material instances, so these
            // textures do not reach other objects that share the material asset.
            Yan.MyRenderer.materials[0].mainTexture=Yan.FaceTexture;
            Yan.MyRenderer.materials[1].mainTexture=Yan.NudePanties;
            Yan.MyRenderer.materials[2].mainTexture=Yan.NudePanties;
            Yan.TheDebugMenuScript.UpdateCensor();
        }

        /// <summary>
        /// Puts the player's NoTorsoMesh on a student renderer and changes only material 0.
        /// </summary>
        public void studemptytorso(StudentScript student)
        {
            student.MyRenderer.sharedMesh=Yan.NoTorsoMesh;
            student.MyRenderer.materials[0].mainTexture=student.Cosmetic.FaceTexture;
        }




        /// <summary>
        /// Only the mesh is replaced, taken from the first SkinnedMeshRenderer under _NewAsset. The
        /// player renderer's bones and materials stay as they were.
        /// </summary>
        public void skinmeshchange()
        {
            Yan.MyRenderer.sharedMesh=ThisCutscene._NewAsset.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh;
        }

        public void skinmeshchange2(GameObject obj)
        {
            Yan.MyRenderer.sharedMesh=obj.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh;
        }




        /// <summary>
        /// Re-textures every StudentScript whose Male and Teacher flags both equal the arguments.
        /// For example, male=false and teacher=false hits non-teacher female students only.
        /// </summary>
        public void studstex(int material, bool male, bool teacher)
        {
            StudentScript student;

            StudentScript[] allStudents=FindObjectsOfType<StudentScript>();

            for (int i=0; i<allStudents.Length; i++)
            {
                student=allStudents[i];

                if (student.Male==male && student.Teacher==teacher)
                {
                    student.Cosmetic.CasualTexture=ThisCutscene._Tex;
                    student.Cosmetic.SocksTexture=ThisCutscene._Tex;
                    // The uniform texture is the result of MergeTextures on _Tex and _Tex2, while
                    // casual and socks use _Tex alone.
                    student.Cosmetic.UniformTexture=student.Cosmetic.TextureManager.MergeTextures(ThisCutscene._Tex, ThisCutscene._Tex2);

                    // Indoors students show the merged uniform on the given material slot; others
                    // show _Tex. The stored textures are updated either way.
                    if (student.Indoors)
                        student.MyRenderer.materials[material].mainTexture=student.Cosmetic.UniformTexture;
                    else
                        student.MyRenderer.materials[material].mainTexture=ThisCutscene._Tex;
                }
            }
        }

        public void studtex(StudentScript student, int material)
        {
            student.Cosmetic.CasualTexture=ThisCutscene._Tex;
            student.Cosmetic.SocksTexture=ThisCutscene._Tex;
            student.Cosmetic.UniformTexture=student.Cosmetic.TextureManager.MergeTextures(ThisCutscene._Tex, ThisCutscene._Tex2);
            if (student.Indoors)
                student.MyRenderer.materials[material].mainTexture=student.Cosmetic.UniformTexture;
            else
                student.MyRenderer.materials[material].mainTexture=ThisCutscene._Tex;
        }

        /// <summary>
        /// Unlike studtex, this sets all three textures to _Tex and lets SetMaleUniform or
        /// SetFemaleUniform apply them, instead of writing one material slot.
        /// </summary>
        public void studtex2(StudentScript student)
        {
            student.Cosmetic.CasualTexture=ThisCutscene._Tex;
            student.Cosmetic.SocksTexture=ThisCutscene._Tex;
            student.Cosmetic.UniformTexture=ThisCutscene._Tex;

            if (student.Male)
                student.Cosmetic.SetMaleUniform();
            else
                student.Cosmetic.SetFemaleUniform();
        }

        /// <summary>
        /// Same as studtex2, but with the merged _Tex/_Tex2 uniform.
        /// </summary>
        public void studtex3(StudentScript student)
        {
            student.Cosmetic.CasualTexture=ThisCutscene._Tex;
            student.Cosmetic.SocksTexture=ThisCutscene._Tex;
            student.Cosmetic.UniformTexture=student.Cosmetic.TextureManager.MergeTextures(ThisCutscene._Tex, ThisCutscene._Tex2);

            if (student.Male)
                student.Cosmetic.SetMaleUniform();
            else
                student.Cosmetic.SetFemaleUniform();
        }




        public static void nulltexture(int material, StudentScript student)
        {
            student.MyRenderer.materials[material].mainTexture=null;
        }

        public static void nulltexture2(int material, GameObject obj)
        {
            obj.GetComponentInChildren<SkinnedMeshRenderer>().materials[material].mainTexture=null;
        }




        public static void charactertoedit(kgcorlib.YanSim.Yan_Student student, bool value)
        {
            student.EditMode=value;
        }

        public static void charactertoedit2(kgcorlib.YanSim.Yan_Student student, bool value)
        {
            student.EditMode2=value;
        }




        /// <summary>
        /// When turning the prompt off, Hide runs first while it is still enabled. refenableprompt
        /// only flips enabled and does not hide.
        /// </summary>
        public static void prompt__enabled(GameObject obj, bool value)
        {
            PromptScript prompt=obj.GetComponent<PromptScript>();
            if (!value)
                prompt.Hide();
            prompt.enabled=value;
        }

        /// <summary>
        /// Sets HideButton slots 0 to 2 together, so the array needs at least three entries.
        /// </summary>
        public static void refprompts(GameObject obj, bool value)
        {
            PromptScript prompt=obj.GetComponent<PromptScript>();
            prompt.HideButton[0]=value;
            prompt.HideButton[1]=value;
            prompt.HideButton[2]=value;
        }

        public static void refprompts3(GameObject obj, int index, bool value)
        {
            PromptScript prompt=obj.GetComponent<PromptScript>();
            prompt.HideButton[index]=value;
        }

        public static void refenableprompt(GameObject obj, bool value)
        {
            PromptScript prompt=obj.GetComponent<PromptScript>();
            prompt.enabled=value;
        }




        public static void fence(bool value)
        {
            kgcorlib.YanSim.Yan_RooftopScript.Fence.active=value;
        }

        /// <summary>
        /// Alias of fence.
        /// </summary>
        public static void fence__set(bool value)
        {
            fence(value);
        }




        /// <summary>
        /// Points three references at obj. Pathfinding.destination gets a one-time copy of the
        /// position. CurrentDestination and target hold the Transform itself, so they see later
        /// moves of obj.
        /// </summary>
        public static void refpathfinding(StudentScript student, GameObject obj)
        {
            student.Pathfinding.destination=obj.transform.position;
            student.CurrentDestination=obj.transform;
            student.Pathfinding.target=obj.transform;
        }

        /// <summary>
        /// Writes the same value to both maxSpeed and speed.
        /// </summary>
        public static void refpathfindingspeed(StudentScript student, float value)
        {
            student.Pathfinding.maxSpeed=value;
            student.Pathfinding.speed=value;
        }




        /// <summary>
        /// Searches all player transforms, inactive ones included, and clones every one named hair,
        /// so several matches give several clones under student.Head. Clones are activated and
        /// parented with worldPositionStays false, so they keep their local pose.
        /// </summary>
        public void dostudhair(StudentScript student, string hair)
        {
            Transform[] transformList=Yan.gameObject.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in transformList)
            {
                if (t.name==hair)
                {
                    GameObject basePart=Instantiate<GameObject>(t.gameObject);
                    basePart.active=true;
                    basePart.transform.SetParent(student.Head, false);
                }
            }
        }

        /// <summary>
        /// Searches only Hairstyles and also clones every match, unlike hairfromyanto, which stops
        /// at the first.
        /// </summary>
        public void dostudhair2(StudentScript student, string hair)
        {
            foreach (GameObject style in Yan.Hairstyles)
            {
                if (style.name==hair)
                {
                    GameObject basePart=Instantiate<GameObject>(style);
                    basePart.active=true;
                    basePart.transform.SetParent(student.Head, false);
                }
            }
        }

        /// <summary>
        /// Moves obj itself rather than a copy.
        /// </summary>
        public static void dostudhair3(GameObject obj, StudentScript student)
        {
            obj.transform.SetParent(student.Head, false);
        }




        /// <summary>
        /// Reparents obj under the player's head and copies the layer of the player's renderer
        /// object onto obj alone. Its children keep their own layers; layertoyan2 is the call that
        /// sets a whole hierarchy.
        /// </summary>
        public void deliyanhair(GameObject obj)
        {
            obj.transform.SetParent(Yan.Head, false);
            obj.layer=Yan.MyRenderer.gameObject.layer;
        }

        public static void delistudhair(GameObject obj, StudentScript student)
        {
            obj.transform.SetParent(student.Head, false);
        }




        /// <summary>
        /// Both variants texture material 0 of obj through ThisCutscene.texture.
        /// </summary>
        public void deliyanhairtex(GameObject obj)
        {
            ThisCutscene.texture(0, obj);
        }

        public void deliyanhairtex2(GameObject obj)
        {
            ThisCutscene.texture(0, obj);
        }




        /// <summary>
        /// Clones one of the player's club accessories and parents the copy under the student-side
        /// transform that FindSibling returns for the name of the original accessory's parent.
        /// </summary>
        public void dostudaccessory(StudentScript student, int accessory)
        {
            GameObject accessoryPart=Instantiate<GameObject>(Yan.ClubAccessories[accessory]);
            accessoryPart.active=true;
            accessoryPart.transform.SetParent(kgcorlib.kgcorlib.FindSibling(student.transform, Yan.ClubAccessories[accessory].transform.parent.name), false);
        }

        public static void spawnspecial(string name)
        {
        }

        /// <summary>
        /// Marks the ID as both dying and dead in StudentGlobals before BecomeRagdoll runs.
        /// </summary>
        public static void killcharacter(StudentScript student)
        {
            StudentGlobals.SetStudentDying(student.ID, true);
            StudentGlobals.SetStudentDead(student.ID, true);
            student.BecomeRagdoll();
        }

        /// <summary>
        /// Uses the layer of the player's TornadoHair object as the layer to copy.
        /// </summary>
        public void layertoyan(GameObject obj)
        {
            obj.layer=Yan.TornadoHair.layer;
        }

        public void layertoyan2(GameObject obj)
        {
            // GetComponentsInChildren without includeInactive skips inactive children, so they
            // keep their old layer.
            Transform[] transformList=obj.GetComponentsInChildren<Transform>();
            for (int i=0; i<transformList.Length; i++)
                transformList[i].gameObject.layer=Yan.TornadoHair.layer;
        }




        /// <summary>
        /// The same swap as yanreplaceanim, done through GetClip. The names must differ for the
        /// same reason: oldAnim is removed before newAnim is read.
        /// </summary>
        public static void characterreplaceanim(StudentScript student, string oldAnim, string newAnim)
        {
            student.CharacterAnimation.RemoveClip(oldAnim);
            student.CharacterAnimation.AddClip(student.CharacterAnimation.GetClip(newAnim), oldAnim);
        }

        public static void characteranimationplay(StudentScript student, string anim)
        {
            student.CharacterAnimation.Play(anim);
        }

        public static void characteranimationstop(StudentScript student)
        {
            student.CharacterAnimation.Stop();
        }

        public static void characteranimationcrossfade(StudentScript student, string anim)
        {
            student.CharacterAnimation.CrossFade(anim);
        }

        public static void charactersetidleanim(StudentScript student, string anim)
        {
            student.IdleAnim=anim;
        }

        public static void charactersetwalkanim(StudentScript student, string anim)
        {
            student.WalkAnim=anim;
        }

        public static void charactersetrunanim(StudentScript student, string anim)
        {
            student.RunAnim=anim;
        }

        /// <summary>
        /// 0 plays once, 1 loops, and every other value, such as 2 or -1, ping-pongs.
        /// </summary>
        public static void charactersetanimloop(StudentScript student, string anim, int value)
        {
            AnimationState animState=student.CharacterAnimation[anim];

            switch (value)
            {
                case 0:
                    animState.wrapMode=WrapMode.Once;
                break;

                case 1:
                    animState.wrapMode=WrapMode.Loop;
                break;

                default:
                    animState.wrapMode=WrapMode.PingPong;
                break;
            }
        }



        /// <summary>
        /// Moves the Transform stored for the student's current Phase. Anything else holding that
        /// Transform sees the move too.
        /// </summary>
        public static void changecurrentdestinationlocation(StudentScript student, float x, float y, float z)
        {
             changecurrentdestinationlocation(student, new Vector3(x, y, z));
        }

        public static void changecurrentdestinationlocation(StudentScript student, Vector3 value)
        {
            student.Destinations[student.Phase].position=value;
        }

        public static void changecurrentdestinationrotation(StudentScript student, float x, float y, float z)
        {
             changecurrentdestinationrotation(student, new Vector3(x, y, z));
        }

        public static void changecurrentdestinationrotation(StudentScript student, Vector3 value)
        {
            student.Destinations[student.Phase].eulerAngles=value;
        }




        /// <summary>
        /// The same as the current-destination commands, but for an explicit schedule index.
        /// </summary>
        public static void changedestinationlocation(StudentScript student, int index, float x, float y, float z)
        {
             changedestinationlocation(student, index, new Vector3(x, y, z));
        }

        public static void changedestinationlocation(StudentScript student, int index, Vector3 value)
        {
            student.Destinations[index].position=value;
        }

        public static void changedestinationrotation(StudentScript student, int index, float x, float y, float z)
        {
             changedestinationrotation(student, index, new Vector3(x, y, z));
        }

        public static void changedestinationrotation(StudentScript student, int index, Vector3 value)
        {
            student.Destinations[index].eulerAngles=value;
        }




        /// <summary>
        /// Edits the schedule block and then calls GetDestinations, because the block edit alone
        /// leaves the Destinations array as it was.
        /// </summary>
        public void changedestinationname(StudentScript student, int index, string destination)
        {
            student.ScheduleBlocks[index].destination=destination;
            student.GetDestinations();
        }

        public void changeactionname(StudentScript student, int index, string action)
        {
            student.ScheduleBlocks[index].action=action;
            student.GetDestinations();
        }




        public static void charactergetdestinations(StudentScript student)
        {
            student.GetDestinations();
        }




        public void characterplace(StudentScript student, Vector3 location)
        {
            student.transform.position=location;
        }




        /// <summary>
        /// Writes _Tex into one material slot of the Renderer on Hairstyles[hair] itself; child
        /// renderers are not touched.
        /// </summary>
        public void yanhairtex(int hair, int material)
        {
            Yan.Hairstyles[hair].GetComponent<Renderer>().materials[material].mainTexture=ThisCutscene._Tex;
        }

        /// <summary>
        /// This and the two commands below only change the stored textures; nothing here reapplies
        /// them to the player's renderer.
        /// </summary>
        public void yanfacetex()
        {
            Yan.FaceTexture=ThisCutscene._Tex;
        }

        public void yancasualtex(int material)
        {
            Yan.CasualTextures[material]=ThisCutscene._Tex;
        }

        public void yanuniformtex(int material)
        {
            Yan.UniformTextures[material]=ThisCutscene._Tex;
        }




        /// <summary>
        /// Yan_Student counterparts of the StudentScript texture commands. They merge with
        /// kg_PoseMod2.MergeTextures and apply through SetTheUniform.
        /// </summary>
        public void studtex(kgcorlib.YanSim.Yan_Student student, int material)
        {
            student.CasualTexture=ThisCutscene._Tex;
            student.SocksTexture=ThisCutscene._Tex;
            student.UniformTexture=(Texture)kg_PoseMod2.MergeTextures(ThisCutscene._Tex, ThisCutscene._Tex2);
            if (student.Indoors)
                student.renderer.materials[material].mainTexture=student.UniformTexture;
            else
                student.renderer.materials[material].mainTexture=ThisCutscene._Tex;
        }

        public void studtex2(kgcorlib.YanSim.Yan_Student student)
        {
            student.CasualTexture=ThisCutscene._Tex;
            student.SocksTexture=ThisCutscene._Tex;
            student.UniformTexture=ThisCutscene._Tex;
            student.SetTheUniform();
        }

        public void studtex3(kgcorlib.YanSim.Yan_Student student)
        {
            student.CasualTexture=ThisCutscene._Tex;
            student.SocksTexture=ThisCutscene._Tex;
            student.UniformTexture=(Texture)kg_PoseMod2.MergeTextures(ThisCutscene._Tex, ThisCutscene._Tex2);
            student.SetTheUniform();
        }




        /// <summary>
        /// Reparents every transform of obj, inactive ones included, onto the player transform with
        /// the same name, zeroing local rotation and position. With m model transforms and n player
        /// transforms, it does m×n name checks. A transform whose name matches several player
        /// transforms ends up under the last match.
        /// </summary>
        public static void attachskinnedmeshtoyan(GameObject obj)
        {
            Transform[] modelTransforms=obj.GetComponentsInChildren<Transform>(true);
            Transform[] yanTransforms=kgcorlib.YanSim.Yan.gameObject.GetComponentsInChildren<Transform>(true);

            for (int i=0; i<modelTransforms.Length; i++)
                for (int i2=0; i2<yanTransforms.Length; i2++)
                    try
                    {
                        if (modelTransforms[i].name==yanTransforms[i2].name)
                        {
                            modelTransforms[i].SetParent(yanTransforms[i2], false);
                            modelTransforms[i].localEulerAngles=Vector3.zero;
                            modelTransforms[i].localPosition=Vector3.zero;
                        }
                    }
                    catch { }
        }




        /// <summary>
        /// Copies every animation clip of every student into the player's Animation under the same
        /// state names. It then adds every clip from each Animation in _NewAsset, inactive children
        /// included.
        /// </summary>
        public void yanaddnew()
        {
            StudentScript[] allStudents=FindObjectsOfType<StudentScript>();

            for (int student = 0; student < allStudents.Length; student++)
            {
                // A student whose animation throws during the copy is skipped, and the loop moves
                // on to the next student.
                try
                {
                    foreach (AnimationState animState in allStudents[student].CharacterAnimation)
                        Yan.CharacterAnimation.AddClip(animState.clip, animState.name);
                }
                catch { }
            }

            if (ThisCutscene._NewAsset!=null)
            {
                Animation[] anims=ThisCutscene._NewAsset.GetComponentsInChildren<Animation>(true);

                foreach (var anim in anims)
                    foreach (AnimationState animState in anim)
                        Yan.CharacterAnimation.AddClip(animState.clip, animState.name);
            }
        }

        /// <summary>
        /// Gathers clips for one student from three sources in order: the player, every student
        /// that has an Animation, then _NewAsset.
        /// </summary>
        public void characteraddnew(StudentScript student)
        {
            foreach (AnimationState animState in Yan.CharacterAnimation)
                student.CharacterAnimation.AddClip(animState.clip, animState.name);

            StudentScript[] allStudents=FindObjectsOfType<StudentScript>();

            for (int i = 0; i < allStudents.Length; i++)
            {
                if (allStudents[i].CharacterAnimation!=null)
                    foreach (AnimationState animState in allStudents[i].CharacterAnimation)
                        student.CharacterAnimation.AddClip(animState.clip, animState.name);
            }

            if (ThisCutscene._NewAsset!=null)
            {
                Animation[] anims=ThisCutscene._NewAsset.GetComponentsInChildren<Animation>(true);

                foreach (var anim in anims)
                    foreach (AnimationState animState in anim)
                        student.CharacterAnimation.AddClip(animState.clip, animState.name);
            }
        }




        public static void shape2(string person, string index, float value)
        {
            kgcorlib.Generic.SetShape(person, index, value);
        }




        public static void uilabeltext(GameObject obj, string value)
        {
            obj.GetComponent<UILabel>().text=value;
        }

        public static void uilabelcolor(GameObject obj, Color color)
        {
            obj.GetComponent<UILabel>().color=color;
        }




        /// <summary>
        /// Copies the player's swimsuit mesh and texture onto the student whatever value is given.
        /// Values below 4 go to Schoolwear and ChangeSchoolwear, 4 builds the judo outfit by hand,
        /// and values above 4 change only the swimsuit fields.
        /// </summary>
        public void setclothing(StudentScript student, int value)
        {
            student.SchoolSwimsuit=Yan.SchoolSwimsuit;
            student.SwimsuitTexture=Yan.SwimsuitTexture;

            if (value<4)
            {
                student.Schoolwear=value;
                student.ChangeSchoolwear();
            }
            else
                switch (value)
                {
                    case 4:
                        student.MyRenderer.sharedMesh=student.JudoGiMesh;
                        // The slot order differs by sex. Females get judo, judo and face in slots
                        // 0 to 2; males get judo, face and judo.
                        if (!student.Male)
                        {
                            student.MyRenderer.materials[0].mainTexture=student.JudoGiTexture;
                            student.MyRenderer.materials[1].mainTexture=student.JudoGiTexture;
                            student.MyRenderer.materials[2].mainTexture=student.Cosmetic.FaceTexture;
                        }
                        else
                        {
                            student.MyRenderer.materials[0].mainTexture=student.JudoGiTexture;
                            student.MyRenderer.materials[1].mainTexture=student.Cosmetic.FaceTexture;
                            student.MyRenderer.materials[2].mainTexture=student.JudoGiTexture;
                        }
                    break;
                }
        }

        /// <summary>
        /// Swaps only the mesh and leaves textures to other commands.
        /// </summary>
        public static void setuniform(StudentScript student, int value)
        {
            if (student.Male)
                student.MyRenderer.sharedMesh=student.Cosmetic.MaleUniforms[value];
            else
                student.MyRenderer.sharedMesh=student.Cosmetic.FemaleUniforms[value];
        }

        public static void haircolor(StudentScript student, float r, float g, float b)
        {
            haircolor(student, new Color(r, g, b));
        }

        public static void haircolor(StudentScript student, Color color)
        {
            student.Cosmetic.HairRenderer.material.color=color;
        }

        /// <summary>
        /// Index 0 toggles the book, 1 the armband, 2 the bento, 3 and 4 the phone, 5 the pen, and
        /// 6 the first left and right stockings. Any other index does nothing.
        /// </summary>
        public static void setaccessory(StudentScript student, int accessory, bool active)
        {
            switch (accessory)
            {
                case 0:
                    student.OccultBook.active=active;
                break;

                case 1:
                    student.Armband.active=active;
                break;

                case 2:
                    student.Bento.active=active;
                break;

                case 3:
                    student.SmartPhone.active=active;
                break;

                case 4:
                    student.SmartPhone.active=active;
                break;

                case 5:
                    student.Pen.active=active;
                break;

                case 6:
                    student.Cosmetic.LeftStockings[0].active=active;
                    student.Cosmetic.RightStockings[0].active=active;
                break;
            }
        }

        public static void righteyecolor(StudentScript student, Color color)
        {
            student.Cosmetic.RightEyeRenderer.material.color=color;
        }

        public static void lefteyecolor(StudentScript student, Color color)
        {
            student.Cosmetic.LeftEyeRenderer.material.color=color;
        }

        public static void teacher(StudentScript student, bool value)
        {
            student.Teacher=value;
        }

        public static void inevent(StudentScript student, bool value)
        {
            student.InEvent=value;
        }

        /// <summary>
        /// Acts only before Phase 2. It runs ShoeRemoval's Start and PutOnShoes, then sets Phase to
        /// 2 and retargets to Destinations[2], skipping any schedule step before it. At Phase 2 or
        /// later, nothing happens.
        /// </summary>
        public static void changeshoes(StudentScript student)
        {
            if (student.Phase<2)
            {
                student.ShoeRemoval.Start();
                student.ShoeRemoval.PutOnShoes();
                student.Phase=2;
                student.CurrentDestination=student.Destinations[2];
                student.Pathfinding.target=student.Destinations[2];
            }
        }

        /// <summary>
        /// Keyed on Indoors rather than Phase, and leaves the schedule and target alone.
        /// </summary>
        public static void changeshoes2(StudentScript student)
        {
            if (!student.Indoors)
            {
                student.ShoeRemoval.Start();
                student.ShoeRemoval.PutOnShoes();
            }
        }

        /// <summary>
        /// Clones only the first Hairstyles entry with that name. The per-entry catch means an
        /// entry that throws is skipped and the search continues.
        /// </summary>
        public void hairfromyanto(StudentScript student, string hair)
        {
            for (int i=0; i<Yan.Hairstyles.Length; i++)
                try
                {
                    if (Yan.Hairstyles[i].name==hair)
                    {
                        GameObject basePart=Instantiate<GameObject>(Yan.Hairstyles[i]);
                        basePart.active=true;
                        basePart.transform.SetParent(student.Head, false);
                        break;
                    }
                }
                catch { }
        }

        /// <summary>
        /// The same as hairfromyanto, with the clone renamed to newName.
        /// </summary>
        public void hairfromyanto2(StudentScript student, string hair, string newName)
        {
            for (int i=0; i<Yan.Hairstyles.Length; i++)
                try
                {
                    if (Yan.Hairstyles[i].name==hair)
                    {
                        GameObject basePart=Instantiate<GameObject>(Yan.Hairstyles[i]);
                        basePart.active=true;
                        basePart.name=newName;
                        basePart.transform.SetParent(student.Head, false);
                        break;
                    }
                }
                catch { }
        }

        /// <summary>
        /// Looks for hair under StudentChan first, then under StudentKun, inactive transforms
        /// included. The first match is cloned onto the player's head and the method returns, so
        /// StudentKun is searched only when StudentChan has no match. Only the clone's root gets
        /// the player's layer.
        /// </summary>
        public void hairtoyan(string hair)
        {
            Transform[] transformList=Yan.StudentManager.StudentChan.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in transformList)
                try
                {
                    if (t.name==hair)
                    {
                        GameObject basePart=Instantiate<GameObject>(t.gameObject);
                        basePart.active=true;
                        basePart.transform.SetParent(Yan.Head, false);
                        basePart.layer=Yan.gameObject.layer;
                        return;
                    }
                }
                catch { }

            transformList=Yan.StudentManager.StudentKun.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in transformList)
                try
                {
                    if (t.name==hair)
                    {
                        GameObject basePart=Instantiate<GameObject>(t.gameObject);
                        basePart.active=true;
                        basePart.transform.SetParent(Yan.Head, false);
                        basePart.layer=Yan.gameObject.layer;
                        return;
                    }
                }
                catch { }
        }

        /// <summary>
        /// The same search as hairtoyan, with the clone renamed to newName.
        /// </summary>
        public void hairtoyan2(string hair, string newName)
        {
            Transform[] transformList=Yan.StudentManager.StudentChan.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in transformList)
                try
                {
                    if (t.name==hair)
                    {
                        GameObject basePart=Instantiate<GameObject>(t.gameObject);
                        basePart.active=true;
                        basePart.name=newName;
                        basePart.transform.SetParent(Yan.Head, false);
                        basePart.layer=Yan.gameObject.layer;
                        return;
                    }
                }
                catch { }

            transformList=Yan.StudentManager.StudentKun.GetComponentsInChildren<Transform>(true);
            foreach (Transform t in transformList)
                try
                {
                    if (t.name==hair)
                    {
                        GameObject basePart=Instantiate<GameObject>(t.gameObject);
                        basePart.active=true;
                        basePart.name=newName;
                        basePart.transform.SetParent(Yan.Head, false);
                        basePart.layer=Yan.gameObject.layer;
                        return;
                    }
                }
                catch { }
        }




        public static void lockdoorat(float x, float y, float z)
        {
             lockdoorat(new Vector3(x, y, z));
        }

        /// <summary>
        /// Acts on every door within 0.01 units of location, so the point has to be the door's own
        /// position. Open is cleared and the prompt hidden and disabled; no door method is called
        /// to move it.
        /// </summary>
        public static void lockdoorat(Vector3 location)
        {
            DoorScript door;
            DoorScript[] doors=FindObjectsOfType<DoorScript>();

            for (int i=0; i<doors.Length; i++)
            {
                door=doors[i];
                if (Vector3.Distance(location, door.transform.position)<=0.01f)
                {
                    door.Open=false;
                    door.Prompt.Hide();
                    door.Prompt.enabled=false;
                }
            }
        }

        public static void opendoorat(float x, float y, float z)
        {
            opendoorat(new Vector3(x, y, z));
        }

        /// <summary>
        /// Assigns the first StudentScript found as the door's Student before calling OpenDoor.
        /// Which student that is depends on the search order, not on this code.
        /// </summary>
        public static void opendoorat(Vector3 location)
        {
            DoorScript door;
            DoorScript[] doors=FindObjectsOfType<DoorScript>();

            for (int i=0; i<doors.Length; i++)
            {
                door=doors[i];

                if (Vector3.Distance(location, door.transform.position)<=0.01f)
                {
                    door.Student=FindObjectOfType<StudentScript>();
                    door.OpenDoor();
                }
            }
        }

        /// <summary>
        /// Destroys only the DebugMenuScript component, at the end of the frame. From then on,
        /// classseatposition, seteditobjecttoclassseat and shouldercam get null from their lookup
        /// and throw.
        /// </summary>
        public static void removedebugmenu()
        {
            Destroy(FindObjectOfType<DebugMenuScript>());
        }

        public void removeeastereggmenu()
        {
            Destroy(Yan.EasterEggMenu);
        }

        public void enableeastereggs(bool value)
        {
            Yan.Egg=value;
        }




        public static void shouldercam(bool value)
        {
            FindObjectOfType<DebugMenuScript>().Zoom.OverShoulder=value;
        }




        /// <summary>
        /// Both sky commands replace RenderSettings.skybox and keep no reference to the previous
        /// one.
        /// </summary>
        public void rainysky()
        {
            RenderSettings.skybox=Yan.SlenderSkybox;
        }

        public void nightsky()
        {
            RenderSettings.skybox=Yan.HatefulSkybox;
        }




        public void subtitleclean()
        {
             Subtitle.text="";
        }

        public void subtitletext(string text)
        {
             Subtitle.text=text;
        }

        public void subtitlecolor(Color color)
        {
             Subtitle.color=color;
        }

        /// <summary>
        /// Size is applied as localScale on the label's transform, and the position command below
        /// uses localPosition.
        /// </summary>
        public void subtitlesize(Vector3 value)
        {
             Subtitle.transform.localScale=value;
        }

        public void subtitleposition(Vector3 value)
        {
             Subtitle.transform.localPosition=value;
        }




        public void subtitle2clean()
        {
             Subtitle2.text="";
        }

        public void subtitle2text(string text)
        {
             Subtitle2.text=text;
        }

        public void subtitle2color(Color color)
        {
             Subtitle2.color=color;
        }

        public void subtitle2size(Vector3 value)
        {
             Subtitle2.transform.localScale=value;
        }

        public void subtitle2position(Vector3 value)
        {
             Subtitle2.transform.localPosition=value;
        }




        /// <summary>
        /// Builds a __Thread_Subtitle on a new GameObject and gives it the player and sourceObj
        /// transforms. It then passes the text, an optional clip from Dir_PoseMod/Sounds, a time of
        /// 0 and the colour.
        /// </summary>
        public void subtitle__newfromsound(string theText, string theAudio, GameObject sourceObj, Color theColor)
        {
            __Thread_Subtitle subtitle=new GameObject().AddComponent<__Thread_Subtitle>();
            subtitle.Yan=FindObjectOfType<YandereScript>().transform;
            subtitle.SourceSpot=sourceObj.transform;

            AudioClip newClip=null;

            // When theAudio fails IsValid or loading throws, newClip stays null and the subtitle
            // is still created, without sound.
            if (kgcorlib.kgcorlib.IsValid(theAudio))
                try
                {
                    WWW www=new WWW("file:///"+kg_PoseMod2.Dir_PoseMod+ "Sounds/"+theAudio);
                    // Spins until the file is read, so the whole load happens inside this call and
                    // the frame waits for it.
                    while (!www.isDone){}
                    newClip=www.GetAudioClip();
                    www.Dispose();
                }
                catch { }

            subtitle.Init(theText, newClip, 0, theColor);
        }

        /// <summary>
        /// Passes Color.clear as the colour when none is given.
        /// </summary>
        public void  subtitle__newfromsound(string theText, string theAudio, GameObject sourceObj)
        {
            subtitle__newfromsound(theText, theAudio, sourceObj, Color.clear);
        }


      
        /// <summary>
        /// Passes no clip and uses theTime where the sound variant passes 0.
        /// </summary>
        public void  subtitle__new(string theText, float theTime, GameObject sourceObj, Color theColor)
        {
            __Thread_Subtitle subtitle=new GameObject().AddComponent<__Thread_Subtitle>();
            subtitle.Yan=FindObjectOfType<YandereScript>().transform;
            subtitle.SourceSpot=sourceObj.transform;
            subtitle.Init(theText, null, theTime, theColor);
        }

        public void  subtitle__new(string theText, float theTime, GameObject sourceObj)
        {
            subtitle__new(theText, theTime, sourceObj, Color.clear);
        }




        /// <summary>
        /// PlayClipAtPoint creates its own temporary source at pos, so nothing here needs removing
        /// afterwards. If loading throws, the catch ends the call and nothing plays.
        /// </summary>
        public static void playsound(string filename, GameObject pos)
        {
            try
            {
                WWW www=new WWW("file:///"+kg_PoseMod2.Dir_PoseMod+ "Sounds/"+filename);
                while (!www.isDone){}
                AudioSource.PlayClipAtPoint(www.GetAudioClip(), pos.transform.position);
                www.Dispose();
            }
            catch { }
        }

        public static void  playsound2(string filename, Vector3 pos)
        {
            try
            {
                WWW www=new WWW("file:///"+kg_PoseMod2.Dir_PoseMod+ "Sounds/"+filename);
                while (!www.isDone){}
                AudioSource.PlayClipAtPoint(www.GetAudioClip(), pos);
                www.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// Adds a new AudioSource to obj, plus a pm_SoundMonitor that scales it with the time scale
        /// and removes both when a non-looping clip ends. Every call adds another pair, so
        /// overlapping sounds on one object each get their own source.
        /// </summary>
        public static void playsound3(string fileName, bool loop, GameObject obj, float volume)
        {
            try
            {
                WWW www=new WWW("file:///"+kg_PoseMod2.Dir_PoseMod+ "Sounds/"+fileName);
                while (!www.isDone){}
                var source=obj.AddComponent<AudioSource>();
                source.volume=volume;
                source.loop=loop;
                source.clip=www.GetAudioClip();
                source.Play();
                www.Dispose();
                obj.AddComponent<pm_SoundMonitor>().MonitorSound(source);
            }
            catch { }
        }

        /// <summary>
        /// Reads from StreamingAssets/PoseMod/Sounds and not from Dir_PoseMod. The pitch set here
        /// is kept, scaled by Time.timeScale from the next frame on.
        /// </summary>
        public static void playsound4(string fileName, bool loop, GameObject obj, float volume, float pitch)
        {
            try
            {
                WWW www=new WWW("file:///"+Application.streamingAssetsPath+"/PoseMod/Sounds/"+fileName);
                while (!www.isDone){}
                var source=obj.AddComponent<AudioSource>();
                source.pitch=pitch;
                source.volume=volume;
                source.loop=loop;
                source.clip=www.GetAudioClip();
                source.Play();
                www.Dispose();
                obj.AddComponent<pm_SoundMonitor>().MonitorSound(source);
            }
            catch { }
        }

        /// <summary>
        /// Forwards to playsound3 at volume 1 with the given loop flag.
        /// </summary>
        public static void  playsound5(string fileName, GameObject obj, bool scaling, bool loop)
        {
            playsound3(fileName, loop, obj, 1);
        }




        /// <summary>
        /// Disables the player's controller and YandereScript, adds an AIPath if there is none and
        /// reuses it otherwise, and sets its destination. yancontwol reverses these steps.
        /// </summary>
        public void  yanpath(Vector3 destination)
        {
            Yan.MyController.enabled=false;
            Yan.enabled=false;
			if (Yan.gameObject.GetComponent<AIPath>()==null) Yan.gameObject.AddComponent<AIPath>();
			AIPath navigator = Yan.gameObject.GetComponent<AIPath>();
            navigator.destination=destination;
        }

        public void  yanpathsu(float x, float y, float z)
        {
             yanpath(new Vector3(x, y, z));
        }

        /// <summary>
        /// Looks up YandereScript again first, so it works even when OnRun never set Yan. It then
        /// re-enables both components and destroys the AIPath if one is present.
        /// </summary>
        public void  yancontwol()
        {
            Yan=FindObjectOfType<YandereScript>();
            Yan.MyController.enabled=true;
            Yan.enabled=true;
            AIPath navigator=Yan.gameObject.GetComponent<AIPath>();
            if (navigator!=null)Destroy(navigator);
        }




        /// <summary>
        /// Writes each Hairstyles name, index 0 included, to hairs.txt in StreamingAssets. Line n+1
        /// of the file holds hairstyle n, so the third line is index 2, the number yanhair and
        /// yanhairtex expect.
        /// </summary>
        public void listhairs()
        {
            string[] hairstyles=new string[Yan.Hairstyles.Length];

            for (int hair = 0; hair < hairstyles.Length; hair++)
                hairstyles[hair]=Yan.Hairstyles[hair].name;

            File.WriteAllLines(Application.streamingAssetsPath+"/hairs.txt", hairstyles);
        }




        /// <summary>
        /// Finds the camera by the name MainCamera, then Main Camera, then the MainCamera tag. Each
        /// call adds a new VideoPlayer drawn on the far plane at half alpha, starting at frame 100
        /// with no looping. If no camera is found, AddComponent is called on null and throws.
        /// </summary>
        public static void playvideo(string filename)
        {
            GameObject mainCamera=GameObject.Find("MainCamera");
            if (mainCamera==null)
                mainCamera=GameObject.Find("Main Camera");
            if (mainCamera==null)
                mainCamera=GameObject.FindWithTag("MainCamera");

            VideoPlayer theVideo=mainCamera.AddComponent<VideoPlayer>();
            theVideo.playOnAwake=false;
            theVideo.renderMode=VideoRenderMode.CameraFarPlane;
            theVideo.targetCameraAlpha=0.50f;

             theVideo.url=Application.streamingAssetsPath+ "/PoseMod/Videos/"+filename;
             theVideo.frame=100;
             theVideo.isLooping = false;

            if (theVideo.url != null)
            {
                theVideo.Play();
            }
        }

        /// <summary>
        /// The same setup with the default camera alpha and start frame.
        /// </summary>
        public static void playvideo2(string filename)
        {
            GameObject mainCamera=GameObject.Find("MainCamera");
            if (mainCamera==null)
                mainCamera=GameObject.Find("Main Camera");
            if (mainCamera==null)
                mainCamera=GameObject.FindWithTag("MainCamera");

            VideoPlayer theVideo=mainCamera.AddComponent<VideoPlayer>();
            theVideo.playOnAwake=false;
            theVideo.renderMode=VideoRenderMode.CameraFarPlane;

             theVideo.url=Application.streamingAssetsPath+ "/PoseMod/Videos/"+filename;

            if (theVideo.url!=null)
            {
                 theVideo.Play();
            }
        }

        /// <summary>
        /// GetComponent returns a single VideoPlayer, so after several playvideo calls each
        /// stopvideo stops and removes just one of them.
        /// </summary>
        public static void stopvideo()
        {
            GameObject mainCamera=GameObject.Find("MainCamera");
            if (mainCamera==null)
                mainCamera=GameObject.Find("Main Camera");
            if (mainCamera==null)
                mainCamera=GameObject.FindWithTag("MainCamera");

            VideoPlayer theVideo=mainCamera.GetComponent<VideoPlayer>(); 
            theVideo.Stop();
            Destroy(theVideo);
        }




        /// <summary>
        /// The five leading spaces match the padding that newprompt and changeweaponname put before
        /// label text.
        /// </summary>
        public static void promptlabeltext(GameObject obj, int index, string text)
        {
            obj.GetComponent<PromptScript>().Label[index].text="     "+text;
        }

        public static void  promptlabelcolor(GameObject obj, int index, Color color)
        {
            obj.GetComponent<PromptScript>().Label[index].color=color;
        }




        /// <summary>
        /// Movement, path search and Routine all follow the same flag.
        /// </summary>
        public static void pathfinding__enabled(StudentScript student, bool value)
        {
            student.Pathfinding.canMove=value;
            student.Pathfinding.canSearch=value;
            student.Routine=value;
        }




        public static void disablestudentprompt(StudentScript student)
        {
            student.Prompt.Hide();
            student.Prompt.enabled=false;
        }

        public static void enablestudentprompt(StudentScript student)
        {
            student.Prompt.enabled=true;
        }




        public void yanemptyhands()
        {
             Yan.EmptyHands();
        }




        /// <summary>
        /// Renames the JSON entry before SpawnStudent runs, then enables the prompt of
        /// Students[index], which the spawn has to have filled.
        /// </summary>
        public void spawnstudent(int index, string name)
        {
            Yan.StudentManager.JSON.Students[index].Name=name;
            Yan.StudentManager.SpawnID=index;
            Yan.StudentManager.SpawnStudent(index);
            Yan.StudentManager.Students[index].Prompt.enabled=true;
        }




        public static void @private(StudentScript student, bool value)
        {
            student.Private=value;
        }

        public static void cantalk(StudentScript student, bool value)
        {
            student.CanTalk=value;
        }

        /// <summary>
        /// Loads a bundle through ThisCutscene and marks every clip legacy, as the Animation
        /// component plays only legacy clips, and looping. Each clip is added under its own name
        /// before the bundle is unloaded.
        /// </summary>
        public void characteraddanimations(string filename, StudentScript student)
        {
            Animation animation=student.CharacterAnimation;
            ThisCutscene.assetbundle__createfromfile(filename);
            AnimationClip[] clips=ThisCutscene._Bundle.LoadAllAssets<AnimationClip>();
            foreach (AnimationClip clip in clips)
            {
                clip.legacy=true;
                clip.wrapMode=WrapMode.Loop;
                animation.AddClip(clip, clip.name);
            }
            ThisCutscene.assetbundle__unload();
        }




        /// <summary>
        /// Sets _BlendAmount on material slot 2 of the cosmetic renderer.
        /// </summary>
        public static void studentblush(StudentScript student, float value)
        {
            student.Cosmetic.MyRenderer.materials[2].SetFloat("_BlendAmount", value);
        }




        public static void charactersetrelaxanim(StudentScript student, string value)
        {
            student.RelaxAnim=value;
        }




        public static void charactersetpatrolanim(StudentScript student, string value)
        {
            student.PatrolAnim=value;
        }




        public static void charactersetsitanim(StudentScript student, string value)
        {
            student.SitAnim=value;
        }




        public static void  pushable(StudentScript student, bool value)
        {
             student.Pushable=value;
        }




        public static void  drownable(StudentScript student, bool value)
        {
             student.Drownable=value;
        }




        public static void  stopspying(GameObject obj)
        {
             obj.GetComponent<SpyScript>().End();
        }




        public static void  physics__damping(GameObject obj, float value)
        {
             obj.GetComponent<DynamicBone>().m_Damping=value;
        }

        public static void  physics__elasticity(GameObject obj, float value)
        {
             obj.GetComponent<DynamicBone>().m_Elasticity=value;
        }

        public static void  physics__inert(GameObject obj, float value)
        {
             obj.GetComponent<DynamicBone>().m_Inert=value;
        }

        public static void  physics__gravity(GameObject obj, Vector3 value)
        {
             obj.GetComponent<DynamicBone>().m_Gravity=value;
        }

        public static void  physics__enabled(GameObject obj, bool value)
        {
             obj.GetComponent<DynamicBone>().enabled=value;
        }




        public static void  jigglebone__add(GameObject obj)
        {
             obj.AddComponent<JiggleBone>();
        }
        
        public static void  jigglebone__damping(GameObject obj, float value)
        {
             obj.GetComponent<JiggleBone>().bDamping=value;
        }

        public static void  jigglebone__mass(GameObject obj, float value)
        {
             obj.GetComponent<JiggleBone>().bMass=value;
        }

        public static void  jigglebone__gravity(GameObject obj, float value)
        {
             obj.GetComponent<JiggleBone>().bGravity=value;
        }

        public static void  jigglebone__targetDistance(GameObject obj, float value)
        {
             obj.GetComponent<JiggleBone>().targetDistance=value;
        }

        public static void  jigglebone__enabled(GameObject obj, bool value)
        {
             obj.GetComponent<JiggleBone>().enabled=value;
        }




        public static void pathfinding__settargettospot(StudentScript student, GameObject obj)
        {
            student.Pathfinding.target=obj.transform;
            student.CurrentDestination=obj.transform;
        }




        /// <summary>
        /// Each call creates a new empty GameObject at pos and rot that stays in the scene, and
        /// stores its Transform as Destinations[index].
        /// </summary>
        public static void changescheduledestinationtarget(StudentScript student, int index, Vector3 pos, Vector3 rot)
        {
            GameObject dest=new GameObject();
            dest.transform.position=pos;
            dest.transform.eulerAngles=rot;
            student.Destinations[index]=dest.transform;
        }




        /// <summary>
        /// Stores obj's own Transform, so moving obj later moves that destination as well.
        /// </summary>
        public static void changedestinationtargettoobject(StudentScript student, int index, GameObject obj)
        {
            student.Destinations[index]=obj.transform;
        }




        public static void changescheduledestinationtargettospot(StudentScript student, int index, GameObject obj)
        {
            changedestinationtargettoobject(student, index, obj);
        }




        /// <summary>
        /// Turns Routine off and aims the student at a new empty GameObject.
        /// pathfinding__returntoroutine turns Routine back on and aims at Destinations[Phase]
        /// again.
        /// </summary>
        public static void pathfinding__settarget(StudentScript student, Vector3 pos, Vector3 rot)
        {
            student.Routine=false;

            GameObject dest=new GameObject();
            dest.transform.position=pos;
            dest.transform.eulerAngles=rot;
            student.Pathfinding.target=dest.transform;
            student.CurrentDestination=dest.transform;
        }




        public static void pathfinding__returntoroutine(StudentScript student)
        {
            student.Routine=true;
            student.Pathfinding.target=student.Destinations[student.Phase];
            student.CurrentDestination=student.Destinations[student.Phase];
        }




        public void destroyyanpanties()
        {
            Destroy(Yan.PantyAttacher.newRenderer);
        }

        public void destroyyanpantys()
        {
             destroyyanpanties();
        }




        public static void emptystudentmesh(StudentScript student)
        {
            student.MyRenderer.sharedMesh=null;
        }




        /// <summary>
        /// decreputation lowers Reputation immediately, whereas reputationpenalty lowers
        /// PendingRep.
        /// </summary>
        public static void decreputation(StudentScript student, float value)
        {
            student.Reputation.Reputation-=value;
        }

        public static void setstudentreputation(StudentScript student, float value)
        {
            student.Reputation.Reputation=value;
        }




        /// <summary>
        /// These write the student entries of the first JsonScript by index; students already
        /// spawned are not touched here.
        /// </summary>
        public static void setstudentname(int index, string value)
        {
            FindObjectOfType<JsonScript>().Students[index].Name=value;
        }

        public static void setstudentseat(int index, int value)
        {
            FindObjectOfType<JsonScript>().Students[index].Seat=value;
        }

        public static void setstudentclass(int index, int value)
        {
            FindObjectOfType<JsonScript>().Students[index].Class=value;
        }

        public static void setstudentstrength(int index, int value)
        {
            FindObjectOfType<JsonScript>().Students[index].Strength=value;
        }




        /// <summary>
        /// Creates a RiggedAccessoryAttacher___2 on a new GameObject and keeps it disabled until
        /// root, accessory and materials are all set.
        /// </summary>
        public static void riggedaccessoryattacher(GameObject obj, GameObject accessory, GameObject accessoryMaterials)
        {
            RiggedAccessoryAttacher___2 attacher=new GameObject().AddComponent<RiggedAccessoryAttacher___2>();
            attacher.enabled=false;

            Transform t;
            Transform[] ts=obj.GetComponentsInChildren<Transform>(true);
            for (int i=0; i<ts.Length; i++)
            {
                t=ts[i];
                // Renames the first transform called LeftBreastRENAMED back to LeftBreast, and the
                // block below does the same for the right side, before obj is handed to the
                // attacher.
                if (t.gameObject.name=="LeftBreastRENAMED")
                {
                    t.gameObject.name="LeftBreast";
                    break;
                }
            }

            ts=obj.GetComponentsInChildren<Transform>(true);
            for (int i=0; i<ts.Length; i++)
            {
                t=ts[i];
                if (t.gameObject.name=="RightBreastRENAMED")
                {
                    t.gameObject.name="RightBreast";
                    break;
                }
            }

            attacher.root=obj;
            attacher.accessory=accessory;
            // Copies the material instances of accessoryMaterials' Renderer.
            attacher.accessoryMaterials=accessoryMaterials.GetComponent<Renderer>().materials;
            attacher.enabled=true;
        }

        /// <summary>
        /// The same as riggedaccessoryattacher, also passing NewName with NameSet set to false.
        /// </summary>
        public static void riggedaccessoryattacher2(GameObject obj, GameObject accessory, GameObject accessoryMaterials, string newName)
        {
            RiggedAccessoryAttacher___2 attacher=new GameObject().AddComponent<RiggedAccessoryAttacher___2>();
            attacher.enabled=false;
            attacher.NewName=newName;
            attacher.NameSet=false;

            Transform t;
            Transform[] ts=obj.GetComponentsInChildren<Transform>(true);
            for (int i=0; i<ts.Length; i++)
            {
                t=ts[i];
                if (t.gameObject.name=="LeftBreastRENAMED")
                {
                    t.gameObject.name="LeftBreast";
                    break;
                }
            }

            ts=obj.GetComponentsInChildren<Transform>(true);
            for (int i=0; i<ts.Length; i++)
            {
                t=ts[i];
                if (t.gameObject.name=="RightBreastRENAMED")
                {
                    t.gameObject.name="RightBreast";
                    break;
                }
            }

            attacher.root=obj;
            attacher.accessory=accessory;
            attacher.accessoryMaterials=accessoryMaterials.GetComponent<Renderer>().materials;
            attacher.enabled=true;
        }




        /// <summary>
        /// Writes slots 1 to 3 and leaves slot 0 unchanged; charactersetsocializeanim below does
        /// the same with SocialAnims.
        /// </summary>
        public static void charactersetcamerareactionanim(StudentScript student, string value)
        {
            student.CameraAnims[1]=value;
            student.CameraAnims[2]=value;
            student.CameraAnims[3]=value;
        }




        public static void charactersetsocializeanim(StudentScript student, string value)
        {
            student.SocialAnims[1]=value;
            student.SocialAnims[2]=value;
            student.SocialAnims[3]=value;
        }




        public static void charactersetshoveanim(StudentScript student, string value)
        {
            student.ShoveAnim=value;
        }




        public static void studentsetfollowtarget(StudentScript student, StudentScript value)
        {
            student.FollowTarget=value;
        }




        public static void charactersetbrokensitanim(StudentScript student, string value)
        {
            student.BrokenSitAnim=value;
        }




        public static void charactersetbrokenanim(StudentScript student, string value)
        {
            student.BrokenAnim=value;
        }




        public static void charactersetbrokenwalkanim(StudentScript student, string value)
        {
            student.BrokenWalkAnim=value;
        }




        public static void charactersetbulliedidleanim(StudentScript student, string value)
        {
            student.BulliedIdleAnim=value;
        }




        public static void charactersetbulliedwalkanim(StudentScript student, string value)
        {
            student.BulliedWalkAnim=value;
        }




        /// <summary>
        /// The int is cast to PersonaType without a range check, so any number is accepted.
        /// </summary>
        public static void charactersetpesonality(StudentScript student, int value)
        {
            student.Persona=(PersonaType)value;
        }




        /// <summary>
        /// MonoBehaviour.Invoke with zero delay queues the call instead of running it at once, and
        /// it can only reach parameterless methods of StudentScript by name.
        /// </summary>
        public static void invokestudentmethod(StudentScript student, string method)
        {
            student.Invoke(method, 0f);
        }




        /// <summary>
        /// FindObjectsOfTypeAll also finds inactive students, so students hidden here can be shown
        /// again. It finds loaded prefab assets too, which are in no scene and are left alone, so
        /// students spawned later are not hidden.
        /// </summary>
        public static void toggleallstudents(bool value)
        {
            StudentScript student;
            StudentScript[] students = Resources.FindObjectsOfTypeAll<StudentScript>();
            for (int i = 0; i < students.Length; i++)
            {
                student = students[i];
                if (student.gameObject.scene.IsValid())
                    student.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// Also reaches inactive DynamicBones, but not those of loaded prefab assets, which are in
        /// no scene.
        /// </summary>
        public static void toggleallphysics(bool value)
        {
            DynamicBone bone;
            DynamicBone[] bones = Resources.FindObjectsOfTypeAll<DynamicBone>();
            for (int i = 0; i < bones.Length; i++)
            {
                bone = bones[i];
                if (bone.gameObject.scene.IsValid())
                    bone.enabled = value;
            }
        }




        /// <summary>
        /// Rescans the graphs of the first AstarPath found, inside this call.
        /// </summary>
        public static void pathfinding__update()
        {
            FindObjectOfType<AstarPath>().Scan();
        }




        /// <summary>
        /// Loads an image as the face texture and spreads it over the fields each kind of student
        /// uses: non-teacher females, then males, then teachers by club. Female teachers pass the
        /// first block unchanged and are handled only by the teacher block.
        /// </summary>
        public static void setstudentfacetexture(StudentScript student, string filename)
        {
            // The 0×0 size is temporary; LoadImage resizes the texture to the image in the file.
            var faceTexture=new Texture2D(0, 0);
            faceTexture.LoadImage(File.ReadAllBytes(kgcorlib.Generic.GetFile(filename)));

            CosmeticScript cos=student.Cosmetic;

            if (!cos.Male)
            {
                if (!cos.Teacher)
                {
                    cos.DefaultFaceTexture=faceTexture;
                    cos.FaceTexture=faceTexture;
                    cos.BlackFace=faceTexture;
                    cos.LeftEyeRenderer.material.mainTexture=faceTexture;
                    cos.RightEyeRenderer.material.mainTexture=faceTexture;
                    cos.LeftEyeRenderer.material.color=new Color(1, 1, 1);
                    cos.RightEyeRenderer.material.color=new Color(1, 1, 1);

                    cos.SetFemaleUniform();
                }
            }
            else
            {
                // CustomHair becomes true only for StudentID 1 and false for every other male.
                if (cos.StudentID==1)
                    cos.CustomHair=true;
                else
                    cos.CustomHair=false;
                // The texture is stored at index SkinColor, so skin colour 2 replaces
                // FaceTextures[2].
                cos.FaceTextures[cos.SkinColor]=faceTexture;
                cos.MyRenderer.materials[cos.FaceID].mainTexture=cos.FaceTexture;
                cos.FaceTexture=faceTexture;
                cos.DefaultFaceTexture=faceTexture;
                cos.LeftEyeRenderer.material.mainTexture=faceTexture;
                cos.RightEyeRenderer.material.mainTexture=faceTexture;
                cos.LeftEyeRenderer.material.color=new Color(1, 1, 1);
                cos.RightEyeRenderer.material.color=new Color(1, 1, 1);                

                cos.SetMaleUniform();
            }

            // This block runs for any teacher, male or female. Clubs other than GymTeacher, Nurse
            // and Teacher get nothing here.
            if (cos.Teacher)
            {
                if (cos.Club==ClubType.GymTeacher)
                {
                    cos.MyRenderer.materials[0].mainTexture=faceTexture;
                    cos.CoachFaceTexture=faceTexture;
                    cos.DefaultFaceTexture=faceTexture;
                }
                else if (cos.Club==ClubType.Nurse)
                {
                    cos.NurseMaterials[1].mainTexture=faceTexture;
                }
                else if (cos.Club==ClubType.Teacher)
                {
                    cos.DefaultFaceTexture=faceTexture;
                    cos.MyRenderer.materials[1].mainTexture=cos.DefaultFaceTexture;
                }
            }
        }

        /// <summary>
        /// For males, the texture fills the uniform, casual and socks slots at
        /// StudentGlobals.MaleUniform and the current textures. It also fills slots 0 to 2 of the
        /// forehead, eye, cheek, nose and mouth arrays, and SetMaleUniform then applies them.
        /// </summary>
        public static void setstudentbodytexture(StudentScript student, string filename)
        {
            var bodyTexture=new Texture2D(0, 0);
            bodyTexture.LoadImage(File.ReadAllBytes(kgcorlib.Generic.GetFile(filename)));

            CosmeticScript cos=student.Cosmetic;

            if (cos.Male)
            {
                cos.MaleUniformTextures[StudentGlobals.MaleUniform]=bodyTexture;
                cos.MaleCasualTextures[StudentGlobals.MaleUniform]=bodyTexture;
                cos.MaleSocksTextures[StudentGlobals.MaleUniform]=bodyTexture;
                cos.UniformTexture=bodyTexture;
                cos.SocksTexture=bodyTexture;
                cos.CasualTexture=bodyTexture;
                cos.ForeheadTextures[0]=bodyTexture;
                cos.ForeheadTextures[1]=bodyTexture;
                cos.ForeheadTextures[2]=bodyTexture;
                cos.EyeTextures[0]=bodyTexture;
                cos.EyeTextures[1]=bodyTexture;
                cos.EyeTextures[2]=bodyTexture;
                cos.CheekTextures[0]=bodyTexture;
                cos.CheekTextures[1]=bodyTexture;
                cos.CheekTextures[2]=bodyTexture;
                cos.NoseTextures[0]=bodyTexture;
                cos.NoseTextures[1]=bodyTexture;
                cos.NoseTextures[2]=bodyTexture;
                cos.MouthTextures[0]=bodyTexture;
                cos.MouthTextures[1]=bodyTexture;
                cos.MouthTextures[2]=bodyTexture;

                cos.SetMaleUniform();
            }
            else
            {
                // Ganguro females use fixed slot 7 instead of the global FemaleUniform index.
                if (cos.Club==ClubType.Ganguro)
                {
                    cos.FemaleUniformTextures[7]=bodyTexture;
                    cos.FemaleCasualTextures[7]=bodyTexture;
                    cos.FemaleSocksTextures[7]=bodyTexture;
                    cos.UniformTexture=cos.FemaleUniformTextures[7];
                    cos.CasualTexture=cos.FemaleCasualTextures[7];
                    cos.SocksTexture=cos.FemaleSocksTextures[7];

                    cos.SetFemaleUniform();
                }
                else if (!cos.Teacher)
                {
                    // Other non-teacher females get the slots at StudentGlobals.FemaleUniform in
                    // both the normal and the Ganguro arrays, and MyStockings is cleared.
                    cos.FemaleUniformTextures[StudentGlobals.FemaleUniform]=bodyTexture;
                    cos.FemaleCasualTextures[StudentGlobals.FemaleUniform]=bodyTexture;
                    cos.FemaleSocksTextures[StudentGlobals.FemaleUniform]=bodyTexture;
                    cos.UniformTexture=bodyTexture;
                    cos.SocksTexture=bodyTexture;
                    cos.CasualTexture=bodyTexture;
                    cos.GanguroUniformTextures[StudentGlobals.FemaleUniform]=bodyTexture;
                    cos.GanguroCasualTextures[StudentGlobals.FemaleUniform]=bodyTexture;
                    cos.GanguroSocksTextures[StudentGlobals.FemaleUniform]=bodyTexture;
                    cos.MyStockings=null;

                    cos.SetFemaleUniform();
                    // Overlay and blend are reset after SetFemaleUniform, so whatever it put there
                    // is overwritten with no texture and 0.
                    cos.MyRenderer.materials[0].SetTexture("_OverlayTex", null);
                    cos.MyRenderer.materials[1].SetTexture("_OverlayTex", null);
                    cos.MyRenderer.materials[0].SetFloat("_BlendAmount", 0);
                    cos.MyRenderer.materials[1].SetFloat("_BlendAmount", 0);
                }
            }

            // Teacher handling by club, as in setstudentfacetexture, but on body material slots.
            if (cos.Teacher)
            {
                if (cos.Club==ClubType.GymTeacher)
                {
                    cos.MyRenderer.materials[1].mainTexture=bodyTexture;
                    cos.MyRenderer.materials[2].mainTexture=bodyTexture;
                }
                else if (cos.Club==ClubType.Nurse)
                {
                    cos.NurseMaterials[2].mainTexture=bodyTexture;
                    cos.NurseMaterials[3].mainTexture=bodyTexture;
                    cos.NurseMaterials[4].mainTexture=bodyTexture;
                }
                else if (cos.Club==ClubType.Teacher)
                {
                    cos.TeacherBodyTexture=bodyTexture;
                    cos.MyRenderer.materials[0].mainTexture=cos.TeacherBodyTexture;
                    cos.MyRenderer.materials[2].mainTexture=cos.TeacherBodyTexture;
                }
            }
        }




        public static void prompt__fillamount(GameObject obj, float value)
        {
            // Writes only Circle[0]; prompt__resetfillamount sets it back to 1.
            obj.GetComponent<PromptScript>().Circle[0].fillAmount=value;
        }

        public static void prompt__resetfillamount(GameObject obj)
        {
            obj.GetComponent<PromptScript>().Circle[0].fillAmount=1;
        }




        public static void applystudentoutlinestochild(StudentScript student, GameObject obj, bool value, Color color)
        {
            // Grows a copy of the outline array by one, adds an OutlineScript to obj, stores the
            // component GetComponent returns in the last slot, and writes the array back. If obj
            // already had an OutlineScript, GetComponent returns that first one, so the stored
            // entry is the old component. The loop then sets enabled and colour on all of the
            // student's outlines.
            OutlineScript[] outlineScripts=student.Outlines;  Array.Resize<OutlineScript>(ref outlineScripts, outlineScripts.Length+1);    obj.AddComponent<OutlineScript>();    outlineScripts[outlineScripts.Length-1]=obj.GetComponent<OutlineScript>();    student.Outlines=outlineScripts;

            for (int o=0; o<student.Outlines.Length; o++)
            {
                student.Outlines[o].enabled=value;
                student.Outlines[o].color=color;
            }
        }




        /// <summary>
        /// Sets the intensity of MainLight on the first ClockScript found.
        /// </summary>
        public static void  worldlight__brightness(float value)
        {
            FindObjectOfType<ClockScript>().MainLight.intensity=value;
        }




        public static void  outlines__add(GameObject obj)
        {
             obj.AddComponent<OutlineScript>();
        }

        public static void  outlines__enabled(GameObject obj, bool value)
        {
             obj.GetComponent<OutlineScript>().enabled=value;
        }

        public static void  outlines__color(GameObject obj, Color value)
        {
             obj.GetComponent<OutlineScript>().color=value;
        }




        public static void studentanimation__layer(StudentScript student, string anim, int value)
        {
            student.CharacterAnimation[anim].layer=value;
        }

        public static void studentanimation__weight(StudentScript student, string anim, int value)
        {
            student.CharacterAnimation[anim].weight=value;
        }




        public static void charactersetsprayanimation(StudentScript student, string value)
        {
            student.SprayAnim=value;
        }




        public void yandereanimation__layer(string anim, int value)
        {
            Yan.CharacterAnimation[anim].layer=value;
        }




        /// <summary>
        /// m_Root is set to obj itself, so the bone chain starts at obj; physics__add2 below does
        /// the same with default settings.
        /// </summary>
        public static void  physics__add(GameObject obj, float damping, float elasticity, float inert, Vector3 gravity)
        {
            DynamicBone bone=obj.AddComponent<DynamicBone>();
            bone.m_Root=obj.transform;
            bone.m_Damping=damping;
            bone.m_Elasticity=elasticity;
            bone.m_Inert=inert;
            bone.m_Gravity=gravity;
        }

        public static void  physics__add2(GameObject obj)
        {
            DynamicBone bone=obj.AddComponent<DynamicBone>();
            bone.m_Root=obj.transform;
        }




        public static void reputationpenalty(StudentScript student, float value)
        {
            student.Reputation.PendingRep-=value;
        }




        public static void charactersetvisiondistance(StudentScript student, float value)
        {
            student.VisionDistance=value;
        }




        public static void charactersetclubanim(StudentScript student, string value)
        {
            student.ClubAnim=value;
        }




        public static void charactersetstalkanim(StudentScript student, string value)
        {
            student.PeekAnim=value;
        }




        public static void timeforcamerapose(StudentScript student, float value)
        {
            student.PhotoPatience=value;
        }




        public static void witnessmurder(StudentScript student)
        {
             witnessmurder(student, true);
        }

        /// <summary>
        /// value goes only to WitnessedMurder. Every other step always runs: alarm, Routine off,
        /// witness camera, report subtitle, and a reaction from 1 to 5 (Range excludes 6). It also
        /// adds one murder to the count and hides and disables the prompt.
        /// </summary>
        public static void witnessmurder(StudentScript student, bool value)
        {
            student.WitnessedMurder=value;
            student.Alarmed=true;
            student.Routine=false;
            student.Witnessed=StudentWitnessType.Murder;
            student.WitnessCamera.MyCamera.enabled=true;
            student.WitnessCamera.Show=true;
            student.Subtitle.UpdateLabel(SubtitleType.FemaleMurderReport, 1, 3);
            student.MurderReaction=UnityEngine.Random.Range(1, 6);
            student.MurdersWitnessed++;

            student.Prompt.Hide();
            student.Prompt.enabled=false;
        }




        /// <summary>
        /// Runs the player's part of the ending, then uses the first StudentScript found to reach
        /// Countdown, ChaseCamera and Police, so at least one student has to be in the scene.
        /// </summary>
        public void setgameover()
        {
            Yan.Character.GetComponentInChildren<Animation>().CrossFade("f02_down_22");
            Yan.ShoulderCamera.HeartbrokenCamera.SetActive(true);
            Yan.RPGCamera.enabled=false;
            Yan.Jukebox.GameOver();
            Yan.enabled=false;
            Yan.EmptyHands();

            StudentScript student=FindObjectOfType<StudentScript>();
            student.Countdown.gameObject.SetActive(false);
            student.ChaseCamera.SetActive(false);
            student.Police.Heartbroken.Exposed=true;
            student.Fleeing=false;
        }




        public static void private2(StudentScript student, bool value)
        {
            student.Private=value;
            student.CanTalk=false;
            student.CameraReacting=false;
            student.Prompt.Hide();
            student.Prompt.enabled=false;
        }




        /// <summary>
        /// Matches the subject exactly and case-sensitively; other strings, such as biology, change
        /// nothing.
        /// </summary>
        public static void modifyskills(string subject, int value)
        {       
            switch (subject)
            {
                case "Biology":
                    ClassGlobals.BiologyGrade=value;
                break;

                case "Chemistry":
                    ClassGlobals.ChemistryGrade=value;
                break;

                case "Language":
                    ClassGlobals.LanguageGrade=value;
                break;

                case "Physical":
                    ClassGlobals.PhysicalGrade=value;
                break;

                case "Psychology":
                    ClassGlobals.PsychologyGrade=value;
                break;
            }
        }




        /// <summary>
        /// Puts the text under NotificationType.Undefined in the manager's NotificationMessages
        /// dictionary, writes the dictionary back and displays that type. The old entry is removed
        /// first because Dictionary.Add throws on an existing key, which would otherwise happen on
        /// the second notification.
        /// </summary>
        public static void notification(string text)
        {
            NotificationManagerScript notificationManager=FindObjectOfType<NotificationManagerScript>();
            Dictionary<NotificationType, string> NotificationMessages=(Dictionary<NotificationType, string>)notificationManager.GetFieldValue("NotificationMessages");
            if (NotificationMessages.ContainsKey(NotificationType.Undefined))
                NotificationMessages.Remove(NotificationType.Undefined);
            NotificationMessages.Add(NotificationType.Undefined, text);
            notificationManager.EditField("NotificationMessages", NotificationMessages);
            notificationManager.DisplayNotification(NotificationType.Undefined);
        }




        /// <summary>
        /// The float overload keeps each sprite's alpha, while the Color overload replaces it;
        /// alllabelscolor works the same way for labels.
        /// </summary>
        public static void allspritescolor(float r, float g, float b)
        {
            UISprite[] sprites=FindObjectsOfType<UISprite>();
            foreach (UISprite sprite in sprites)
            {
                sprite.color=new Color(r, g, b, sprite.color.a);
            }
        }

        public static void allspritescolor(Color color)
        {
            UISprite[] sprites=FindObjectsOfType<UISprite>();
            foreach (UISprite sprite in sprites)
            {
                sprite.color=color;
            }
        }




        public static void alllabelscolor(float r, float g, float b)
        {
            UILabel[] labels=FindObjectsOfType<UILabel>();
            foreach (UILabel label in labels)
            {
                label.color=new Color(r, g, b, label.color.a);
            }
        }

        public static void alllabelscolor(Color color)
        {
            UILabel[] labels=FindObjectsOfType<UILabel>();
            foreach (UILabel label in labels)
            {
                label.color=color;
            }
        }




        /// <summary>
        /// Updates both the live student and its JSON entry at StudentID, so the two agree.
        /// </summary>
        public static void charactersetname(StudentScript student, string newName)
        {
            student.Name=newName;
            student.JSON.Students[student.StudentID].Name=newName;
        }




        public static void charactersetpersona(StudentScript student, int newPersona)
        {
            student.Persona=(PersonaType)newPersona;
            student.JSON.Students[student.StudentID].Persona=(PersonaType)newPersona;
        }




        public static void charactersetclub(StudentScript student, int newClub)
        {
            student.Club=(ClubType)newClub;

            // Reaches the JSON entry's field by reflection with every binding flag. If the type
            // has no field named exactly club, GetField returns null and SetValue throws.
            // charactersetinfo and charactersetcrush follow the same pattern.
            student.JSON.Students[student.StudentID].GetType().GetField("club", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).SetValue(student.JSON.Students[student.StudentID], (ClubType)newClub);
        }




        public static void charactersetinfo(StudentScript student, string newInfo)
        {
           student.JSON.Students[student.StudentID].GetType().GetField("info", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).SetValue(student.JSON.Students[student.StudentID], newInfo);
        }




        public static void charactersetcrush(StudentScript student, int newCrush)
        {
            student.Crush=newCrush;

            student.JSON.Students[student.StudentID].GetType().GetField("crush", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).SetValue(student.JSON.Students[student.StudentID], newCrush);
        }




        /// <summary>
        /// Compares lower-cased names, so Knife and knife both match. Every matching weapon is
        /// renamed, its Label[3] rewritten, and UpdateLabel called.
        /// </summary>
        public static void changeweaponname(string weaponName, string newName)
        {
            var weaponScripts=FindObjectsOfType<WeaponScript>();
            string lower=weaponName.ToLower();
            for (int i=0; i<weaponScripts.Length; i++)
                if (weaponScripts[i].Name.ToLower()==lower)
                {
                    weaponScripts[i].Name=newName;
                    weaponScripts[i].Prompt.Label[3].text="     "+newName;
                    weaponScripts[i].UpdateLabel();
                }
        }




        /// <summary>
        /// Builds a fresh interaction prompt at obj, showing textName, by cloning the first
        /// PromptScript whose OwnerType is Undefined. Pressing key starts cutscene, and with once
        /// only the first press does. If no such prompt exists in the scene, tempPromptObj stays
        /// null and the Instantiate call fails.
        /// </summary>
        public static void newprompt(GameObject obj, string textName, string key, string cutscene, bool once)
        {
            PromptScript[] prompts=FindObjectsOfType<PromptScript>();
            GameObject tempPromptObj=null;

            for (int i = 0; i < prompts.Length; i++)
            {
                if (prompts[i].OwnerType==PromptOwnerType.Undefined)
                {
                    tempPromptObj=prompts[i].gameObject;
                    break;
                }
            }

            PromptScript prompt=Instantiate<GameObject>(tempPromptObj).GetComponent<PromptScript>();

            prompt.DisableAtStart=false;
            prompt.Hidden=false;
            prompt.enabled=true;

            // All input, button and visibility flags are forced on, so the clone is usable
            // whatever state the template was in.
            for (int i = 0; i < prompt.AcceptingInput.Length; i++)
                prompt.AcceptingInput[i]=true;

            for (int i = 0; i < prompt.ButtonActive.Length; i++)
                prompt.ButtonActive[i]=true;

            for (int i = 0; i < prompt.HideButton.Length; i++)
                prompt.HideButton[i]=false;

            prompt.gameObject.SetActive(true);
            // Awake is called again by name after activation, so the clone runs its setup with the
            // flags above already in place.
            prompt.GetMethod("Awake").Invoke(prompt, new object[0]);
            prompt.transform.position=obj.transform.position;
            prompt.Label[0].text="     "+textName;

            // A separate PromptEnabler object holds the clone enabled from now on and watches
            // the key. Each call to newprompt leaves one more such object in the scene.
            PromptEnabler enabler=new GameObject().AddComponent<PromptEnabler>();
            enabler.Prompt=prompt;
            enabler.Key=key;
            enabler.Cutscene=cutscene;
            enabler.Once=once;
        }




        /// <summary>
        /// Keeps a cloned prompt switched on by re-enabling it in every LateUpdate. Whatever
        /// disables the prompt earlier in the frame is undone before rendering, for as long as this
        /// object exists. Each press of Key starts Cutscene; with Once, the first press also
        /// removes the prompt and this object.
        /// </summary>
        public class PromptEnabler : MonoBehaviour
        {
            public PromptScript Prompt;
            public string Key;
            public string Cutscene;
            public bool Once;

            public void LateUpdate()
            {
                Prompt.enabled=true;

                // Input.GetKeyDown with a string throws for a key name the input system does not
                // know, so Key has to be a valid name such as e or space.
                if (Input.GetKeyDown(Key))
                {
                    kg_PoseMod2.StartCutscene(Cutscene, false);

                    if (Once)
                    {
                        Destroy(Prompt.gameObject);
                        Destroy(gameObject);
                    }
                }
            }
        }




		/// <summary>
		/// Creates a _CustomEvent on a new GameObject that starts cutscene once the clock's
		/// HourTime reaches time.
		/// </summary>
		public static void  attimestartevent(float time, string cutscene)
        {
            _CustomEvent customEvent = new GameObject().AddComponent<_CustomEvent>();
            customEvent.StartEvent(time, cutscene);
        }




        /// <summary>
        /// Polls the police clock each frame and starts its cutscene once. After firing it disables
        /// itself, but its GameObject stays in the scene.
        /// </summary>
        public class _CustomEvent : MonoBehaviour
        {
            public string Cutscene;
            public string ID;

            public YandereScript yan;

            public float TimeToEvent;


            public void StartEvent(float Hour, string CutFile)
            {
                Cutscene=CutFile;
                TimeToEvent=Hour;
                yan=FindObjectOfType<YandereScript>();
            }

            private void Update()
            {
                // Fires on the first frame where HourTime is at or above the target, so a target
                // of 8.5 fires at once if HourTime is already 9. It cannot fire a second time
                // because enabled turns false before the cutscene starts.
                if (yan.Police.Clock.HourTime>=TimeToEvent)
                {
                    enabled=false;
                    kg_PoseMod2.StartCutscene(Cutscene, false);
                }
            }
        }




        /// <summary>
        /// Swaps the clip on obj's AudioSource without starting playback. An exception before the
        /// assignment leaves the old clip in place.
        /// </summary>
        public static void replaceaudio(string audiofilename, GameObject audiosource)
        {
            try
            {
                WWW www=new WWW("file:///"+kg_PoseMod2.Dir_PoseMod+ "Sounds/"+audiofilename);
                while (!www.isDone){}
                audiosource.GetComponent<AudioSource>().clip=www.GetAudioClip();
                www.Dispose();
            }
            catch { }
        }




        public sealed class CommandDescriptionAttribute : Attribute
        {
            public CommandDescriptionAttribute(string description)
            {
            }
        }
    }
}
