/*
 * Base class for the game's tests. xUnit builds a fresh instance for every test, so the
 * constructor resets the shared static state each time, and parallel running is off for the
 * assembly because that state is shared. The helpers send command lines through Program.Run with
 * the output discarded. They read the scene by slash paths from its roots.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameLauncher;
using Network;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, no saved settings and no network traffic, and drives the
/// game through the start's own commands.
/// </summary>
public abstract class HostTest
{
    protected const string Panel = "LoginServerListPanel/Anchor/Offset/";
    protected const string Servers = Panel + "Contents/ServerListScrollViewNode/Panel/Container/";
    protected const string Pages = Panel + "Contents/ServerGroup/Panel/Container/";

    protected HostTest()
    {
        // Copied to an array because Destroy detaches each root, which removes it from
        // Engine.roots while the loop runs.
        foreach (GameObject root in Engine.roots.ToArray())
            Object.Destroy(root);
        // With the file gone, every GetString gives an empty string. File.Delete does nothing when
        // the file is absent.
        File.Delete(PlayerPrefs.path);
        Connection.log.Clear();
        Singleton<LocalVersion>.Instance.developer = false;
        DarkLandLogic.IsTiming = false;
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Program.Run(line, TextWriter.Null);
    }

    /// <summary>The object at a path from a scene root, active or not.</summary>
    protected static GameObject Node(string path)
    {
        // Unlike GameObject.Find, this also returns inactive objects. TrimEnd lets a path that
        // ends in a slash name its last node.
        string[] parts = path.TrimEnd('/').Split(new[] { '/' }, 2);
        GameObject root = Engine.roots.Find(go => go.name == parts[0]);
        if (root == null || parts.Length == 1)
            return root;
        Transform found = root.transform.Find(parts[1]);
        return found != null ? found.gameObject : null;
    }

    /// <summary>
    /// A missing node or a node without a UILabel throws, so a wrong path fails the test rather
    /// than passing quietly.
    /// </summary>
    protected static string Text(string path) { return Node(path).GetComponent<UILabel>().text; }

    protected static bool On(string path) { return Node(path).GetComponent<UIToggle>().value; }

    protected static List<string> Children(string path)
    {
        Transform node = Node(path).transform;
        return Enumerable.Range(0, node.childCount).Select(i => node.GetChild(i).name).ToList();
    }

    protected static ServerListLauncher.LSInfo Server(int id, string status)
    {
        // Example: Server(6, status) gives the name S6, port 9006, serverid 6 and releaseData
        // 1006. Its status is passed through unchanged.
        return new ServerListLauncher.LSInfo { name = "S" + id, ip = "127.0.0.1", port = (9000 + id).ToString(), serverid = id.ToString(), status = status, white_key = "", releaseData = 1000 + id };
    }
}
