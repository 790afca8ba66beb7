// Stand-in for the Unity engine: only the members that the plug-in, the start and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>The engine's part: calls the method of that name, private or not, on each component that has one.</summary>
        public void SendMessage(string methodName)
        {
            foreach (var component in components.ToList())
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform Find(string name) => children.FirstOrDefault(child => child.gameObject.name == name);
        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    /// <summary>
    /// A bundle here is plain text: one object a line, two spaces of indent a level, its name
    /// (a leading '-' makes it inactive), then the names of its component types. A root line
    /// names an asset by its path; its object is named after the file.
    /// </summary>
    public class AssetBundle : Object
    {
        private string[] lines;

        public static AssetBundle LoadFromStream(Stream stream) =>
            new AssetBundle { lines = new StreamReader(stream).ReadToEnd().Split('\n').Where(line => line.Trim() != "").ToArray() };

        public T LoadAsset<T>(string name) where T : Object
        {
            int start = Array.FindIndex(lines, line => line.Split(' ')[0] == name);
            if (start < 0) return null;
            var parents = new List<Transform>();
            for (int i = start; i < lines.Length && (i == start || lines[i].StartsWith(" ")); i++)
            {
                int depth = (lines[i].Length - lines[i].TrimStart().Length) / 2;
                var words = lines[i].Trim().Split(' ');
                var gameObject = new GameObject(depth == 0 ? Path.GetFileNameWithoutExtension(name) : words[0].TrimStart('-'));
                gameObject.SetActive(!words[0].StartsWith("-"));
                foreach (var type in words.Skip(1))
                    gameObject.AddComponent(Type.GetType(type, true));
                if (depth > 0) parents[depth - 1].children.Add(gameObject.transform);
                parents.RemoveRange(depth, parents.Count - depth);
                parents.Add(gameObject.transform);
            }
            return parents[0].gameObject as T;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
