// The start: plays the host's part, that is Unity's player loop and the servers, for the game's
// screens. It reads the server list that the server-list service would send, opens the login
// server list panel with it, then runs the commands read from standard input, one a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Database;
using GameLauncher;
using GwScene;
using Network;
using UnityEngine;

/// <summary>
/// Drives the game's screens from the console: Main parses the options, opens the login server list
/// panel, then passes each input line to Run, which ends each non-blank command with a call to
/// Engine.RunFrame.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string listFile = null;
        // Options may come in any order, and any other word is taken as the list file, so with two
        // such words the last one wins. A trailing --crystals with no word after it is also taken
        // as the file name.
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--developer")
                Singleton<LocalVersion>.Instance.developer = true;
            else if (args[i] == "--timing")
                DarkLandLogic.IsTiming = true;
            else if (args[i] == "--crystals" && i + 1 < args.Length)
                LPersistentData.props.SetBaseProp(RolebaseAttribute.MagicCrystal, int.Parse(args[++i]));
            else
                listFile = args[i];
        }
        // Exit code 2 marks a usage error, and nothing is opened.
        if (listFile == null)
        {
            Console.Error.WriteLine("usage: Start [--developer] [--timing] [--crystals N] SERVERLIST.json");
            return 2;
        }

        OpenPanel(ReadServerList(listFile));
        Console.WriteLine("commands: tree | click PATH | open LAYOUT | darkland SECONDS COUNT | model ID | models");
        string line;
        // Reads until standard input ends, when ReadLine gives null, and then returns 0.
        while ((line = Console.ReadLine()) != null)
        {
            Run(line, Console.Out);
        }
        return 0;
    }

    public static List<ServerListLauncher.LSInfo> ReadServerList(string file)
    {
        // IncludeFields is needed because LSInfo declares public fields, which System.Text.Json
        // skips by default.
        return JsonSerializer.Deserialize<List<ServerListLauncher.LSInfo>>(File.ReadAllText(file), new JsonSerializerOptions { IncludeFields = true });
    }

    /// <summary>Instantiates the panel (Awake), hands it the list, and runs a frame (Start).</summary>
    public static LoginServerListPanel OpenPanel(List<ServerListLauncher.LSInfo> list)
    {
        // EquipTool builds the prefab path, so "LoginServerListPanel" becomes
        // "UI/Login/LoginServerListPanel".
        LoginServerListPanel panel = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(EquipTool.MakeLoginPanelPath("LoginServerListPanel"))).GetComponent<LoginServerListPanel>();
        // The list is set after Instantiate but before the frame runs, so it is in place when the
        // panel's Start runs during that frame.
        panel.loginServerList = list;
        Engine.RunFrame();
        return panel;
    }

    /// <summary>Runs one command, then a frame.</summary>
    public static void Run(string line, TextWriter output)
    {
        // Splits on spaces and drops empty entries, so "click  A/B" gives ["click", "A/B"]. A path
        // that contains a space cannot be passed.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "tree":
                foreach (GameObject root in Engine.roots)
                    Print(root.transform, 0, output);
                break;
            case "click":
                // Calls only the onClick of a UIEventListener, with the found object as its
                // argument, as NGUI does for a click.
                GameObject target = GameObject.Find(words[1]);
                UIEventListener listener = target != null ? target.GetComponent<UIEventListener>() : null;
                if (listener != null && listener.onClick != null)
                    listener.onClick(target);
                else
                    output.WriteLine("nothing to click at " + words[1]);
                break;
            case "open":
                GameObject layout = Resources.Load<GameObject>(words[1]);
                if (layout != null)
                    UnityEngine.Object.Instantiate(layout);
                else
                    output.WriteLine("no layout " + words[1]);
                break;
            case "darkland":
                // Searches only the objects in Engine.roots, not their children.
                GameObject widget = Engine.roots.Find(go => go.GetComponent<DarkLandActivityInfo>() != null);
                if (widget != null)
                    widget.GetComponent<DarkLandActivityInfo>().SetData(int.Parse(words[1]), int.Parse(words[2]));
                else
                    output.WriteLine("open UI/DarkLandActivityInfo first");
                break;
            case "model":
                ModelInfo model = ModelInfo.Get(words[1]);
                output.WriteLine(model != null ? words[1] + " material=" + model.material : "no record " + words[1]);
                break;
            case "models":
                // Operands are evaluated left to right, so CacheAll runs before GetKeys.
                output.WriteLine(ModelInfo.CacheAll() + " records: " + string.Join(" ", ModelInfo.GetKeys(true)));
                break;
            default:
                output.WriteLine("unknown command " + words[0]);
                break;
        }
        // Every line with at least one word, whether the command is known or not, ends with one
        // frame. Blank lines return early and run no frame.
        Engine.RunFrame();
    }

    /// <summary>
    /// Prints the tree depth-first with two spaces of indent per level. For example, a labelled
    /// child of a root prints as "  Button label="OK"".
    /// </summary>
    private static void Print(Transform node, int depth, TextWriter output)
    {
        GameObject go = node.gameObject;
        string line = new string(' ', depth * 2) + go.name + (go.activeSelf ? "" : " (inactive)");
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
            line += " label=\"" + label.text.Replace("\n", "\\n") + "\"";
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null)
            line += " sprite=" + sprite.spriteName + " height=" + sprite.height;
        UIToggle toggle = go.GetComponent<UIToggle>();
        if (toggle != null)
            line += toggle.value ? " [on]" : " [off]";
        output.WriteLine(line);
        for (int i = 0; i < node.childCount; i++)
            Print(node.GetChild(i), depth + 1, output);
    }
}
