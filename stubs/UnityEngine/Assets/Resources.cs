// Stand-in for UnityEngine.Resources: data files copied beside the game become TextAssets, the host registers the other assets, and anything else is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
        static readonly string[] textExtensions = { ".txt", ".json", ".bytes", ".csv", ".xml" };

        static Resources() { Host.OnReset += registered.Clear; }

        /// <summary>Stand-in only: what Load returns for this path. A GameObject becomes a prefab: it leaves the scene, gets no messages,
        /// and its root counts as active (build it inactive, so that no Awake runs while its fields are set).</summary>
        public static void Register(string path, Object obj)
        {
            if (obj is GameObject go) { go.SetAsset(true); go.activeSelfFlag = true; }
            registered[path] = obj;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            if (registered.TryGetValue(path, out Object obj) && obj)
            {
                if (type.IsInstanceOfType(obj)) return obj;
                if (obj is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            }
            if (type.IsAssignableFrom(typeof(TextAsset)))
                foreach (string ext in textExtensions)
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
                }
            // A missing asset gives a blank placeholder here, where Unity's Resources.Load returns
            // null.
            return Placeholder(path, type);
        }

        static Object Placeholder(string path, Type type)
        {
            string name = Path.GetFileName(path);
            Object o;
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                Register(path, new GameObject(name));
                return registered[path];
            }
            if (type.IsAssignableFrom(typeof(Texture2D))) o = new Texture2D(2, 2, TextureFormat.RGBA32, false);
            else if (type == typeof(Material)) o = new Material(name);
            else if (type == typeof(TextAsset) || type.IsAbstract || typeof(Component).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null) return null;
            else o = (Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] data) { this.data = data; }

        public string text { get { return new StreamReader(new MemoryStream(data), Encoding.UTF8).ReadToEnd(); } }

        public byte[] bytes { get { return data; } }
    }
}
