// Stand-in for the engine's asset loading: of the program's assets only the text tables written for
// the stand-ins are shipped (stubs/Resources, copied beside this assembly), so Resources.Load finds
// those as text assets and otherwise only what a host has provided; JsonUtility serialises the public and [SerializeField] fields through Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset() { text = ""; }
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
        public override string ToString() { return text; }
    }

    public sealed class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Provided(path, typeof(Object)); }
        public static Object Load(string path, Type systemTypeInstance) { return Provided(path, systemTypeInstance); }
        public static T Load<T>(string path) where T : Object { return Provided(path, typeof(T)) as T; }
        public static T[] LoadAll<T>(string path) where T : Object { return new T[0]; }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }

        static readonly Dictionary<string, Object> provided = new Dictionary<string, Object>();

        /// <summary>
        /// The program's assets are not shipped, only the stand-ins' text tables. A host that makes
        /// one (a test building a prefab or a notes text) hands it over here under its Resources
        /// path, and Load then answers with it as the engine answers with a shipped asset; null
        /// takes it back. A GameObject handed over leaves the scene, as a prefab is not in it: Find
        /// does not see it, its behaviours do not run, and a scene load keeps it.
        /// </summary>
        public static void Provide(string path, Object asset)
        {
            if (asset is GameObject go)
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) GameObject.All.Remove(t.gameObject);
            provided[path] = asset;
        }

        static Object Provided(string path, Type type)
        {
            if (path == null) return null;
            if (provided.TryGetValue(path, out Object asset) && asset != null) return type.IsInstanceOfType(asset) ? asset : null;
            // A shipped text table, as the engine answers from a project's Resources folder.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
        }
    }

    public static class JsonUtility
    {
        sealed class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                var list = new List<MemberInfo>();
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                    list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))));
                return list;
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty p = base.CreateProperty(member, memberSerialization);
                p.Readable = p.Writable = true;
                return p;
            }
        }
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new FieldResolver(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            return obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            return JsonConvert.DeserializeObject(json, type, settings);
        }
    }
}
