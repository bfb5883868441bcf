// The example player's commands: the engine's input, nothing game-specific.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace ExamplePlayer
{
    public static class Commands
    {
        // Runs one command, then one frame (quit and show excepted), and returns what it prints.
        public static string Run(string line)
        {
            string[] parts = line.Split(new[] { ' ' }, 2);
            string verb = parts[0], arg = parts.Length > 1 ? parts[1].Trim() : "";
            string output = "";
            switch (verb)
            {
                case "show": return Show();
                case "quit": Engine.QuitRequested = true; return "";
                case "wait": Engine.Wait(float.Parse(arg, CultureInfo.InvariantCulture)); return "";
                case "load": Engine.RequestLoad(int.TryParse(arg, out int index) ? Scenes.Names[index] : arg); break;
                case "key": Engine.KeysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), arg)); break;
                case "gui": Engine.GuiPress = arg; break;
                case "click": Engine.RunOnMainThread(() => output = Click(arg)); break;
                case "call": Engine.RunOnMainThread(() => output = Call(arg)); break;
                default: return "unknown command: " + verb;
            }
            Engine.Step();
            return output;
        }

        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("scene: " + Engine.LoadedLevelName + " (" + Engine.LoadedLevel + ")");
            foreach (GameObject go in Engine.Objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (UILabel label in go.GetComponents<UILabel>())
                    if (label.enabled && label.text.Length > 0)
                        sb.AppendLine("label  " + Engine.PathOf(go.transform) + ": " + label.text.Replace("\n", "\\n"));
                foreach (UISprite sprite in go.GetComponents<UISprite>())
                    if (sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
                        sb.AppendLine("sprite " + Engine.PathOf(go.transform) + ": " + sprite.spriteName);
            }
            foreach (string text in Engine.GuiLabels) sb.AppendLine("gui label: " + text);
            foreach (string text in Engine.GuiButtons) sb.AppendLine("gui button: [" + text + "]");
            return sb.ToString().TrimEnd();
        }

        // An object by its path (or the end of it), active ones first.
        public static GameObject FindObject(string path)
        {
            GameObject inactive = null;
            foreach (GameObject go in Engine.Objects)
            {
                string p = Engine.PathOf(go.transform);
                if (p == path || p.EndsWith("/" + path))
                {
                    if (go.activeInHierarchy) return go;
                    if (inactive == null) inactive = go;
                }
            }
            return inactive;
        }

        static string Click(string path)
        {
            GameObject go = FindObject(path);
            if (go == null) return "no object " + path;
            if (!go.activeInHierarchy) return path + " is not active";
            UICamera.Click(go);
            return "";
        }

        static string Call(string arg)
        {
            string[] parts = arg.Split(new[] { ' ' }, 2);
            int dot = parts[0].LastIndexOf('.');
            string typeName = parts[0].Substring(0, dot), methodName = parts[0].Substring(dot + 1);
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null);
            if (type == null) return "no type " + typeName;
            Component target = Engine.FindInScene(type);
            if (target == null) return "no " + typeName + " in the scene";
            int argc = parts.Length > 1 ? 1 : 0;
            MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == argc);
            if (method == null) return "no method " + typeName + "." + methodName + " taking " + argc + " argument(s)";
            object[] args = argc == 0 ? null : new[] { Convert(parts[1], method.GetParameters()[0].ParameterType) };
            try
            {
                object result = method.Invoke(target, args);
                if (result is IEnumerator) ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
                else if (result != null) return result.ToString();
            }
            catch (TargetInvocationException e) { Engine.LogException(e.InnerException); return "exception: " + e.InnerException.Message; }
            return "";
        }

        static object Convert(string text, Type type)
        {
            if (type == typeof(GameObject)) return FindObject(text);
            if (type == typeof(string)) return text;
            if (type.IsEnum) return Enum.Parse(type, text);
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
