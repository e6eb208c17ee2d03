using kgcorlib;
using kgpmcmds;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace posemod_yanscmds
{
    /// <summary>
    /// Hooks called by the posing tool for this game. The scene hooks run with the new scene name
    /// already set and do nothing here.
    /// </summary>
    public static class PoseModChan
    {

        //////////////////////////////
        // BASE COMMAND STARTS HERE //
        //////////////////////////////

        public static void OnGameStart()
        {
            // Executed when player is in the main menu.
            // When player is in the main menu, some base variables (not set in invisible scenes) may be set. This is heavily complex, though.
            // Also executed when changed scene, but only in scenes owned by the base game. No mods should use this command.
        }

        public static void OnSceneOpen_SchoolScene()
        {
            // Executed when switched a scene.
            // The name of the scene is already started in SceneManager.
        }

        public static void OnSceneOpen_HomeScene()
        {
            // Executed when switched a scene.
            // The name of the scene is already started in SceneManager.
        }

        public static void OnSceneOpen_WelcomeScene()
        {
            // Executed when switched a scene.
            // The name of the scene is already started in SceneManager.
        }

        public static void OnSceneOpen_TitleScene()
        {
            // Executed when switched a scene.
            // The name of the scene is already started in SceneManager.
        }

        /// <summary>
        /// On this scene the tool is asked to force a crash with argument 0.
        /// </summary>
        public static void OnSceneOpen_DiscordScene()
        {
            // During this scene, the game crashes afterwards.
            PoseModCommands.forcecrash(0);
        }

        public static string ThisGameName()
        {
            // The tool uses this identifier to tell which game it is attached to.
            return "YandereSimulator";
        }

        /// <summary>
        /// Assumes obj carries a StudentScript; any other object makes student null and the
        /// return throws.
        /// </summary>
        public static UnityEngine.Object CharacterAnim(GameObject obj)
        {
            // Some features of PoseMod requires the game to return an animation component.
            // You are not required to implement this command for mods which does not have any additional animation.
            StudentScript student = obj.GetComponent<StudentScript>();
            return student.CharacterAnimation;
        }

        public static UnityEngine.Object[] CharacterAnims(GameObject obj)
        {
            // Some features of PoseMod requires the game to return all animation clips from an animation component.
            StudentScript student = obj.GetComponent<StudentScript>();
            // The array is sized from GetClipCount, and the loop below fills it with one clip per
            // enumerated state.
            UnityEngine.Object[] clips = new UnityEngine.Object[student.CharacterAnimation.GetClipCount()];
            int index = 0;
            foreach (AnimationState state in student.CharacterAnimation)
            {
                clips[index++] = state.clip;
            }
            return clips;
        }

        //////////////////////////////
        // BASE COMMAND ENDS HERE   //
        //////////////////////////////

        // The commands here are useful commands regarding to kg_PoseMod.
        
        public static float YanSim_GetAtmosphere()
        {
            return SchoolGlobals.SchoolAtmosphere;
        }

        /// <summary>
        /// Writes the global value first, then asks the student manager to reapply it. Without that
        /// call the scene keeps showing the old atmosphere.
        /// </summary>
        public static void YanSim_SetAtmosphere(float value)
        {
            SchoolGlobals.SchoolAtmosphere = value;
            StudentManagerScript studentManager = GameObject.FindObjectOfType<StudentManagerScript>();
            studentManager.SetAtmosphere();
        }

        public static Component[] YanSim_GetStudents()
        {
            // Returns every active StudentScript in the scene. The array is empty when no students
            // are loaded.
            return GameObject.FindObjectsOfType<StudentScript>();
        }

        /// <summary>
        /// Renders one student into a 512x512 window. Update then saves the screen as a PNG named
        /// after the student and reloads the game.
        /// </summary>
        public class ObjPortrait : MonoBehaviour
        {
            public float PortraitTimer;
            public string PortraitStudName;

            public void CreateDefaultPortrait()
            {
                CreatePortrait(kg_PoseMod2.EditCharacter.GetComponent<StudentScript>(), "PortraitPose");
            }

            public void CreatePortrait(StudentScript student, string PoseName)
            {
                YandereScript yan = GameObject.FindObjectOfType<YandereScript>();
                // The window is forced square at 512 pixels so the saved screenshot matches the
                // 512x512 backdrop image.
                Screen.SetResolution(512, 512, false);
                yan.HeartCamera.enabled = false;
                // The HUD and the player's heart camera are hidden so only the student and
                // backdrop appear in the capture.
                GameObject.FindObjectOfType<DemonPortalScript>().HUD.active = false;
                kg_PoseMod2.CloseMenu();

                GameObject portraitScene = new GameObject("PortraitScene");
                // The portrait set is built 100 units above the origin, apart from the school
                // geometry.
                portraitScene.transform.position = new Vector3(0f, 100f, 0f);

                GameObject portraitSpot = new GameObject("PortraitSpot");
                GameObject portraitCamera = new GameObject("PortraitCamera");
                student.transform.localScale = Vector3.one;

                portraitSpot.transform.parent = portraitScene.transform;
                if (!student.Male)
                {
                    portraitSpot.transform.localPosition = Vector3.zero;
                }
                else
                {
                    // Male students sit 0.01 units lower than female students.
                    portraitSpot.transform.localPosition = new Vector3(0f, -0.01f, 0f);
                }

                portraitSpot.transform.localEulerAngles = Vector3.zero;

                portraitCamera.transform.parent = portraitScene.transform;
                // The camera stands 1.475 units up and 0.5 forward, turned 180 degrees to face the
                // spot. That frames the head at the orthographic size set below.
                portraitCamera.transform.localPosition = new Vector3(0f, 1.475f, 0.5f);
                portraitCamera.transform.localEulerAngles = new Vector3(0f, -180f, 0f);
                portraitCamera.AddComponent<Camera>();

                GameObject canvasObject = new GameObject("Canvas");
                canvasObject.AddComponent<Canvas>();
                Canvas canvas = canvasObject.GetComponent<Canvas>();
                canvasObject.transform.parent = portraitCamera.transform;
                // The canvas sits 1 unit from the camera, and the far clip is 2, so the backdrop
                // image renders behind the student.
                canvas.planeDistance = 1f;
                canvasObject.transform.localPosition = new Vector3(0f, 0f, 1f);
                canvas.renderMode = RenderMode.ScreenSpaceCamera;
                canvas.worldCamera = portraitCamera.GetComponent<Camera>();
                RawImage rawImage = new GameObject().AddComponent<RawImage>();
                rawImage.transform.parent = canvas.transform;
                Texture2D backdrop = new Texture2D(0, 0);
                // Reads Student_0.png from StreamingAssets/Portraits as the backdrop. The file
                // must exist, or ReadAllBytes throws.
                backdrop.LoadImage(File.ReadAllBytes(Application.streamingAssetsPath + "/Portraits/Student_0.png"));
                rawImage.texture = backdrop;
                rawImage.transform.localScale = Vector3.one;
                rawImage.transform.localPosition = Vector3.zero;
                rawImage.GetComponent<RectTransform>().sizeDelta = new Vector2(512f, 512f);
                rawImage.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 1f);
                rawImage.GetComponent<RectTransform>().localScale = Vector3.one;

                // The player's RPG camera is turned off so the portrait camera is the only one
                // rendering.
                GameObject.FindObjectOfType<YandereScript>().RPGCamera.gameObject.GetComponent<Camera>().enabled = false;

                Camera camera = portraitCamera.GetComponent<Camera>();
                camera.clearFlags = CameraClearFlags.SolidColor;
                camera.backgroundColor = new Color(0f, 0f, 0f);
                camera.orthographic = true;
                camera.orthographicSize = 0.235f;
                camera.farClipPlane = 2f;
                camera.nearClipPlane = 0.01f;
                camera.depth = -1f;

                // Movement, pathfinding and the current animation are stopped first, so nothing
                // pulls the student off the spot before the pose loads.
                student.Stop = true;
                student.ClubActivity = true;
                student.Pathfinding.canMove = false;
                student.Pathfinding.canSearch = false;
                student.CharacterAnimation.Stop();
                student.transform.position = portraitSpot.transform.position;
                student.transform.rotation = portraitSpot.transform.rotation;

                kg_PoseMod2.LoadPose(PoseName, student.gameObject);

                // The student's object name becomes the screenshot file name.
                PortraitStudName = student.name;
            }

            /// <summary>
            /// After 1.5 s the screenshot is requested on every frame until 1.65 s, giving the pose
            /// several frames to settle. After that the resolution returns to 1920x1080 and
            /// LoadingScene is loaded.
            /// </summary>
            public void Update()
            {
                PortraitTimer += Time.deltaTime;
                if (PortraitTimer >= 1.5f)
                {
                    ScreenCapture.CaptureScreenshot(Application.streamingAssetsPath + "/Portraits/" + PortraitStudName + ".png");
                    if (PortraitTimer >= 1.65f)
                    {
                        Screen.SetResolution(1920, 1080, false);
                        Application.LoadLevel("LoadingScene");
                    }
                }
            }
        }

    }

}
