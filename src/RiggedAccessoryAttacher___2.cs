using UnityEngine;

namespace posemod_yanscmds
{
    /// <summary>
    /// Binds a rigged accessory to root's skeleton at Start: a new SkinnedMeshRenderer under root
    /// with the accessory's mesh, whose bones are root's transforms of the same names as the
    /// accessory's bones. The callers enable it once every field is filled.
    /// </summary>
    public class RiggedAccessoryAttacher___2 : MonoBehaviour
    {
        public GameObject root;
        public GameObject accessory;
        public Material[] accessoryMaterials;

        public string NewName;
        // Only riggedaccessoryattacher2 clears NameSet, so only its attacher renames.
        public bool NameSet=true;

        public void Start()
        {
            SkinnedMeshRenderer accessoryRenderer=accessory.GetComponentInChildren<SkinnedMeshRenderer>();
            Transform[] rootTransforms=root.GetComponentsInChildren<Transform>(true);

            GameObject attached=new GameObject(accessory.name);
            attached.transform.SetParent(root.transform, false);
            SkinnedMeshRenderer newRenderer=attached.AddComponent<SkinnedMeshRenderer>();
            newRenderer.sharedMesh=accessoryRenderer.sharedMesh;

            Transform[] bones=new Transform[accessoryRenderer.bones.Length];
            for (int i=0; i<bones.Length; i++)
                foreach (Transform t in rootTransforms)
                    if (t.name==accessoryRenderer.bones[i].name)
                    {
                        bones[i]=t;
                        break;
                    }
            newRenderer.bones=bones;
            newRenderer.materials=accessoryMaterials;

            if (!NameSet)
            {
                attached.name=NewName;
                NameSet=true;
            }
        }
    }
}
