// Stand-in for the game engine's scripting API (UnityEngine), not the engine itself: input, time,
// the log and level loading, as the engine's loop in Engine.cs feeds them.
namespace UnityEngine
{
    public enum KeyCode
    {
        Space
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 rawPosition;
    }

    // Keys and touches given to the engine are seen during the next frame only.
    public static class Input
    {
        public static int touchCount
        {
            get { return Engine.touches.Count; }
        }

        public static Touch GetTouch(int index)
        {
            return Engine.touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.keys.Contains(key);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        // Takes effect at the start of the next frame.
        public static void LoadLevel(string name)
        {
            Engine.pending = name;
        }
    }
}
