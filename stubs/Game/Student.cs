// Stand-in for the game's student scripts (StudentScript, CosmeticScript, the student manager
// and its JSON) and the props the commands reach: prompts, doors, weapons and outlines. Each method
// does the plain thing its name says, on the script's own state.
using Pathfinding;
using UnityEngine;

public class StudentScript : MonoBehaviour
{
    public JsonScript JSON;
    public CosmeticScript Cosmetic;
    public PromptScript Prompt;
    public AIPath Pathfinding;
    public ShoeRemovalScript ShoeRemoval;
    public ReputationScript Reputation;
    public WitnessCameraScript WitnessCamera;
    public SubtitleScript Subtitle;
    public CountdownScript Countdown;
    public PoliceScript Police;
    public GameObject ChaseCamera;
    public Animation CharacterAnimation;
    public SkinnedMeshRenderer MyRenderer;
    public Transform Head;
    public Transform CurrentDestination;
    public Transform[] Destinations;
    public ScheduleBlock[] ScheduleBlocks;
    public OutlineScript[] Outlines;
    public StudentScript FollowTarget;
    public GameObject OccultBook;
    public GameObject Armband;
    public GameObject Bento;
    public GameObject SmartPhone;
    public GameObject Pen;
    public Mesh SchoolSwimsuit;
    public Mesh JudoGiMesh;
    public Texture SwimsuitTexture;
    public Texture JudoGiTexture;
    public string Name;
    public string IdleAnim;
    public string WalkAnim;
    public string RunAnim;
    public string RelaxAnim;
    public string PatrolAnim;
    public string SitAnim;
    public string ShoveAnim;
    public string SprayAnim;
    public string ClubAnim;
    public string PeekAnim;
    public string BrokenAnim;
    public string BrokenSitAnim;
    public string BrokenWalkAnim;
    public string BulliedIdleAnim;
    public string BulliedWalkAnim;
    public string[] CameraAnims = new string[4];
    public string[] SocialAnims = new string[4];
    public PersonaType Persona;
    public ClubType Club;
    public StudentWitnessType Witnessed;
    public int StudentID;
    public int Crush;
    public int Phase = 1;
    public int Schoolwear = 1;
    public int MurderReaction;
    public int MurdersWitnessed;
    public float VisionDistance = 10f;
    public float PhotoPatience;
    public bool Male;
    public bool Teacher;
    public bool Indoors;
    public bool Routine = true;
    public bool Stop;
    public bool ClubActivity;
    public bool Private;
    public bool CanTalk = true;
    public bool InEvent;
    public bool Pushable;
    public bool Drownable;
    public bool Fleeing;
    public bool Alarmed;
    public bool WitnessedMurder;
    public bool CameraReacting;
    public bool Ragdoll;

    public int ID
    {
        get { return StudentID; }
    }

    /// <summary>
    /// Rebuilds Destinations from the schedule blocks' destination names, by the scene's objects
    /// of those names.
    /// </summary>
    public void GetDestinations()
    {
        Destinations = new Transform[ScheduleBlocks.Length];
        for (int i = 0; i < ScheduleBlocks.Length; i++)
            Destinations[i] = GameObject.Find(ScheduleBlocks[i].destination)?.transform;
    }

    public void BecomeRagdoll()
    {
        Ragdoll = true;
    }

    /// <summary>
    /// Schoolwear 2 is the swimsuit; the others are the cosmetic's uniform meshes.
    /// </summary>
    public void ChangeSchoolwear()
    {
        if (Schoolwear == 2)
        {
            MyRenderer.sharedMesh = SchoolSwimsuit;
            MyRenderer.materials[0].mainTexture = SwimsuitTexture;
        }
        else
            MyRenderer.sharedMesh = Male ? Cosmetic.MaleUniforms[Schoolwear] : Cosmetic.FemaleUniforms[Schoolwear];
    }
}

public class ScheduleBlock
{
    public string destination;
    public string action;
}

public class CosmeticScript : MonoBehaviour
{
    public TextureManagerScript TextureManager;
    public SkinnedMeshRenderer MyRenderer;
    public Renderer HairRenderer;
    public Renderer LeftEyeRenderer;
    public Renderer RightEyeRenderer;
    public GameObject[] MaleHair;
    public GameObject[] FemaleHair;
    public GameObject[] TeacherHair;
    public Renderer[] MaleHairRenderers;
    public Renderer[] FemaleHairRenderers;
    public Renderer[] TeacherHairRenderers;
    public GameObject[] LeftStockings;
    public GameObject[] RightStockings;
    public Mesh[] MaleUniforms;
    public Mesh[] FemaleUniforms;
    public Material[] NurseMaterials;
    public Texture FaceTexture;
    public Texture DefaultFaceTexture;
    public Texture BlackFace;
    public Texture CoachFaceTexture;
    public Texture TeacherBodyTexture;
    public Texture UniformTexture;
    public Texture CasualTexture;
    public Texture SocksTexture;
    public Texture MyStockings;
    public Texture[] FaceTextures;
    public Texture[] MaleUniformTextures;
    public Texture[] MaleCasualTextures;
    public Texture[] MaleSocksTextures;
    public Texture[] FemaleUniformTextures;
    public Texture[] FemaleCasualTextures;
    public Texture[] FemaleSocksTextures;
    public Texture[] GanguroUniformTextures;
    public Texture[] GanguroCasualTextures;
    public Texture[] GanguroSocksTextures;
    public Texture[] ForeheadTextures;
    public Texture[] EyeTextures;
    public Texture[] CheekTextures;
    public Texture[] NoseTextures;
    public Texture[] MouthTextures;
    public ClubType Club;
    public int StudentID;
    public int Hairstyle = 1;
    public int SkinColor;
    public int FaceID;
    public bool Male;
    public bool Teacher;
    public bool CustomHair;

