// Stand-in for Unity's components, input, time, settings and scene loading, written from what
// src/ calls; nothing here is taken from Unity's code.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color;
    }

    /// <summary>
    /// Keeps the parameters the scripts set, for the host to read.
    /// </summary>
    public class Animator : Component
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0;
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Plays nothing; it keeps whether it is playing until stopped.
    /// </summary>
    public class AudioSource : Component
    {
        public float volume = 1;

        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip clip) => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Collider2D : Component
    {
    }

    public class Collision2D
    {
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePositionX = 1,
        FreezePositionY = 2,
        FreezeRotation = 4,
        FreezeAll = 7
    }

    /// <summary>
    /// A body of mass 1 under gravity; it detects no collisions, the host sends those.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
        public float gravityScale = 1;
        Vector2 force;

        /// <summary>
        /// A force changes the velocity at the next physics step; an impulse at once.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (mode == ForceMode2D.Impulse)
            {
                velocity += force;
            }
            else
            {
                this.force += force;
            }
        }

        internal void Simulate(float deltaTime)
        {
            velocity += force * deltaTime + new Vector2(0, -9.81f) * (gravityScale * deltaTime);
            force = new Vector2(0, 0);
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0)
            {
                velocity.x = 0;
            }
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0)
            {
                velocity.y = 0;
            }
            transform.Translate(velocity * deltaTime);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Time
    {
        public static float time => Host.Frame / (float)Host.FrameRate;

        public static float deltaTime => 1f / Host.FrameRate;
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
    }

    public enum KeyCode
    {
        C,
        X,
        Z,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Host.Held.Contains(key);

        /// <summary>
        /// True only in the frame of the press.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Host.Pressed.TryGetValue(key, out var frame) && frame == Host.Frame;

        /// <summary>
        /// The horizontal axis, the one src/ reads: -1, 0 or 1 from the arrows.
        /// </summary>
        public static float GetAxisRaw(string axisName) => (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>
        /// Loads the scene at the end of the frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Host.PendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Host.SceneName };
    }
}
