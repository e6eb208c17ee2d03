using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using kgcorlib;
using kgpmcmds;
using posemod_yanscmds;
using UnityEngine;

namespace example
{
    /// <summary>
    /// Does the posing tool's part and no more: loads the school scene stand-in, calls the hooks,
    /// starts the command set and runs the cutscene file named on the command line, one command a
    /// line, stepping one frame after each.
    /// </summary>
    public static class Program
    {
        private const float FrameTime = 0.05f;
        private static posemod_commands_yan Commands;

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("usage: dotnet run --project example -- CUTSCENE_FILE");
                return 2;
            }

            SchoolScene.Load();
            Application.streamingAssetsPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(args[0])), "StreamingAssets");
            Console.WriteLine("ThisGameName: " + PoseModChan.ThisGameName());
            PoseModChan.OnGameStart();
            PoseModChan.OnSceneOpen_SchoolScene();

            Commands = new GameObject("PoseModCommands").AddComponent<posemod_commands_yan>();
            Commands.ThisCutscene = new PoseModCommands { _Tex = new Texture2D(512, 512) { name = "Tex" }, _Tex2 = new Texture2D(512, 512) { name = "Tex2" } };
            Commands.OnRun();

            foreach (string line in File.ReadAllLines(args[0]).Select(l => l.Trim()).Where(l => l != "" && !l.StartsWith("#")))
            {
                List<string> words = Split(line);
                Console.WriteLine("> " + line);
                try
                {
                    if (words[0] == "wait")
                    {
                        for (float t = 0f; t < Parse<float>(words[1]); t += FrameTime)
                            Scene.Step(FrameTime);
                        Console.WriteLine("  waited");
                        continue;
                    }
                    if (words[0] == "press")
                    {
                        Input.Press(words[1]);
                        Console.WriteLine("  pressed");
                    }
                    else
                        Console.WriteLine("  = " + Show(Run(words[0], words.Skip(1).ToArray())));
                }
                catch (Exception e)
                {
                    Exception error = e is TargetInvocationException ? e.InnerException : e;
                    Console.WriteLine("  ! " + error.GetType().Name + ": " + error.Message);
                }
                Scene.Step(FrameTime);
            }
            Console.WriteLine("The tool was asked to start: [" + string.Join(", ", kg_PoseMod2.StartedCutscenes) + "]");
            return 0;
        }

        /// <summary>
        /// Invokes the method of that name whose parameters the arguments fit, on the command set,
        /// on PoseModChan, or on a new PoseModChan.ObjPortrait as the tool adds one. A line naming
        /// a field of the tool's cutscene or of kg_PoseMod2 sets it, as the tool hands things in.
        /// </summary>
        private static object Run(string name, string[] args)
        {
            Type[] types = { typeof(posemod_commands_yan), typeof(PoseModChan), typeof(PoseModChan.ObjPortrait) };
            foreach (MethodInfo method in types.SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly)))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name != name || parameters.Length != args.Length)
                    continue;
                object[] values = new object[args.Length];
                try
                {
                    for (int i = 0; i < args.Length; i++)
                        values[i] = Convert(args[i], parameters[i].ParameterType);
                }
                catch (FormatException)
                {
                    continue;
                }
                object target = method.IsStatic ? null : method.DeclaringType == typeof(posemod_commands_yan) ? (object)Commands : new GameObject("Portrait").AddComponent<PoseModChan.ObjPortrait>();
                return method.Invoke(target, values);
            }

            FieldInfo field = typeof(PoseModCommands).GetField(name) ?? typeof(kg_PoseMod2).GetField(name);
            if (field == null || args.Length != 1)
                throw new MissingMethodException("no command " + name + " fits these arguments");
            field.SetValue(field.IsStatic ? null : Commands.ThisCutscene, Convert(args[0], field.FieldType));
            return null;
        }

        /// <summary>
        /// Whole and decimal numbers, true/false, text, x,y,z for a Vector3, r,g,b or r,g,b,a for
        /// a Color, a GameObject by name, a student by its name (kg:NAME or NAME for the tool's
        /// Yan_Student). Anything else does not fit.
        /// </summary>
        private static object Convert(string text, Type type)
        {
            if (type == typeof(string))
                return text;
            if (type == typeof(int) || type == typeof(float) || type == typeof(bool))
                return type == typeof(int) ? Parse<int>(text) : type == typeof(float) ? Parse<float>(text) : (object)Parse<bool>(text);
            float[] n = type == typeof(Vector3) || type == typeof(Color) ? text.Split(',').Select(Parse<float>).ToArray() : null;
            if (type == typeof(Vector3) && n.Length == 3)
                return new Vector3(n[0], n[1], n[2]);
            if (type == typeof(Color) && (n.Length == 3 || n.Length == 4))
                return new Color(n[0], n[1], n[2], n.Length == 4 ? n[3] : 1f);
            if (type == typeof(GameObject))
                return Resources.FindObjectsOfTypeAll<Transform>().FirstOrDefault(t => t.name == text)?.gameObject ?? throw new FormatException();
            if (type == typeof(YanSim.Yan_Student))
                return new YanSim.Yan_Student((StudentScript)Convert(text.StartsWith("kg:") ? text.Substring(3) : text, typeof(StudentScript)));
            if (type == typeof(StudentScript))
                return Resources.FindObjectsOfTypeAll<StudentScript>().FirstOrDefault(s => s.name == text || s.Name == text) ?? throw new FormatException();
            throw new FormatException();
        }

        private static T Parse<T>(string text)
        {
            try
            {
                return (T)System.Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (InvalidCastException)
            {
                throw new FormatException();
            }
        }

        private static string Show(object value)
        {
            if (value is UnityEngine.Object o)
                return o.name;
            if (value is System.Collections.IEnumerable list && !(value is string))
                return "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
            return value?.ToString() ?? "ok";
        }

        /// <summary>
        /// Words split at spaces; double quotes hold text with spaces.
        /// </summary>
        private static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            foreach (string part in line.Split('"').Select((p, i) => i % 2 == 1 ? "\"" + p : p))
                if (part.StartsWith("\""))
                    words.Add(part.Substring(1));
                else
                    words.AddRange(part.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            return words;
        }
    }
}