    /// <summary>
    /// The male body takes the uniform texture on materials 0 and 2 and the face on 1.
    /// </summary>
    public void SetMaleUniform()
    {
        MyRenderer.materials[0].mainTexture = UniformTexture;
        MyRenderer.materials[1].mainTexture = FaceTexture;
        MyRenderer.materials[2].mainTexture = UniformTexture;
    }

    /// <summary>
    /// The female body takes the uniform texture on materials 0 and 1 and the face on 2.
    /// </summary>
    public void SetFemaleUniform()
    {
        MyRenderer.materials[0].mainTexture = UniformTexture;
        MyRenderer.materials[1].mainTexture = UniformTexture;
        MyRenderer.materials[2].mainTexture = FaceTexture;
    }
}

public class TextureManagerScript : MonoBehaviour
{
    /// <summary>
    /// A new texture as large as the larger input, named after both.
    /// </summary>
    public Texture2D MergeTextures(Texture2D BackgroundTex, Texture2D TopTex)
    {
        // No pixels are copied, so the result is a blank texture, whereas the game's merge draws
        // TopTex over BackgroundTex.
        return new Texture2D(System.Math.Max(BackgroundTex.width, TopTex.width), System.Math.Max(BackgroundTex.height, TopTex.height)) { name = BackgroundTex.name + "+" + TopTex.name };
    }
}

public class StudentManagerScript : MonoBehaviour
{
    public JsonScript JSON;
    public GameObject StudentChan;
    public GameObject StudentKun;
    public StudentScript[] Students;
    public int SpawnID;
    public float Atmosphere;

    /// <summary>
    /// Applies SchoolGlobals.SchoolAtmosphere to the school.
    /// </summary>
    public void SetAtmosphere()
    {
        Atmosphere = SchoolGlobals.SchoolAtmosphere;
    }

    /// <summary>
    /// Makes the student of that JSON entry, with its name, into Students[index].
    /// </summary>
    public void SpawnStudent(int index)
    {
        // Always builds a female, non-teacher student at (index, 0, 2), whatever the JSON entry
        // holds, whereas the game instantiates its StudentChan or StudentKun template according to
        // the entry.
        Students[index] = SchoolScene.CreateStudent(this, index, false, false, JSON.Students[index].club, new Vector3(index, 0f, 2f));
    }
}

public class JsonScript : MonoBehaviour
{
    public StudentJson[] Students;
}

public class StudentJson
{
    public string Name;
    public PersonaType Persona;
    public int Seat;
    public int Class;
    public int Strength;
    public ClubType club;
    public string info;
    public int crush;
}

public class PromptScript : MonoBehaviour
{
    public UILabel[] Label;
    public UISprite[] Circle;
    public bool[] HideButton;
    public bool[] AcceptingInput;
    public bool[] ButtonActive;
    public PromptOwnerType OwnerType;
    public bool DisableAtStart;
    public bool Hidden;

    /// <summary>
    /// A prompt set to be disabled at start hides and turns itself off.
    /// </summary>
    private void Awake()
    {
        if (DisableAtStart)
        {
            Hide();
            enabled = false;
        }
    }

    public void Hide()
    {
        Hidden = true;
    }
}

public class DoorScript : MonoBehaviour
{
    public PromptScript Prompt;
    public StudentScript Student;
    public bool Open;

    public void OpenDoor()
    {
        Open = true;
    }
}

public class WeaponScript : MonoBehaviour
{
    public PromptScript Prompt;
    public string Name;

    /// <summary>
    /// Writes the weapon's name into its prompt's pick-up label.
    /// </summary>
    public void UpdateLabel()
    {
        Prompt.Label[3].text = "     " + Name;
    }
}

public class SpyScript : MonoBehaviour
{
    public bool Spying = true;

    public void End()
    {
        Spying = false;
    }
}

public class ShoeRemovalScript : MonoBehaviour
{
    public StudentScript Student;

    public void Start()
    {
        Student = GetComponent<StudentScript>();
    }

    /// <summary>
    /// The student now wears indoor shoes.
    /// </summary>
    public void PutOnShoes()
    {
        Student.Indoors = true;
    }
}

public class ReputationScript : MonoBehaviour
{
    public float Reputation;
    public float PendingRep;
}

public class WitnessCameraScript : MonoBehaviour
{
    public Camera MyCamera;
    public bool Show;
}

public class SubtitleScript : MonoBehaviour
{
    public SubtitleType CurrentType;

    public void UpdateLabel(SubtitleType subtitleType, int type, float duration)
    {
        // Only the subtitle type is kept, the type and duration arguments are ignored and no text
        // is shown, whereas the game's version shows a spoken line for that duration.
        CurrentType = subtitleType;
    }
}

public class CountdownScript : MonoBehaviour
{
}

public class OutlineScript : MonoBehaviour
{
    public Color color;
}
