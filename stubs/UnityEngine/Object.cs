// Stand-in for Unity's scene objects (not the engine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform, with only the members that src/ calls. The scene is a plain list.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name = "";

        // Unity's bool test: false for a missing object
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }

        public static Object Instantiate(Object original)
        {
            GameObject src = (GameObject)original;
            GameObject copy = new GameObject(src.name + "(Clone)") { tag = src.tag };
            foreach (Component c in src.components)
            {
                if (c is Transform) { continue; }
                Component cc = (Component)c.MemberwiseClone();
                cc.gameObject = copy;
                copy.components.Add(cc);
            }
            return copy;
        }

        public static void DontDestroyOnLoad(Object target) { }

        /// <summary>Stand-in only: empties the scene and the engine's state, as a new launch.</summary>
        public static void UnloadAll()
        {
            GameObject.scene.Clear();
            Resources.prefabs.Clear();
            Time.frameCount = 0;
            Screen.SetResolution(0, 0, FullScreenMode.Windowed);
            InputSystem.InputSystem.actions = null;
            InputSystem.Keyboard.current = new InputSystem.Keyboard();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        /// <summary>Every object of the scene, in creation order (read by the player).</summary>
        public static IReadOnlyList<GameObject> All { get { return scene; } }

        public static GameObject Find(string name) { return scene.Find(o => o.name == name); }

        public static GameObject[] FindGameObjectsWithTag(string tag) { return scene.FindAll(o => o.tag == tag).ToArray(); }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components) { if (c is T t) { return t; } }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // as Debug.Log: a line on the console, apart from the screen the player draws
        public static void print(object message) { Console.Error.WriteLine(message); }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        public Vector3 position;
        Vector3 euler;

        // as Unity reads them back: each angle in 0 to 360
        public Vector3 localEulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        static float Wrap(float a) { a %= 360f; return a < 0f ? a + 360f : a; }
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Quaternion rotation
        {
            get { return Quaternion.Euler(localEulerAngles); }
            set { localEulerAngles = value.eulerAngles; }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Vector3 e = localEulerAngles;
            localEulerAngles = new Vector3(e.x + xAngle, e.y + yAngle, e.z + zAngle);
        }
    }
}
