// Engine stand-in: time, input, screen, camera, application, logging, scene loading, and the
// rendering, sound and animation components, which hold plain state here.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = EngineLoop.FrameTime;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308
    }

    /// <summary>Input as the host feeds it: keys held, pressed and released in this frame, the mouse.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly HashSet<int> buttonsUp = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }

        /// <summary>No wheel turns here: the host has no scroll command.</summary>
        public static float GetAxis(string axisName)
        {
            // An axis name that is not set up also gives 0 here. Unity throws an ArgumentException
            // for it.
            return 0f;
        }

        public static void PressKey(KeyCode key)
        {
            held.Add(key);
            down.Add(key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            held.Remove(key);
            up.Add(key);
        }

        public static void ReleaseMouseButton(int button) { buttonsUp.Add(button); }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            buttonsUp.Clear();
        }

        internal static void Clear()
        {
            EndFrame();
            held.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; private set; }

        /// <summary>The desktop's resolution, which full screen uses.</summary>
        public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get { return EngineLoop.PersistentDataPath; } }

        public static void Quit()
        {
            EngineLoop.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { EngineLoop.Log.WriteLine(message); }
        public static void LogError(object message) { EngineLoop.Log.WriteLine("Error: " + message); }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static Texture2D texture { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            // The hotspot and cursorMode arguments are ignored, and only the texture is kept.
            Cursor.texture = texture;
        }
    }

    /// <summary>An orthographic camera: one world unit per pixel when orthographicSize is half the screen height.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 384f;

        public static Camera main
        {
            get
            {
                // Unity's Camera.main also requires the Camera component to be enabled. This stub
                // does not check enabled.
                foreach (GameObject go in EngineLoop.SceneObjects())
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.FindComponent(typeof(Camera)) != null)
                        return (Camera)go.FindComponent(typeof(Camera));
                return null;
            }
        }

        float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 camera = transform.position;
            return new Vector3(camera.x + (position.x - Screen.width / 2f) * UnitsPerPixel,
                               camera.y + (position.y - Screen.height / 2f) * UnitsPerPixel,
                               camera.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 camera = transform.position;
            return new Vector3((position.x - camera.x) / UnitsPerPixel + Screen.width / 2f,
                               (position.y - camera.y) / UnitsPerPixel + Screen.height / 2f,
                               position.z - camera.z);
        }
    }

    public class AsyncOperation
    {
        readonly string sceneName;
        bool activation = true;

        internal AsyncOperation(string sceneName)
        {
            this.sceneName = sceneName;
            EngineLoop.RequestScene(sceneName);
        }

        /// <summary>The load is done at once; it waits at 0.9 while activation is held back.</summary>
        public float progress { get { return activation ? 1f : 0.9f; } }

        public bool allowSceneActivation
        {
            get { return activation; }
            set
            {
                activation = value;
                EngineLoop.RequestScene(value ? sceneName : null);
            }
        }
    }

    public class Renderer : Component
    {
        public Material material;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        internal override void OnAdded()
        {
            if (gameObject.placeholder)
                sprite = Assets.SpriteFor(gameObject);
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float range = 10f;
    }

    public class Rigidbody2D : Component { }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, string> states = new Dictionary<int, string>();
        readonly List<string> layers = new List<string> { "Base Layer" };

        /// <summary>The state last played on each layer.</summary>
        public string GetPlayedState(int layer)
        {
            string state;
            return states.TryGetValue(layer, out state) ? state : null;
        }

        public void Play(string stateName) { Play(stateName, 0, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            states[layer < 0 ? 0 : layer] = stateName;
        }

        public int GetLayerIndex(string layerName)
        {
            // An unknown layer name is added here and given the next index. Unity returns -1 for
            // it.
            if (!layers.Contains(layerName))
                layers.Add(layerName);
            return layers.IndexOf(layerName);
        }
    }

    public class ParticleSystem : Component
    {
        float lifetime = 5f;
        float size = 1f;
        float rate = 10f;

        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct MinMaxCurve
        {
            public float constantMin;
            public float constantMax;

            public MinMaxCurve(float constant) { constantMin = constant; constantMax = constant; }
            public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; }

            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }

            public MinMaxCurve startLifetime
            {
                get { return new MinMaxCurve(system.lifetime); }
                // Only constantMax is kept, so a min-max range reads back as one constant. Unity
                // keeps both ends.
                set { system.lifetime = value.constantMax; }
            }

            public MinMaxCurve startSize
            {
                get { return new MinMaxCurve(system.size); }
                set { system.size = value.constantMax; }
            }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public MinMaxCurve rateOverTime
            {
                get { return new MinMaxCurve(system.rate); }
                set { system.rate = value.constantMax; }
            }
        }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    /// <summary>Records what plays: a source plays from Play until its clip's length has passed, or until Stop when it loops.</summary>
    public class AudioSource : Behaviour
    {
        float sourceVolume = 1f;
        float startTime = -1f;

        public AudioClip clip;
        public float pitch = 1f;
        public bool loop;
        public bool ignoreListenerVolume;

        public float volume
        {
            get { return sourceVolume; }
            set { sourceVolume = Mathf.Clamp01(value); }
        }

        public bool isPlaying
        {
            get
            {
                if (startTime < 0f || clip == null || !gameObject.activeInHierarchy)
                    return false;
                return loop || Time.time - startTime < clip.length / Mathf.Max(Mathf.Abs(pitch), 0.01f);
            }
        }

        public void Play()
        {
            if (clip != null)
                startTime = Time.time;
        }

        public void Stop()
        {
            startTime = -1f;
        }
    }

}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return new AsyncOperation(sceneName);
        }
    }
}
