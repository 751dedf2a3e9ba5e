// Stand-in for the Unity engine, which can't run here: only the members that the game's scripts
// call, doing what the scripts rely on. The frame loop and scene loading are in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Destroy acts at once here and takes only a GameObject, so a component argument throws an
        /// invalid cast. Unity also destroys components, and it does so at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.destroy((GameObject)obj);
        }

        /// <summary>
        /// Only a GameObject works here. Unity also accepts a component and keeps that component's
        /// object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    /// <summary>
    /// Starts active, as Unity's objects do. SetActive runs the components' Awake (once), OnEnable
    /// and OnDisable at once, unless a scene is being made.
    /// </summary>
    public class GameObject : Object
    {
        /// <summary>
        /// Any string can be set as a tag here, unlike Unity, which throws when the tag is not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, destroyed;
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool gone
        {
            get { return destroyed || (transform.parent != null && transform.parent.gameObject.gone); }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
                if (type.IsInstanceOfType(component))
                    return component;
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public void SetActive(bool value)
        {
            active = value;
            Engine.refresh(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awake, enabled, started;

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.startCoroutine(this, routine);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Here the old parent keeps this child in its list, and a null parent throws. Unity moves
        /// the child to the new parent and treats null as a return to the root.
        /// </summary>
        public void SetParent(Transform parent)
        {
            this.parent = parent;
            parent.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public class Collider : Component
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Prints what the player would hear.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            Debug.Log("Sound: playing " + clip.name + (loop ? ", looped" : ""));
        }

        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log("Sound: " + clip.name);
        }

        public void Pause()
        {
            Debug.Log("Sound: " + clip.name + " paused");
        }

        public void UnPause()
        {
            Debug.Log("Sound: " + clip.name + " resumed");
        }

        public void Stop()
        {
            Debug.Log("Sound: " + clip.name + " stopped");
        }
    }

    /// <summary>
    /// Kept in memory; the host reads saved to show it.
    /// </summary>
    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            object value;
            return saved.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            saved[key] = value;
        }

        public static string GetString(string key)
        {
            object value;
            return saved.TryGetValue(key, out value) && value is string ? (string)value : "";
        }

        public static void SetString(string key, string value)
        {
            saved[key] = value;
        }

        public static void DeleteKey(string key)
        {
            saved.Remove(key);
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    /// <summary>
    /// Waits that much scaled game time.
    /// </summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keysDown.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static string loadedLevelName
        {
            get { return SceneManagement.SceneManager.GetActiveScene().name; }
        }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(Engine.scenes.FindIndex(scene => scene.name == name));
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Phone: opening " + url);
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount, antiAliasing;
        static int level;

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            level = index;
            Debug.Log("Quality level " + index);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Debug.Log("Phone: vibrating");
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// max is excluded.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}
