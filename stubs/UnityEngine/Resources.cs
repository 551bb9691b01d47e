// Stand-in for Unity: assets under src/Assets/Resources (copied beside the build), and saved preferences.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
        static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        // a prefab is a .prefab text file: one line a GameObject, two spaces of indent a level under its parent,
        // its name, an optional local position x,y,z, then the type names of its components
        public static Object Load(string path)
        {
            if (loaded.ContainsKey(path))
                return loaded[path];
            Object asset = null;
            string dir = Path.Combine(folder, Path.GetDirectoryName(path));
            string file = Directory.Exists(dir) ? Array.Find(Directory.GetFiles(dir), f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
            if (file != null && file.EndsWith(".prefab"))
                asset = readPrefab(File.ReadAllLines(file));
            else if (file != null)
                asset = new AudioClip { name = Path.GetFileName(path) };
            loaded[path] = asset;
            return asset;
        }

        static GameObject readPrefab(string[] lines)
        {
            List<GameObject> levels = new List<GameObject>();
            foreach (string line in lines)
            {
                if (line.Trim() == string.Empty)
                    continue;
                int level = (line.Length - line.TrimStart().Length) / 2;
                string[] words = line.Trim().Split(' ');
                GameObject go = new GameObject(words[0], false);
                for (int w = 1; w < words.Length; w++)
                {
                    string[] xyz = words[w].Split(',');
                    if (xyz.Length == 3)
                        go.transform.localPosition = new Vector3(float.Parse(xyz[0], CultureInfo.InvariantCulture), float.Parse(xyz[1], CultureInfo.InvariantCulture), float.Parse(xyz[2], CultureInfo.InvariantCulture));
                    else
                        go.addComponent((Component)Activator.CreateInstance(findType(words[w])));
                }
                if (level > 0)
                    go.transform.SetParent(levels[level - 1].transform);
                levels.RemoveRange(level, levels.Count - level);
                levels.Add(go);
            }
            return levels[0];
        }

        // UnityEngine's types, or the game's own
        static Type findType(string name)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (string full in new string[] { "UnityEngine." + name, "UnityEngine.UI." + name, name })
                    if (a.GetType(full) != null)
                        return a.GetType(full);
            throw new Exception("no component type " + name);
        }
    }

    // kept in a plain key=value file, at the path in UNITY_PLAYERPREFS (else beside the build)
    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        static Dictionary<string, string> read()
        {
            Dictionary<string, string> prefs = new Dictionary<string, string>();
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                    if (line.Contains("="))
                        prefs[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            return prefs;
        }

        public static int GetInt(string key, int defaultValue)
        {
            Dictionary<string, string> prefs = read();
            return prefs.ContainsKey(key) ? int.Parse(prefs[key]) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = read();
            prefs[key] = value.ToString();
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pref in prefs)
                lines.Add(pref.Key + "=" + pref.Value);
            // This stub writes the file on every SetInt, whereas Unity keeps changes in memory
            // until PlayerPrefs.Save or quitting.
            File.WriteAllLines(path, lines);
        }
    }
}
