// Stand-in for the game engine's host loop, not the engine itself and not part of the API that the
// scripts call: levels registered by name, level loading, the frame (Start, Update, trigger overlaps,
// Destroy), clicks, keys and touches. The start program in play/ drives it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Builders of the levels, by name: each creates its level's objects.
        public static Dictionary<string, Action> levels = new Dictionary<string, Action>();

        internal static List<GameObject> objects = new List<GameObject>();
        internal static string pending;
        internal static List<KeyCode> keys = new List<KeyCode>();
        internal static List<Touch> touches = new List<Touch>();
        static List<KeyCode> nextKeys = new List<KeyCode>();
        static List<Touch> nextTouches = new List<Touch>();
        static List<GameObject> doomed = new List<GameObject>();
        static HashSet<Component> started = new HashSet<Component>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static float time, levelStart;

        // A level load is waiting for the next frame.
        public static bool Loading
        {
            get { return pending != null; }
        }

        // Destroys every object, kept ones too, and forgets the levels, input and screen size.
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) Kill(go);
            levels.Clear();
            pending = null;
            started.Clear();
            touching.Clear();
            doomed.Clear();
            nextKeys.Clear();
            nextTouches.Clear();
            time = levelStart = 0;
            Screen.width = 1920;
            Screen.height = 1080;
        }

        // Takes an object and its children out of the level: only Instantiate sees a prefab.
        public static void Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
        }

        public static void PressKey(KeyCode key)
        {
            nextKeys.Add(key);
        }

        public static void TouchScreen(Vector2 point)
        {
            nextTouches.Add(new Touch { phase = TouchPhase.Began, rawPosition = point });
        }

        // A mouse click reaches an active object only while its BoxCollider2D is enabled.
        public static void Click(GameObject go)
        {
            BoxCollider2D box = go.GetComponent<BoxCollider2D>();
            if (!go.activeInHierarchy || box == null || !box.enabled) return;
            foreach (Component component in go.components.ToArray()) Call(component, "OnMouseDown");
        }

        public static void Frame(float deltaTime)
        {
            Flush();
            if (pending != null) Load();
            Time.deltaTime = deltaTime;
            time += deltaTime;
            Time.timeSinceLevelLoad = time - levelStart;
            keys.AddRange(nextKeys);
            nextKeys.Clear();
            touches.AddRange(nextTouches);
            nextTouches.Clear();

            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (started.Add(behaviour)) Call(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
            {
                if (started.Contains(behaviour)) Call(behaviour, "Update");
            }

            List<BoxCollider2D> boxes = Live<BoxCollider2D>();
            HashSet<(BoxCollider2D, BoxCollider2D)> overlapping = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (!boxes[i].Overlaps(boxes[j])) continue;
                    overlapping.Add((boxes[i], boxes[j]));
                    if (touching.Contains((boxes[i], boxes[j]))) continue;
                    foreach (Component component in boxes[i].gameObject.components.ToArray()) Call(component, "OnTriggerEnter2D", boxes[j]);
                    foreach (Component component in boxes[j].gameObject.components.ToArray()) Call(component, "OnTriggerEnter2D", boxes[i]);
                }
            }
            touching = overlapping;

            keys.Clear();
            touches.Clear();
            Flush();
        }

        internal static void Destroy(GameObject go)
        {
            doomed.Add(go);
        }

        // The enabled behaviours of a type on active objects of the level.
        internal static List<T> Live<T>() where T : Behaviour
        {
            List<T> live = new List<T>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component component in go.components)
                {
                    if (component is T && ((T)component).enabled) live.Add((T)component);
                }
            }
            return live;
        }

        // Every object of the old level goes, except those kept by DontDestroyOnLoad.
        static void Load()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!Kept(go)) Kill(go);
            }
            Application.loadedLevelName = pending;
            pending = null;
            levelStart = time;
            levels[Application.loadedLevelName]();
        }

        static bool Kept(GameObject go)
        {
            return go.kept || (go.transform.parent != null && Kept(go.transform.parent.gameObject));
        }

        static void Flush()
        {
            foreach (GameObject go in doomed) Kill(go);
            doomed.Clear();
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component component in go.components) component.destroyed = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Kill(child.gameObject);
        }

        // Calls a script's message by name, private or not, on an enabled MonoBehaviour.
        static void Call(Component component, string message, params object[] arguments)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null || !behaviour.enabled) return;
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }
}
