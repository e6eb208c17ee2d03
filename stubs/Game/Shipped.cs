// Stand-in for what the game ships beside its own scripts: the widget types (UILabel, UISprite,
// UIPanel), pathfinding (AIPath, AstarPath) and bone physics (DynamicBone, JiggleBone). Each keeps
// what it is given.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f);
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public float fillAmount = 1f;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;
}

public class AstarPath : MonoBehaviour
{
    public int Scans;

    /// <summary>
    /// Rebuilds the graph; here only counted.
    /// </summary>
    public void Scan()
    {
        Scans++;
    }
}

public class DynamicBone : MonoBehaviour
{
    public Transform m_Root;
    public float m_Damping = 0.1f;
    public float m_Elasticity = 0.1f;
    public float m_Inert;
    public Vector3 m_Gravity;
}

public class JiggleBone : MonoBehaviour
{
    public float bDamping = 0.1f;
    public float bMass = 0.9f;
    public float bGravity = 0.75f;
    public float targetDistance = 2f;
}

namespace Pathfinding
{
    public class AIPath : MonoBehaviour
    {
        public Vector3 destination;
        public Transform target;
        public bool canMove = true;
        public bool canSearch = true;
        public float maxSpeed = 1f;
        public float speed = 1f;
    }
}
