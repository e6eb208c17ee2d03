// Stand-in for the game's school scene: builds, in the engine stand-in's one scene, what the
// commands look up. Tests and the example load it; there is nothing to draw.
using Pathfinding;
using UnityEngine;

public static class SchoolScene
{
    /// <summary>
    /// The places that the students' schedule blocks name, with their positions.
    /// </summary>
    private static readonly string[] Spots = { "Entrance", "Lockers", "Classroom", "Club" };

    /// <summary>
    /// Builds the scene from code in a single call instead of loading the game's authored scene,
    /// and makes only students 1 to 3, so Students[0] and Students[4] stay null until SpawnStudent
    /// fills them.
    /// </summary>
    public static void Load()
    {
        Application.LoadLevel("SchoolScene");
        for (int i = 0; i < Spots.Length; i++)
            new GameObject(Spots[i]).transform.position = new Vector3(i * 10f, 0f, 20f);

        new GameObject("Fence").transform.position = new Vector3(0f, 12f, 30f);
        GameObject mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
        Camera rpgCamera = mainCamera.AddComponent<Camera>();
        ShoulderCameraScript shoulder = mainCamera.AddComponent<ShoulderCameraScript>();
        shoulder.HeartbrokenCamera = Child("HeartbrokenCamera", mainCamera.transform);
        shoulder.HeartbrokenCamera.SetActive(false);

        ClockScript clock = new GameObject("Clock").AddComponent<ClockScript>();
        clock.MainLight = new GameObject("Sun").AddComponent<Light>();
        PoliceScript police = new GameObject("Police").AddComponent<PoliceScript>();
        police.Clock = clock;
        police.Heartbroken = new GameObject("Heartbroken").AddComponent<HeartbrokenScript>();

        DebugMenuScript debugMenu = new GameObject("DebugMenu").AddComponent<DebugMenuScript>();
        debugMenu.TeleportSpot = new Transform[3];
        for (int i = 0; i < 3; i++)
            debugMenu.TeleportSpot[i] = Child("TeleportSpot" + i, debugMenu.transform).transform;
        debugMenu.Zoom = mainCamera.AddComponent<ZoomScript>();

        GameObject uiRoot = new GameObject("UI Root");
        new GameObject("DemonPortal").AddComponent<DemonPortalScript>().HUD = Child("PortalHUD", uiRoot.transform);
        new GameObject("ArmDetector").AddComponent<ArmDetectorScript>().DemonSubtitle = Child("DemonSubtitle", uiRoot.transform).AddComponent<UILabel>();
        Child("EventSubtitle", uiRoot.transform).AddComponent<UILabel>().transform.localPosition = new Vector3(0f, -400f, 0f);
        NotificationManagerScript notifications = new GameObject("NotificationManager").AddComponent<NotificationManagerScript>();
        notifications.NotificationLabel = Child("NotificationLabel", uiRoot.transform).AddComponent<UILabel>();
        new GameObject("AstarPath").AddComponent<AstarPath>();
        new GameObject("Spy").AddComponent<SpyScript>();
        JukeboxScript jukebox = new GameObject("Jukebox").AddComponent<JukeboxScript>();

        DoorScript door = new GameObject("Door").AddComponent<DoorScript>();
        door.transform.position = new Vector3(10f, 0f, 5f);
        door.Prompt = CreatePrompt(door.gameObject, PromptOwnerType.Door);
        WeaponScript weapon = new GameObject("Knife").AddComponent<WeaponScript>();
        weapon.Name = "Knife";
        weapon.Prompt = CreatePrompt(weapon.gameObject, PromptOwnerType.Weapon);
        CreatePrompt(new GameObject("Locker"), PromptOwnerType.Undefined).DisableAtStart = true;

        GameObject manager = new GameObject("StudentManager");
        StudentManagerScript students = manager.AddComponent<StudentManagerScript>();
        manager.AddComponent<TextureManagerScript>();
        students.JSON = new GameObject("JSON").AddComponent<JsonScript>();
        students.JSON.Students = new StudentJson[5];
        for (int i = 0; i < 5; i++)
            students.JSON.Students[i] = new StudentJson { Name = "Student " + i, Seat = i, Class = 11, Strength = 1, club = ClubType.None };
        students.StudentChan = Child("StudentChan", manager.transform);
        Child("PonytailHair", students.StudentChan.transform);
        students.StudentKun = Child("StudentKun", manager.transform);
        Child("SpikyHair", students.StudentKun.transform);
        students.StudentChan.SetActive(false);
        students.StudentKun.SetActive(false);

        YandereScript yan = CreateYandere();
        yan.StudentManager = students;
        yan.Police = police;
        yan.Jukebox = jukebox;
        yan.TheDebugMenuScript = debugMenu;
        yan.ShoulderCamera = shoulder;
        yan.RPGCamera = rpgCamera;
        yan.EquippedWeapon = weapon;
        yan.HUD = Child("YanHUD", uiRoot.transform).AddComponent<UIPanel>();

        students.Students = new StudentScript[5];
        students.Students[1] = CreateStudent(students, 1, false, false, ClubType.Occult, new Vector3(1f, 0f, 2f));
        students.Students[2] = CreateStudent(students, 2, true, false, ClubType.Art, new Vector3(2f, 0f, 2f));
        students.Students[3] = CreateStudent(students, 3, false, true, ClubType.Teacher, new Vector3(3f, 0f, 2f));
    }

