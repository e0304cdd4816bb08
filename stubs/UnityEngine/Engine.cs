// A plain stand-in for the Unity engine: its attributes, key codes, assets, log and camera.
using System;

namespace UnityEngine {

    [AttributeUsage (AttributeTargets.Field)]
    public class SerializeField : Attribute {
    }

    [AttributeUsage (AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute {
    }

    public enum KeyCode {
    }

    public class Sprite : Object {
    }

    public static class Debug {
        public static void Log (object message) {
            Console.WriteLine (message);
        }
    }

    public class Camera : Behaviour {
        public static Camera current;
    }
}
