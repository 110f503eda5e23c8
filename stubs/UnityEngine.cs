// A plain stand-in for the Unity engine, which can't run here: the members that src/ calls, and a
// few marked "host" for example/ and the tests. It draws nothing and plays no sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public class RequireComponent(Type type) : Attribute
    {
        public Type type = type;
    }

    public class GameObject
    {
        public string name;
        public string tag;
        public bool activeSelf = true;
        public Transform transform;
        List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        // Adds each component that the type requires first.
        Component Add(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (!components.Exists(need.type.IsInstanceOfType)) Add(need.type);
            }
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// Host: calls the method of that name, private ones too, on each component that has one.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToArray())
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component;

    public class Collider : Component;

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        /// Moves along the object's own axes, turned by its Euler angles in the engine's order: z, x, y.
        public void Translate(Vector3 move)
        {
            var angles = new Numerics.Vector3(localEulerAngles.x, localEulerAngles.y, localEulerAngles.z) * MathF.PI / 180;
            var turn = Numerics.Quaternion.CreateFromYawPitchRoll(angles.Y, angles.X, angles.Z);
            var step = Numerics.Vector3.Transform(new Numerics.Vector3(move.x, move.y, move.z), turn);
            localPosition += new Vector3(step.X, step.Y, step.Z);
        }
    }

    public struct Vector3(float x, float y, float z)
    {
        public float x = x, y = y, z = z;

        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);

        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
    }

    public enum KeyCode
    {
        W, A, S, D
    }

    public static class Input
    {
        /// Host: the keys held, and this frame's mouse movement.
        public static HashSet<KeyCode> keys = new();
        public static float mouseX, mouseY;

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        static int Held(KeyCode key) => GetKey(key) ? 1 : 0;

        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => Held(KeyCode.D) - Held(KeyCode.A),
            "Vertical" => Held(KeyCode.W) - Held(KeyCode.S),
            "Mouse X" => mouseX,
            "Mouse Y" => mouseY,
            _ => 0
        };
    }

    /// Host: both are set before each frame.
    public static class Time
    {
        public static float deltaTime, time;
    }

    /// Host: a blank placeholder with no sound data.
    public class AudioClip(string name, float length)
    {
        public string name = name;
        public float length = length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        float endTime;

        public bool isPlaying => clip != null && Time.time < endTime;

        public void Play() => endTime = Time.time + (clip == null ? 0 : clip.length);

        public void Stop() => endTime = 0;
    }

    public class Animator : Component
    {
        Dictionary<string, bool> bools = new();

        public void SetBool(string name, bool value) => bools[name] = value;

        /// Host: reads the value back.
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// Host: raised by Quit.
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// Host: raised with the index of the scene asked for.
        public static event Action<int> sceneLoading;

        public static void LoadScene(int sceneBuildIndex) => sceneLoading?.Invoke(sceneBuildIndex);
    }
}