    private static YandereScript CreateYandere()
    {
        GameObject go = new GameObject("Yandere");
        YandereScript yan = go.AddComponent<YandereScript>();
        yan.MyController = go.AddComponent<CharacterController>();
        yan.Character = Child("Character", go.transform);
        yan.CharacterAnimation = AddAnimation(yan.Character, "f02_idle_00", "f02_walk_00", "f02_run_00", "f02_down_22");
        Transform spine = Child("Spine", yan.Character.transform).transform;
        Child("LeftBreastRENAMED", spine);
        Child("RightBreastRENAMED", spine);
        yan.Head = Child("Head", spine).transform;
        yan.LeftEye = Child("LeftEye", yan.Head).transform;
        yan.RightEye = Child("RightEye", yan.Head).transform;
        yan.Hairstyles = new GameObject[3];
        string[] hairs = { "NoHair", "Ponytail", "Twintails" };
        for (int i = 0; i < hairs.Length; i++)
        {
            yan.Hairstyles[i] = Child(hairs[i], yan.Head);
            AddRenderer<Renderer>(yan.Hairstyles[i], 1);
        }
        yan.UpdateHair();
        Transform hand = Child("RightHand", spine).transform;
        yan.ClubAccessories = new GameObject[] { Child("Scarf", hand), Child("Mask", hand) };
        foreach (GameObject accessory in yan.ClubAccessories)
            accessory.SetActive(false);
        yan.TornadoHair = Child("TornadoHair", yan.Head);
        yan.TornadoHair.layer = 13;
        yan.Barcode = Child("Barcode", go.transform);
        yan.EasterEggMenu = Child("EasterEggMenu", go.transform);
        yan.MyRenderer = AddRenderer<SkinnedMeshRenderer>(Child("YandereBody", go.transform), 3);
        yan.MyRenderer.gameObject.layer = 13;
        yan.Uniforms = new Mesh[] { new Mesh { name = "Nude" }, new Mesh { name = "Uniform" }, new Mesh { name = "Swimsuit" }, new Mesh { name = "Gym" } };
        yan.MyRenderer.sharedMesh = yan.Uniforms[1];
        yan.PantyAttacher = Child("Panties", go.transform).AddComponent<RiggedAccessoryAttacher>();
        yan.PantyAttacher.newRenderer = AddRenderer<SkinnedMeshRenderer>(yan.PantyAttacher.gameObject, 1);
        yan.HeartCamera = Child("HeartCamera", go.transform).AddComponent<Camera>();
        yan.NoTorsoMesh = new Mesh { name = "NoTorso" };
        yan.SchoolSwimsuit = new Mesh { name = "SchoolSwimsuit" };
        yan.FaceTexture = new Texture2D(256, 256) { name = "YandereFace" };
        yan.NudePanties = new Texture2D(256, 256) { name = "NudePanties" };
        yan.SwimsuitTexture = new Texture2D(256, 256) { name = "Swimsuit" };
        yan.CasualTextures = new Texture[4];
        yan.UniformTextures = new Texture[4];
        yan.SlenderSkybox = new Material { name = "SlenderSkybox" };
        yan.HatefulSkybox = new Material { name = "HatefulSkybox" };
        return yan;
    }

