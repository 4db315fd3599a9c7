// Stand-in for UnityEngine.Resources: loads from the Resources folder beside the program, by path
// without extension. A GameObject is built from a plain layout file, one object a line:
//   PATH [Component [field=value ...]] ...
// PATH is the slash path below the root ("." for the root); missing parents are made on the way.
// Each word is a component type to add, and field=value presets a field of the component before it.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string[] files = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*") : new string[0];
            if (files.Length == 0)
            {
                return null;
            }
            if (typeof(T) == typeof(TextAsset))
            {
                return new TextAsset(File.ReadAllText(files[0])) as T;
            }
            return BuildPrefab(Path.GetFileName(path), File.ReadAllLines(files[0])) as T;
        }

        private static GameObject BuildPrefab(string name, string[] lines)
        {
            GameObject root = new GameObject(name);
            foreach (string line in lines)
            {
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                {
                    continue;
                }
                GameObject go = words[0] == "." ? root : MakePath(root.transform, words[0]);
                Component last = null;
                for (int i = 1; i < words.Length; i++)
                {
                    string[] preset = words[i].Split('=');
                    if (preset.Length == 2)
                    {
                        var field = last.GetType().GetField(preset[0]);
                        field.SetValue(last, Convert.ChangeType(preset[1], field.FieldType));
                    }
                    else
                    {
                        last = go.AddComponent(FindType(words[i]));
                    }
                }
            }
            // A prefab is an asset, not a scene object.
            Engine.roots.Remove(root);
            return root;
        }

        private static GameObject MakePath(Transform current, string path)
        {
            foreach (string part in path.Split('/'))
            {
                Transform child = current.Find(part);
                if (child == null)
                {
                    child = new GameObject(part).transform;
                    child.parent = current;
                }
                current = child;
            }
            return current.gameObject;
        }

        private static Type FindType(string name)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(name);
                if (type != null)
                {
                    return type;
                }
            }
            throw new TypeLoadException("No component type " + name);
        }
    }
}
