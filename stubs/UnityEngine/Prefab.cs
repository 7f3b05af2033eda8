// Stand-in for the Unity engine (not Unity's code): placeholder prefabs and Object.Instantiate.
// A prefab is a text file "<name>.prefab" under Resources listing the objects the code looks up by name, one a line,
// indented two spaces per level below the root, each optionally followed by " : " and the type names of its
// components (full or short names, comma separated), then optionally by " | " and settings of the object, separated by
// spaces: layer=N, position=x,y,z and scale=x,y,z (local). Lines starting with '#' are comments; a leading '!' marks
// an inactive object. Example:
//   Hero : GameLogic.ActorAvatar
//     Bip001
//       slot_billboard
//   Ground : BoxCollider | layer=8 scale=20,1,20
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Builds the template object of a placeholder prefab.
    /// </summary>
    internal static class Prefab
    {
        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

        /// <summary>
        /// The prefab's objects, kept out of the scene (not updated nor found) until instantiated.
        /// </summary>
        internal static GameObject Parse(string name, string text)
        {
            GameObject root = null;
            List<Transform> path = new List<Transform>();
            foreach (string raw in text.Replace("\r", string.Empty).Split('\n'))
            {
                string line = raw.TrimEnd();
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                int depth = (line.Length - line.TrimStart().Length) / 2;
                string[] settings = line.Trim().Split(new[] { " | " }, 2, StringSplitOptions.None);
                string[] parts = settings[0].Split(new[] { " : " }, 2, StringSplitOptions.None);
                bool inactive = parts[0].StartsWith("!");
                List<string> typeNames = parts.Length > 1 ? parts[1].Split(',').Select(t => t.Trim()).Where(t => t.Length > 0).ToList() : new List<string>();
                bool isRect = typeNames.Remove("RectTransform");
                GameObject go = new GameObject(root == null ? name : parts[0].TrimStart('!'), isRect ? new[] { typeof(RectTransform) } : new Type[0]);
                EngineHost.allObjects.Remove(go);
                go.SetActive(false);
                if (root == null)
                {
                    root = go;
                }
                else
                {
                    depth = Math.Max(1, Math.Min(depth, path.Count));
                    go.transform.SetParent(path[depth - 1], false);
                    go.SetActive(!inactive);
                }
                path.RemoveRange(Math.Min(depth, path.Count), path.Count - Math.Min(depth, path.Count));
                path.Add(go.transform);
                foreach (string typeName in typeNames)
                {
                    Type type = FindType(typeName);
                    if (type == null)
                    {
                        Debug.LogWarning("prefab " + name + ": no component type " + typeName);
                        continue;
                    }
                    go.AddComponent(type);
                }
                if (settings.Length > 1)
                {
                    Set(go, settings[1]);
                }
            }
            return root;
        }

        static void Set(GameObject go, string settings)
        {
            foreach (string setting in settings.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = setting.Split('=');
                if (pair[0] == "layer")
                {
                    go.layer = int.Parse(pair[1], CultureInfo.InvariantCulture);
                    continue;
                }
                float[] v = pair[1].Split(',').Select(f => float.Parse(f, CultureInfo.InvariantCulture)).ToArray();
                if (pair[0] == "position")
                {
                    go.transform.localPosition = new Vector3(v[0], v[1], v[2]);
                }
                else if (pair[0] == "scale")
                {
                    go.transform.localScale = new Vector3(v[0], v[1], v[2]);
                }
            }
        }

        static Type FindType(string typeName)
        {
            Type type;
            if (!typeCache.TryGetValue(typeName, out type))
            {
                IEnumerable<Type> types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
                {
                    try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
                }).Where(t => typeof(Component).IsAssignableFrom(t));
                type = types.FirstOrDefault(t => t.FullName == typeName) ?? types.FirstOrDefault(t => t.Name == typeName);
                typeCache[typeName] = type;
            }
            return type;
        }
    }

    public partial class Object
    {
        static int nextInstanceId;
        int instanceId;

        /// <summary>
        /// A number unique to this object.
        /// </summary>
        public int GetInstanceID()
        {
            if (instanceId == 0)
            {
                instanceId = ++nextInstanceId;
            }
            return instanceId;
        }

        /// <summary>
        /// A copy of a GameObject (its hierarchy, components and their fields; references inside the copied hierarchy
        /// point to the copy; serialized fields only) or of a component's GameObject, made active in the scene.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : original as GameObject;
            if (source == null)
            {
                return original;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyHierarchy(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToArray())
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            copy.name = source.name + "(Clone)";
            copy.SetActive(true);
            return (T)map[original];
        }

        static GameObject CopyHierarchy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            RectTransform rect = source.transform as RectTransform;
            GameObject go = new GameObject(source.name, rect != null ? new[] { typeof(RectTransform) } : new Type[0]);
            go.SetActive(false);
            if (rect != null)
            {
                ((RectTransform)go.transform).sizeDelta = rect.sizeDelta;
            }
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Where(c => !(c is Transform) && !c.isDestroyed))
            {
                map[c] = go.AddComponent(c.GetType());
            }
            foreach (Transform child in source.transform.children)
            {
                CopyHierarchy(child.gameObject, go.transform, map);
            }
            if (parent != null)
            {
                go.SetActive(source.activeSelf);
            }
            return go;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // As the engine: only serialized fields (public or [SerializeField]) of plain values and objects.
                    bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                    if (!serialized || f.IsInitOnly || !(f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(f.FieldType)))
                    {
                        continue;
                    }
                    object value = f.GetValue(from);
                    Object mapped;
                    if (value is Object o && map.TryGetValue(o, out mapped))
                    {
                        value = mapped;
                    }
                    f.SetValue(to, value);
                }
            }
        }
    }
}
