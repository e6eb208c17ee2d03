// Stand-in for the posing tool's helper library (kgcorlib): reflection helpers, the search of a
// transform's descendants, and the tool's handles on the game's player, students and rooftop.
using System.Linq;
using System.Reflection;
using kgpmcmds;
using UnityEngine;

namespace kgcorlib
{
    public static class kgcorlib
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static bool IsValid(string text)
        {
            return !string.IsNullOrEmpty(text);
        }

        /// <summary>
        /// The first transform of that name at or below the one given.
        /// </summary>
        public static Transform FindSibling(Transform root, string name)
        {
            return root.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == name);
        }

        public static object GetFieldValue(this object obj, string field)
        {
            return obj.GetType().GetField(field, Members).GetValue(obj);
        }

        public static void EditField(this object obj, string field, object value)
        {
            obj.GetType().GetField(field, Members).SetValue(obj, value);
        }

        public static MethodInfo GetMethod(this object obj, string method)
        {
            return obj.GetType().GetMethod(method, Members);
        }

        public static void SetClipWeight(this Animation animation, string clip, float value)
        {
            animation[clip].weight = value;
        }

        public static void SetClipSpeed(this Animation animation, string clip, float value)
        {
            animation[clip].speed = value;
        }

        public static void SetClipWrap(this Animation animation, string clip, int value)
        {
            animation[clip].wrapMode = (WrapMode)value;
        }
    }

    public static class Generic
    {
        /// <summary>
        /// The character that the player controls.
        /// </summary>
        public static Character Player
        {
            get { return new Character { animation = YanSim.Yan.Script.CharacterAnimation }; }
        }

        /// <summary>
        /// A file under the tool's folder.
        /// </summary>
        public static string GetFile(string filename)
        {
            return kg_PoseMod2.Dir_PoseMod + filename;
        }

        /// <summary>
        /// Sets blend shape index (a number) of the skinned mesh of the object named person.
        /// </summary>
        public static void SetShape(string person, string index, float value)
        {
            GameObject.Find(person).GetComponentInChildren<SkinnedMeshRenderer>().SetBlendShapeWeight(int.Parse(index), value);
        }
    }

    public class Character
    {
        public Animation animation;
    }

    public static class YanSim
    {
        public static class Yan
        {
            public static YandereScript Script
            {
                get { return Object.FindObjectOfType<YandereScript>(); }
            }

            public static GameObject gameObject
            {
                get { return Script.gameObject; }
            }

            public static bool Visible
            {
                get { return Script.MyRenderer.enabled; }
                set { Script.MyRenderer.enabled = value; }
            }

            /// <summary>
            /// Puts back the mesh of her current Schoolwear.
            /// </summary>
            public static void SetUniform()
            {
                Script.MyRenderer.sharedMesh = Script.Uniforms[Script.Schoolwear];
            }
        }

        public static class Yan_RooftopScript
        {
            /// <summary>
            /// The rooftop's fence, found though it is hidden.
            /// </summary>
            public static GameObject Fence
            {
                get { return Resources.FindObjectsOfTypeAll<Transform>().First(t => t.name == "Fence").gameObject; }
            }
        }

        /// <summary>
        /// The tool's handle on a student: its textures and renderer, and its edit modes.
        /// </summary>
        public class Yan_Student
        {
            public readonly StudentScript Student;
            public bool EditMode;
            public bool EditMode2;

            public Yan_Student(StudentScript student)
            {
                Student = student;
            }

            public Texture CasualTexture
            {
                get { return Student.Cosmetic.CasualTexture; }
                set { Student.Cosmetic.CasualTexture = value; }
            }

            public Texture SocksTexture
            {
                get { return Student.Cosmetic.SocksTexture; }
                set { Student.Cosmetic.SocksTexture = value; }
            }

            public Texture UniformTexture
            {
                get { return Student.Cosmetic.UniformTexture; }
                set { Student.Cosmetic.UniformTexture = value; }
            }

            public bool Indoors
            {
                get { return Student.Indoors; }
            }

            public SkinnedMeshRenderer renderer
            {
                get { return Student.MyRenderer; }
            }

            public void SetTheUniform()
            {
                if (Student.Male)
                    Student.Cosmetic.SetMaleUniform();
                else
                    Student.Cosmetic.SetFemaleUniform();
            }
        }
    }
}
