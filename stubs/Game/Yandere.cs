// Stand-in for the game's scripts around the player (YandereScript) and the school systems the
// commands reach through her: clock, police, jukebox, debug menu, cameras, HUD, portal and
// notifications. Each method does the plain thing its name says, on the script's own state.
using System.Collections.Generic;
using UnityEngine;

public class YandereScript : MonoBehaviour
{
    public StudentManagerScript StudentManager;
    public PoliceScript Police;
    public JukeboxScript Jukebox;
    public DebugMenuScript TheDebugMenuScript;
    public ShoulderCameraScript ShoulderCamera;
    public Camera RPGCamera;
    public Camera HeartCamera;
    public UIPanel HUD;
    public CharacterController MyController;
    public GameObject Character;
    public Animation CharacterAnimation;
    public SkinnedMeshRenderer MyRenderer;
    public RiggedAccessoryAttacher PantyAttacher;
    public Transform Head;
    public Transform LeftEye;
    public Transform RightEye;
    public GameObject Barcode;
    public GameObject TornadoHair;
    public GameObject EasterEggMenu;
    public GameObject[] Hairstyles;
    public GameObject[] ClubAccessories;
    public WeaponScript EquippedWeapon;
    public Mesh NoTorsoMesh;
    public Mesh SchoolSwimsuit;
    public Mesh[] Uniforms;
    public Texture FaceTexture;
    public Texture NudePanties;
    public Texture SwimsuitTexture;
    public Texture[] CasualTextures;
    public Texture[] UniformTextures;
    public Material SlenderSkybox;
    public Material HatefulSkybox;
    public string IdleAnim = "f02_idle_00";
    public string WalkAnim = "f02_walk_00";
    public string RunAnim = "f02_run_00";
    public int Hairstyle = 1;
    public int Schoolwear = 1;
    public float Sanity = 100f;
    public bool SanityBased;
    public bool CanMove = true;
    public bool Punching;
    public bool Egg;

    /// <summary>
    /// Shows Hairstyles[Hairstyle] and hides the others.
    /// </summary>
    public void UpdateHair()
    {
        for (int i = 0; i < Hairstyles.Length; i++)
            Hairstyles[i].SetActive(i == Hairstyle);
    }

    public void EmptyHands()
    {
        EquippedWeapon = null;
    }
}

public class RiggedAccessoryAttacher : MonoBehaviour
{
    public SkinnedMeshRenderer newRenderer;
}

public class ShoulderCameraScript : MonoBehaviour
{
    public GameObject HeartbrokenCamera;
}

public class ClockScript : MonoBehaviour
{
    public Light MainLight;
    public string TimeText = "";
    public float PresentTime = 420f;
    public float HourTime = 7f;
    public bool StopTime;

    /// <summary>
    /// One game minute passes each second unless time is stopped; HourTime follows PresentTime.
    /// </summary>
    public void Update()
    {
        if (!StopTime)
            PresentTime += Time.deltaTime;
        HourTime = PresentTime / 60f;
    }
}

public class PoliceScript : MonoBehaviour
{
    public ClockScript Clock;
    public HeartbrokenScript Heartbroken;
}

public class HeartbrokenScript : MonoBehaviour
{
    public bool Exposed;
}

public class JukeboxScript : MonoBehaviour
{
    public float Volume = 0.25f;
    public float LastVolume;
    public float FadeSpeed;
    public bool GameOverPlaying;

    public void GameOver()
    {
        GameOverPlaying = true;
    }
}

public class DebugMenuScript : MonoBehaviour
{
    public Transform[] TeleportSpot;
    public ZoomScript Zoom;
    public int CensorUpdates;

    public void UpdateCensor()
    {
        CensorUpdates++;
    }
}

public class ZoomScript : MonoBehaviour
{
    public bool OverShoulder;
}

public class DemonPortalScript : MonoBehaviour
{
    public GameObject HUD;
}

public class ArmDetectorScript : MonoBehaviour
{
    public UILabel DemonSubtitle;
}

public class NotificationManagerScript : MonoBehaviour
{
    private Dictionary<NotificationType, string> NotificationMessages = new Dictionary<NotificationType, string>();
    public UILabel NotificationLabel;

    /// <summary>
    /// Shows the message stored for the type.
    /// </summary>
    public void DisplayNotification(NotificationType type)
    {
        NotificationLabel.text = NotificationMessages[type];
    }
}