    /// <summary>
    /// A student with its body, hair sets, eyes, props, prompt, pathfinding and schedule, at the
    /// JSON entry of its ID.
    /// </summary>
    public static StudentScript CreateStudent(StudentManagerScript manager, int id, bool male, bool teacher, ClubType club, Vector3 position)
    {
        GameObject go = new GameObject("Student_" + id);
        go.transform.position = position;
        StudentScript student = go.AddComponent<StudentScript>();
        StudentJson json = manager.JSON.Students[id];
        student.JSON = manager.JSON;
        student.StudentID = id;
        student.Name = json.Name;
        student.Persona = json.Persona;
        student.Club = club;
        student.Crush = json.crush;
        student.Male = male;
        student.Teacher = teacher;
        student.Police = Object.FindObjectOfType<PoliceScript>();
        student.IdleAnim = "f02_idle_00";
        student.WalkAnim = "f02_walk_00";
        student.RunAnim = "f02_run_00";

        GameObject character = Child("Character", go.transform);
        student.CharacterAnimation = AddAnimation(character, "f02_idle_00", "f02_walk_00", "f02_run_00", "f02_sit_00", "f02_wave_00");
        student.Head = Child("Head", Child("Spine", character.transform).transform).transform;
        Child("RightHand", student.Head.parent);
        student.MyRenderer = AddRenderer<SkinnedMeshRenderer>(Child("Body", go.transform), 3);
        student.OccultBook = Child("OccultBook", go.transform);
        student.Armband = Child("Armband", go.transform);
        student.Bento = Child("Bento", go.transform);
        student.SmartPhone = Child("SmartPhone", go.transform);
        student.Pen = Child("Pen", go.transform);
        student.ChaseCamera = Child("ChaseCamera", go.transform);
        student.Countdown = Child("Countdown", go.transform).AddComponent<CountdownScript>();
        student.Subtitle = Child("Subtitle", go.transform).AddComponent<SubtitleScript>();
        student.WitnessCamera = Child("WitnessCamera", go.transform).AddComponent<WitnessCameraScript>();
        student.WitnessCamera.MyCamera = student.WitnessCamera.gameObject.AddComponent<Camera>();
        student.WitnessCamera.MyCamera.enabled = false;
        student.Reputation = go.AddComponent<ReputationScript>();
        student.ShoeRemoval = go.AddComponent<ShoeRemovalScript>();
        student.Pathfinding = go.AddComponent<AIPath>();
        student.Prompt = CreatePrompt(Child("Prompt", go.transform), PromptOwnerType.Person);
        student.Outlines = new OutlineScript[] { student.MyRenderer.gameObject.AddComponent<OutlineScript>() };
        student.JudoGiMesh = new Mesh { name = "JudoGi" };
        student.JudoGiTexture = new Texture2D(256, 256) { name = "JudoGi" };

        student.ScheduleBlocks = new ScheduleBlock[Spots.Length];
        for (int i = 0; i < Spots.Length; i++)
            student.ScheduleBlocks[i] = new ScheduleBlock { destination = Spots[i], action = "Stand" };
        student.GetDestinations();
        student.CurrentDestination = student.Destinations[student.Phase];
        student.Pathfinding.target = student.CurrentDestination;

        CosmeticScript cosmetic = go.AddComponent<CosmeticScript>();
        student.Cosmetic = cosmetic;
        cosmetic.TextureManager = Object.FindObjectOfType<TextureManagerScript>();
        cosmetic.MyRenderer = student.MyRenderer;
        cosmetic.StudentID = id;
        cosmetic.Club = club;
        cosmetic.Male = male;
        cosmetic.Teacher = teacher;
        cosmetic.MaleHair = HairSet("MaleHair", student.Head, out cosmetic.MaleHairRenderers);
        cosmetic.FemaleHair = HairSet("FemaleHair", student.Head, out cosmetic.FemaleHairRenderers);
        cosmetic.TeacherHair = HairSet("TeacherHair", student.Head, out cosmetic.TeacherHairRenderers);
        GameObject[] shown = male ? cosmetic.MaleHair : teacher ? cosmetic.TeacherHair : cosmetic.FemaleHair;
        shown[cosmetic.Hairstyle].SetActive(true);
        cosmetic.HairRenderer = shown[cosmetic.Hairstyle].GetComponent<Renderer>();
        cosmetic.LeftEyeRenderer = AddRenderer<Renderer>(Child("LeftEye", student.Head), 1);
        cosmetic.RightEyeRenderer = AddRenderer<Renderer>(Child("RightEye", student.Head), 1);
        cosmetic.LeftStockings = new GameObject[] { Child("LeftStocking", go.transform) };
        cosmetic.RightStockings = new GameObject[] { Child("RightStocking", go.transform) };
        cosmetic.MaleUniforms = new Mesh[] { new Mesh(), new Mesh { name = "MaleUniform1" }, new Mesh(), new Mesh { name = "MaleUniform3" } };
        cosmetic.FemaleUniforms = new Mesh[] { new Mesh(), new Mesh { name = "FemaleUniform1" }, new Mesh(), new Mesh { name = "FemaleUniform3" } };
        cosmetic.NurseMaterials = new Material[5];
        for (int i = 0; i < 5; i++)
            cosmetic.NurseMaterials[i] = new Material();
        cosmetic.FaceTexture = new Texture2D(256, 256) { name = "Face" + id };
        cosmetic.UniformTexture = new Texture2D(256, 256) { name = "Uniform" + id };
        cosmetic.FaceTextures = new Texture[3];
        cosmetic.MaleUniformTextures = new Texture[8];
        cosmetic.MaleCasualTextures = new Texture[8];
        cosmetic.MaleSocksTextures = new Texture[8];
        cosmetic.FemaleUniformTextures = new Texture[8];
        cosmetic.FemaleCasualTextures = new Texture[8];
        cosmetic.FemaleSocksTextures = new Texture[8];
        cosmetic.GanguroUniformTextures = new Texture[8];
        cosmetic.GanguroCasualTextures = new Texture[8];
        cosmetic.GanguroSocksTextures = new Texture[8];
        cosmetic.ForeheadTextures = new Texture[3];
        cosmetic.EyeTextures = new Texture[3];
        cosmetic.CheekTextures = new Texture[3];
        cosmetic.NoseTextures = new Texture[3];
        cosmetic.MouthTextures = new Texture[3];
        if (male)
            cosmetic.SetMaleUniform();
        else
            cosmetic.SetFemaleUniform();
        return student;
    }

