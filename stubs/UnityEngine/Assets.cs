// Engine stand-in: Resources. Text assets are read from the game's Resources folder; every other
// asset (prefab, sprite, texture, font, material, clip) is a blank placeholder named as asked,
// shaped by the asset table Resources/Assets.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Rect rect;
        public Bounds bounds;
    }

    public class Texture2D : Object { }
    public class Material : Object { }
    public class Font : Object { }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, Assets.TypeOf(path));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        /// <summary>A text asset is null when its file is missing; any other asset is a placeholder.</summary>
        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            Object asset;
            if (loaded.TryGetValue(key, out asset))
                return asset;
            if (type == typeof(TextAsset))
            {
                string file = Directory.Exists(Path.GetDirectoryName(Path.Combine(EngineLoop.ResourcesPath, path)))
                    ? Directory.GetFiles(Path.GetDirectoryName(Path.Combine(EngineLoop.ResourcesPath, path)), Path.GetFileName(path) + ".*").FirstOrDefault()
                    : null;
                asset = file == null ? null : new TextAsset(File.ReadAllText(file));
            }
            else
            {
                asset = Assets.Placeholder(path, type);
            }
            if (asset != null)
            {
                asset.name = Path.GetFileName(path);
                loaded[key] = asset;
            }
            return asset;
        }

        public static Object[] LoadAll(string path, Type type)
        {
            string folder = Path.Combine(EngineLoop.ResourcesPath, path);
            if (!Directory.Exists(folder))
                return new Object[0];
            return Directory.GetFiles(folder).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), type))
                .Where(a => a != null).ToArray();
        }

        internal static void Clear()
        {
            loaded.Clear();
        }
    }

    /// <summary>
    /// The asset table: one rule a line, a name or a prefix ending in '*', then key=value settings
    /// (layer, tag, collider, sprite, components, type); every rule that matches a name applies, in order.
    /// </summary>
    static class Assets
    {
        static List<KeyValuePair<string, Dictionary<string, string>>> rules;

        static Dictionary<string, string> SettingsFor(string name)
        {
            if (rules == null)
            {
                rules = new List<KeyValuePair<string, Dictionary<string, string>>>();
                string file = Path.Combine(EngineLoop.ResourcesPath, "Assets.txt");
                foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
                {
                    string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length == 0 || words[0].StartsWith("#"))
                        continue;
                    Dictionary<string, string> settings = new Dictionary<string, string>();
                    foreach (string word in words.Skip(1))
                    {
                        string[] pair = word.Split(new[] { '=' }, 2);
                        settings[pair[0]] = pair.Length > 1 ? pair[1] : string.Empty;
                    }
                    rules.Add(new KeyValuePair<string, Dictionary<string, string>>(words[0], settings));
                }
            }
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (KeyValuePair<string, Dictionary<string, string>> rule in rules)
            {
                bool match = rule.Key.EndsWith("*") ? name.StartsWith(rule.Key.TrimEnd('*'), StringComparison.Ordinal) : name == rule.Key;
                if (match)
                    foreach (KeyValuePair<string, string> setting in rule.Value)
                        result[setting.Key] = setting.Value;
            }
            return result;
        }

        static string Setting(string name, string key)
        {
            string value;
            return SettingsFor(name).TryGetValue(key, out value) ? value : null;
        }

        internal static Type TypeOf(string path)
        {
            string type = Setting(Path.GetFileName(path), "type");
            return type == null ? typeof(GameObject) : typeof(Object).Assembly.GetType("UnityEngine." + type) ?? typeof(GameObject);
        }

        internal static Object Placeholder(string path, Type type)
        {
            string name = Path.GetFileName(path);
            if (type == typeof(Sprite))
                return SpriteFor(new GameObject(name, false));
            if (type != typeof(GameObject))
                return type.IsSubclassOf(typeof(Component)) ? Prefab(name).GetComponent(type) : (Object)Activator.CreateInstance(type, true);
            return Prefab(name);
        }

        /// <summary>A prefab: an asset outside the scene that carries the layer, tag, collider and behaviours the table gives it.</summary>
        static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name, false);
            prefab.placeholder = true;
            prefab.assetName = name;
            Dictionary<string, string> settings = SettingsFor(name);
            string value;
            if (settings.TryGetValue("layer", out value))
                prefab.layer = LayerMask.NameToLayer(value);
            if (settings.TryGetValue("tag", out value))
                prefab.tag = value;
            if (settings.TryGetValue("collider", out value))
                prefab.AddComponent(value == "box" ? typeof(BoxCollider2D) : typeof(CircleCollider2D));
            if (settings.TryGetValue("components", out value))
            {
                foreach (string component in value.Split(','))
                {
                    Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(component)).FirstOrDefault(t => t != null);
                    if (type == null)
                        throw new InvalidOperationException("Assets.txt: no component " + component);
                    prefab.AddComponent(type);
                }
            }
            return prefab;
        }

        /// <summary>The sprite size the table gives an object, by its asset name or its own name.</summary>
        internal static Vector2 SpriteSize(GameObject go)
        {
            string[] parts = (Setting(go.assetName ?? go.name, "sprite") ?? "64x64").Split('x');
            return new Vector2(float.Parse(parts[0]), float.Parse(parts[1]));
        }

        internal static Sprite SpriteFor(GameObject go)
        {
            Vector2 size = SpriteSize(go);
            Sprite sprite = new Sprite();
            sprite.name = go.name;
            sprite.rect = new Rect(0, 0, size.x, size.y);
            sprite.bounds = new Bounds(Vector3.zero, new Vector3(size.x, size.y, 0));
            return sprite;
        }
    }
}
