// Stand-in for the Unity engine (UnityEngine): game objects, components, sprites, sounds, the
// clock, input, the screen, resources, logging and the device calls that GameController makes.
// It is not Unity's code: it is written from GameController's calls, keeps everything in memory
// and draws nothing. Player.cs holds the part of the Unity player that runs scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        // The objects of the loaded scene, in the order they were made.
        internal static List<GameObject> scene = new List<GameObject>();

        private List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public bool activeSelf { get; private set; }

        public Transform transform { get; private set; }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour)
            {
                Player.behaviours.Add(component as MonoBehaviour);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            T[] found = GetComponents<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public T[] GetComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T)
                {
                    found.Add(component as T);
                }
            }
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            return scene.Find(gameObject => gameObject.activeSelf && gameObject.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return gameObject.GetComponents<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;

        public Material material = new Material();
    }

    // Sound is a device this machine has no use for: playing and stopping do nothing.
    public class AudioSource : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        // Simulated time: every frame lasts exactly 1/60 s.
        public static float deltaTime
        {
            get { return 1f / 60f; }
        }

        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; private set; }

        public static int height { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Input
    {
        internal static bool released;

        // Screen pixels, origin bottom-left.
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && released;
        }
    }

    // The art is not part of these sources: every sprite is a blank placeholder named by its path.
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            T asset = new T();
            asset.name = path;
            return asset;
        }

        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class Debug
    {
        // The log goes to standard error, so standard output is left to what the screen shows.
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("[open URL] " + url);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }
}