    private static GameObject[] HairSet(string name, Transform head, out Renderer[] renderers)
    {
        GameObject[] set = new GameObject[3];
        renderers = new Renderer[3];
        for (int i = 0; i < 3; i++)
        {
            set[i] = Child(name + i, head);
            renderers[i] = AddRenderer<Renderer>(set[i], 1);
            set[i].SetActive(false);
        }
        return set;
    }

    /// <summary>
    /// A prompt with four labels and four circles, owned by the object given.
    /// </summary>
    private static PromptScript CreatePrompt(GameObject owner, PromptOwnerType ownerType)
    {
        PromptScript prompt = owner.AddComponent<PromptScript>();
        prompt.OwnerType = ownerType;
        prompt.Label = new UILabel[4];
        prompt.Circle = new UISprite[4];
        for (int i = 0; i < 4; i++)
        {
            prompt.Label[i] = Child("Label" + i, owner.transform).AddComponent<UILabel>();
            prompt.Circle[i] = Child("Circle" + i, owner.transform).AddComponent<UISprite>();
        }
        prompt.HideButton = new bool[4];
        prompt.AcceptingInput = new bool[4];
        prompt.ButtonActive = new bool[4];
        return prompt;
    }

    private static Animation AddAnimation(GameObject go, params string[] clips)
    {
        Animation animation = go.AddComponent<Animation>();
        foreach (string clip in clips)
            animation.AddClip(new AnimationClip { name = clip }, clip);
        return animation;
    }

    private static T AddRenderer<T>(GameObject go, int materials) where T : Renderer
    {
        T renderer = go.AddComponent<T>();
        renderer.materials = new Material[materials];
        for (int i = 0; i < materials; i++)
            renderer.materials[i] = new Material();
        return renderer;
    }

    private static GameObject Child(string name, Transform parent)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }
}
