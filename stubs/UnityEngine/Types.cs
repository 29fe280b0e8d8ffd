// Stand-in for the Unity engine, written from what src/ calls: vectors, physics, rendering, audio,
// input, logging and attributes. Members marked host are for the example.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public Vector2 normalized
        {
            get { return magnitude > 0 ? this * (1 / magnitude) : this; }
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }

        public static Vector2 operator -(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y);
        }

        public static Vector2 operator *(Vector2 a, float d)
        {
            return new Vector2(a.x * d, a.y * d);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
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

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
    }

    public struct Quaternion
    {
        public static readonly Quaternion identity;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;

        public Vector2 position
        {
            // Reading and writing go straight to the transform; in Unity a position set here only
            // reaches the transform after the next physics step.
            get { return transform.position; }
            set { transform.position = value; }
        }
    }

    public class SpringJoint2D : Behaviour
    {
    }

    public class Collider2D : Behaviour
    {
    }

    // Host: the example makes one for each side of a hit.
    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
        public Vector2 relativeVelocity;
    }

    // The pointer is given in world units, so ScreenToWorldPoint is one to one.
    public class Camera
    {
        public static readonly Camera main = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public static class Input
    {
        // Host: set by the example.
        public static Vector3 mousePosition;
    }

    public class AudioClip : Object
    {
    }

    // No sound device: isPlaying (host) tells what plays.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume;
        public float pitch;
        public bool loop;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public static class Debug
    {
        public static void LogWarning(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        // Host: the example ends when this is set.
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped; Unity's attribute keeps them as min and max.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
