// Stand-in for Unity's Resources folder and its assets: prefabs read from the plain text files in
// Resources/ next to the program (one line per object, children indented two spaces, "!" before an
// inactive object, then "Name: Component, Component(field=child/path; field=value)"), sprite sheets
// (a NAME.sheet file with one sprite name a line), folders of placeholder files, and blank
// Sprite/AudioClip placeholders named after the path asked for (LoadAll of such a path gives that one).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class Resources
    {
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        private static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path) { return LoadPrefab(path); }

        public static T Load<T>(string path) where T : Object
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            // Any path gives a new blank sprite or clip named after its last segment, as
            // "Cards/Ace" gives "Ace", even when no such asset exists. Unity returns null for a
            // missing asset.
            if (typeof(T) == typeof(Sprite)) return (T)(Object)new Sprite { name = name };
            if (typeof(T) == typeof(AudioClip)) return (T)(Object)new AudioClip { name = name };
            return LoadPrefab(path) as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string full = Path.Combine(Root, path);
            IEnumerable<string> names = File.Exists(full + ".sheet")
                ? File.ReadAllLines(full + ".sheet").Where(l => l.Trim() != "")
                : Directory.Exists(full) ? Directory.GetFiles(full).Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, StringComparer.Ordinal) : null;
            if (names == null) return new[] { Load<T>(path) }.Where(a => a != null).ToArray();
            return names.Select(n => Load<T>(path + "/" + n.Trim())).Where(a => a != null).ToArray();
        }

        private static GameObject LoadPrefab(string path)
        {
            if (Prefabs.TryGetValue(path, out GameObject cached)) return cached;
            string file = Path.Combine(Root, path + ".prefab");
            return Prefabs[path] = File.Exists(file) ? Parse(File.ReadAllLines(file)) : null;
        }

        private static readonly Regex Line = new Regex(@"^(?<indent> *)(?<off>!?)(?<name>[^:]+?)(:\s*(?<components>.*))?$");
        private static readonly Regex Part = new Regex(@"(?<type>[\w.]+)(\((?<fields>[^)]*)\))?");

        private static GameObject Parse(string[] lines)
        {
            var stack = new List<GameObject>();
            var fields = new List<(Component component, string assignments)>();
            foreach (string raw in lines.Where(l => l.Trim() != "" && !l.TrimStart().StartsWith("#")))
            {
                Match m = Line.Match(raw);
                int depth = m.Groups["indent"].Length / 2;
                var go = new GameObject(m.Groups["name"].Value.Trim(), true) { activeSelfValue = m.Groups["off"].Value == "" };
                if (depth > 0) go.transform.SetParent(stack[depth - 1].transform, false);
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                foreach (Match p in Part.Matches(m.Groups["components"].Value))
                {
                    Type type = FindType(p.Groups["type"].Value);
                    Component c = type == typeof(RectTransform) || type == typeof(Transform) ? go.transform : go.AddComponent(type);
                    if (p.Groups["fields"].Success) fields.Add((c, p.Groups["fields"].Value));
                }
            }
            foreach (var (component, assignments) in fields)
            {
                foreach (string assignment in assignments.Split(';').Where(a => a.Contains('=')))
                {
                    string[] kv = assignment.Split('=', 2);
                    FieldInfo f = FindField(component.GetType(), kv[0].Trim());
                    f.SetValue(component, Value(f.FieldType, kv[1].Trim(), component.transform));
                }
            }
            return stack[0];
        }

        internal static Type FindType(string name, Type baseType = null)
        {
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .Where(t => (baseType ?? typeof(Component)).IsAssignableFrom(t) && (t.FullName == name || t.Name == name))
                .OrderBy(t => t.FullName == name ? 0 : 1).First();
        }

        private static FieldInfo FindField(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) return f;
            }
            throw new MissingFieldException(type.Name, name);
        }

        private static object Value(Type type, string text, Transform from)
        {
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                object[] items = text.Split('|').Select(s => Value(item, s.Trim(), from)).ToArray();
                Array array = Array.CreateInstance(item, items.Length);
                Array.Copy(items, array, items.Length);
                if (type.IsArray) return array;
                var list = (IList)Activator.CreateInstance(type);
                foreach (object o in array) list.Add(o);
                return list;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                Transform target = text == "." ? from : from.Find(text);
                return type == typeof(GameObject) ? target.gameObject : (object)target.gameObject.components.First(type.IsInstanceOfType);
            }
            if (type.IsEnum) return Enum.Parse(type, text);
            return Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        private byte[] _bytes = new byte[0];

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Keeps the bytes; a PNG header gives the size.</summary>
        public bool LoadImage(byte[] data)
        {
            _bytes = data;
            if (data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            }
            return true;
        }

        /// <summary>
        /// Returns the bytes last given to LoadImage unchanged, or an empty array if none were
        /// given. Unity encodes the texture's pixels instead.
        /// </summary>
        public byte[] EncodeToPNG() { return _bytes; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public float pixelsPerUnit = 100;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The rect and pivot are ignored, and the sprite takes the texture's name. Unity
            // builds the sprite from that area of the texture, with that pivot.
            return new Sprite { texture = texture, name = texture.name };
        }
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip lasts one second here. Unity reports the clip's real duration.
        /// </summary>
        public float length = 1;
    }
}
