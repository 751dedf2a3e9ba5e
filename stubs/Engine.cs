// Stand-in for the Unity engine's player loop, which can't run here. This is the host's part: the
// scene list in build order, one frame of a given number of seconds, and a key press.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// In build order: each scene's name and the method that makes its objects.
        /// </summary>
        public static readonly List<(string name, Action make)> scenes = new List<(string name, Action make)>();

        /// <summary>
        /// Every live object, in the order it was made.
        /// </summary>
        public static readonly List<GameObject> objects = new List<GameObject>();

        internal static int sceneIndex = -1, pendingScene = -1;
        internal static List<KeyCode> keysDown = new List<KeyCode>();
        static List<KeyCode> keysPressed = new List<KeyCode>();
        static readonly List<Routine> routines = new List<Routine>();
        static double time;
        static int frame;
        static bool loading;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
            public int resumeFrame;
        }

        /// <summary>
        /// GetKeyDown answers true for the key in the next frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            keysPressed.Add(key);
        }

        /// <summary>
        /// Loads a pending scene, then runs Start and Update on active components and resumes
        /// coroutines, with seconds of real time scaled by Time.timeScale.
        /// </summary>
        public static void Frame(float seconds)
        {
            if (pendingScene >= 0)
                load();
            frame++;
            keysDown = keysPressed;
            keysPressed = new List<KeyCode>();
            time += seconds * Time.timeScale;

            foreach (GameObject go in objects.ToArray())
                foreach (Component component in go.components.ToArray())
                    if (component.enabled && !component.started)
                    {
                        component.started = true;
                        send(component, "Start");
                    }
            foreach (GameObject go in objects.ToArray())
                foreach (Component component in go.components.ToArray())
                    if (component.enabled && component.started)
                        send(component, "Update");

            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner.gameObject.gone || (frame >= routine.resumeFrame && time >= routine.resumeAt && !step(routine)))
                    routines.Remove(routine);
            }
        }

        static void load()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.kept)
                    destroy(go);

            sceneIndex = index;
            loading = true;
            scenes[index].make();
            loading = false;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null)
                    refresh(go);
        }

        /// <summary>
        /// Runs Awake (once) and OnEnable on components that became active, and OnDisable on those
        /// that stopped being active, through the object's children.
        /// </summary>
        internal static void refresh(GameObject go)
        {
            if (loading)
                return;
            foreach (Component component in go.components.ToArray())
            {
                bool active = go.activeInHierarchy;
                if (active && !component.enabled)
                {
                    if (!component.awake)
                    {
                        component.awake = true;
                        send(component, "Awake");
                    }
                    component.enabled = true;
                    send(component, "OnEnable");
                }
                else if (!active && component.enabled)
                {
                    component.enabled = false;
                    send(component, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                refresh(child.gameObject);
        }

        internal static void destroy(GameObject go)
        {
            go.destroyed = true;
            refresh(go);
            objects.RemoveAll(o => o.gone);
        }

        internal static void startCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (step(routine))
                routines.Add(routine);
        }

        /// <summary>
        /// Runs to the next yield: null waits a frame, WaitForSeconds that much scaled time.
        /// </summary>
        static bool step(Routine routine)
        {
            if (!routine.body.MoveNext())
                return false;
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.resumeFrame = frame + 1;
            routine.resumeAt = wait == null ? time : time + wait.seconds;
            return true;
        }

        static void send(Component component, string message)
        {
            MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null)
                method.Invoke(component, null);
        }
    }
}
