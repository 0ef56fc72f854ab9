// The host: does the engine's part for CandyMaze. Builds the scenes the code loads by name, starts at "MainMenu",
// runs frames at a fixed step and plays typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace CandyMazeHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            string script = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--save") PlayerPrefs.FilePath = args[++i];
                else if (args[i] == "--facebook") Prime31.Facebook.GraphFile = args[++i];
                else script = args[i];
            }
            MenuScenes.Register();
            GameScenes.Register();
            StoreScene.Register();
            GameServer.Install(Path.Combine(AppContext.BaseDirectory, "Resources", "Constants", "store.json"));
            Application.LoadLevel("MainMenu");
            Engine.Frames(5);
            Console.WriteLine("scene " + Application.loadedLevelName);

            TextReader input = script == null ? Console.In : new StreamReader(script);
            string line;
            while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Console.WriteLine("> " + line);
                try { Run(line); }
                catch (Exception e) { Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message); }
            }
            if (Engine.QuitRequested) Console.WriteLine("quit requested");
            PlayerPrefs.Save();
            return 0;
        }

        static void Run(string line)
        {
            List<string> words = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToList();
            string rest = string.Join(" ", words.Skip(3));
            GameObject go = words.Count > 1 && words[0] != "frames" && words[0] != "key" && words[0] != "mouse" ? Engine.Find(words[1]) : null;
            if (go == null && words.Count > 1 && new[] { "click", "send", "drag", "type", "pick", "show" }.Contains(words[0]))
            {
                Console.WriteLine("no object at " + words[1]);
                return;
            }
            string before = Application.loadedLevelName;
            switch (words[0])
            {
                case "frames":
                    Engine.Frames(int.Parse(words[1]));
                    break;
                case "click":
                case "drag":
                case "type":
                    UICamera touches = NGUITools.FindInParents<UICamera>(go);
                    string why = !go.activeInHierarchy ? "is not active" : go.collider == null ? "has no collider" : !go.collider.enabled ? "has its collider disabled"
                        : touches != null && !touches.enabled ? "is under a disabled UICamera" : null;
                    if (why != null)
                    {
                        Console.WriteLine("not " + (words[0] == "click" ? "clicked" : words[0] == "drag" ? "dragged" : "typed") + ": " + words[1] + " " + why);
                        return;
                    }
                    if (words[0] == "type")
                    {
                        go.GetComponent<UIInput>().Submit(string.Join(" ", words.Skip(2)));
                        Engine.Frame();
                        break;
                    }
                    if (words[0] == "drag")
                    {
                        go.SendMessage("OnDrag", Vector2.zero, SendMessageOptions.DontRequireReceiver);
                        Console.WriteLine("dragged " + words[1]);
                        return;
                    }
                    go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
                    Engine.Frame();
                    break;
                case "send":
                    if (words.Count > 3) go.SendMessage(words[2], rest);
                    else go.SendMessage(words[2]);
                    Engine.Frame();
                    break;
                case "key":
                    KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1], true);
                    Input.SetKey(key, true);
                    Engine.Frames(int.Parse(words[2]));
                    Input.SetKey(key, false);
                    Engine.Frame();
                    break;
                case "mouse":
                    Input.SetMousePosition(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0));
                    if (words.Count > 3) Input.SetMouseButton(0, words[3] == "down");
                    Engine.Frame();
                    break;
                case "pick":
                    go.GetComponent<UIPopupList>().selection = string.Join(" ", words.Skip(2));
                    Engine.Frame();
                    break;
                case "show":
                    foreach (GameObject root in words.Count > 1 ? new[] { go } : Engine.Roots.ToArray())
                        if (root != null) Show(root, 0);
                    return;
                case "save":
                    foreach (string k in PlayerPrefs.AllKeys.OrderBy(k => k))
                        Console.WriteLine("  " + k + " = " + PlayerPrefs.GetString(k));
                    return;
                default:
                    Console.WriteLine("unknown command " + words[0]);
                    return;
            }
            if (Application.loadedLevelName == before)
            {
                Console.WriteLine("ok");
                return;
            }
            Engine.Frame(); // the new scene's first frame (Start)
            Console.WriteLine("ok, scene " + Application.loadedLevelName);
        }

        static void Show(GameObject go, int depth)
        {
            if (!go.activeSelf) return;
            string text = new string(' ', depth * 2) + go.name + " @" + Num(go.transform.position.x) + "," + Num(go.transform.position.y);
            UILabel label = go.GetComponent<UILabel>();
            if (label != null) text += " \"" + label.text + "\"";
            UISprite sprite = go.GetComponent<UISprite>();
            if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) text += " [" + sprite.spriteName + "]";
            UIWidget widget = go.GetComponent<UIWidget>();
            if (widget != null && widget.color != Color.white)
                text += " rgba(" + Num(widget.color.r) + "," + Num(widget.color.g) + "," + Num(widget.color.b) + "," + Num(widget.color.a) + ")";
            if (go.collider != null && !go.collider.enabled) text += " (collider off)";
            Console.WriteLine(text);
            for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth + 1);
        }

        static string Num(float f)
        {
            return Math.Round(f, 2).ToString(CultureInfo.InvariantCulture);
        }
    }
}
