// The player's commands (README): click NAME, wait SECONDS, back, show, quit.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Commands
    {
        /// <summary>Builds the scene and runs its first frame.</summary>
        public static void Load(string scene)
        {
            EngineHost.LoadScene(scene == "game" ? (Action)Scenes.BuildGame : Scenes.BuildAdsTest);
            EngineHost.Step();
        }

        /// <summary>Returns false once the application has quit.</summary>
        public static bool Execute(string line)
        {
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            string[] parts = line.Trim().Split(new[] { ' ' }, 2);
            string argument = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "":
                    break;
                case "click":
                    Click(argument);
                    break;
                case "wait":
                    EngineHost.Run(float.Parse(argument, CultureInfo.InvariantCulture));
                    break;
                case "back":
                    EngineHost.PressKey(KeyCode.Escape);
                    EngineHost.Step();
                    break;
                case "show":
                    Console.Write(Show());
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("unknown command: " + parts[0] + " (click NAME, wait SECONDS, back, show, quit)");
                    break;
            }
            if (!EngineHost.QuitRequested) return true;
            EngineHost.Quit();
            Console.WriteLine("[device] application quit");
            return false;
        }

        static void Click(string name)
        {
            var target = Find(name);
            if (target != null) EngineHost.Click(target);
            else if (EngineHost.LastGui.Contains("[button] " + name)) EngineHost.PressGuiButton(name);
            else
            {
                Console.WriteLine("no active object or button named " + name);
                return;
            }
            EngineHost.Step();
        }

        /// <summary>The first active object whose name, or whose path's end, is the given name or path;
        /// a button also answers to its caption.</summary>
        public static GameObject Find(string path)
        {
            var active = EngineHost.AllObjects().Where(go => go.activeInHierarchy).ToList();
            return active.FirstOrDefault(go => ("/" + PathOf(go)).EndsWith("/" + path))
                ?? active.FirstOrDefault(go => go.GetComponent<Button>() != null && go.GetComponentInChildren<Text>() != null
                    && ("/" + PathOf(go.transform.parent.gameObject) + "/" + go.GetComponentInChildren<Text>().text).EndsWith("/" + path));
        }

        static string PathOf(GameObject go)
        {
            var parent = go.transform.parent;
            return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
        }

        /// <summary>The active UI objects, indented, with their texts; then what OnGUI drew.</summary>
        public static string Show()
        {
            var text = new StringBuilder();
            foreach (var root in EngineHost.Roots.Where(r => r.transform is RectTransform)) Show(root.transform, 0, text);
            foreach (var item in EngineHost.LastGui) text.AppendLine(item);
            return text.ToString();
        }

        static void Show(Transform t, int depth, StringBuilder text)
        {
            if (!t.gameObject.activeSelf) return;
            var image = t.GetComponent<Image>();
            // An image switched off or faded out to nothing is not on the screen; its children may be.
            if (image == null || (image.enabled && image.color.a > 0f))
            {
                var button = t.GetComponent<Button>();
                var label = t.GetComponent<Text>();
                // A button's caption shows on the button's line.
                if (label != null && t.parent != null && t.parent.GetComponent<Button>() != null) return;
                if (button != null) label = t.GetComponentInChildren<Text>();
                text.Append(' ', depth * 2).Append(t.name);
                if (t.parent == null) text.Append(' ').Append(((RectTransform)t).rect.size).Append(" at ").Append(t.position);
                if (image != null && image.sprite != null) text.Append(" <").Append(image.sprite.name).Append('>');
                if (button != null) text.Append(button.interactable ? " [button]" : " [button, off]");
                if (image != null && image.fillAmount < 1f) text.Append(" fill=").Append(image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
                if (label != null) text.Append(" \"").Append(label.text).Append('"');
                text.AppendLine();
                depth++;
            }
            foreach (Transform child in t) Show(child, depth, text);
        }
    }
}
