// Stand-in for Unity's value types, built-in components and UI (UnityEngine, UnityEngine.UI):
// not Unity. The components only hold their data; nothing is drawn, simulated or heard.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object other) => other is Vector3 v && this == v;
        public override int GetHashCode() => (x, y, z).GetHashCode();
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    /// <summary>Holds its Euler angles; no rotation arithmetic is called.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => new Quaternion();
        /// <summary>
        /// Keeps the angles exactly as given, so Euler(0, 0, -90) still reads z = -90, whereas
        /// Unity reports eulerAngles in the range 0 to 360 (270 here).
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Color32
    {
        public byte r, g, b, a;
        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static float Sign(float f) => f >= 0 ? 1 : -1;
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
    }

    public class Sprite : Object { }
    public class Material : Object { public Color color = new Color(1, 1, 1); }
    public class AudioClip : Object { }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1, mass = 1;
        public Vector2 velocity;
        /// <summary>
        /// Changes velocity at once by force / mass × fixedDeltaTime, whereas Unity holds the force
        /// and applies it in the next physics step.
        /// </summary>
        public void AddForce(Vector2 force) { velocity += force / mass * Time.fixedDeltaTime; }
    }

    public class Collider2D : Behaviour { public bool isTrigger, usedByEffector; }
    public class BoxCollider2D : Collider2D { public Vector2 size; }
    public class PolygonCollider2D : Collider2D { public Vector2[] points = new Vector2[0]; }
    public class PlatformEffector2D : Behaviour { public int colliderMask; }

    /// <summary>Built by the host when it delivers OnCollisionEnter2D.</summary>
    public class Collision2D
    {
        public readonly GameObject gameObject;
        public Collision2D(GameObject gameObject) { this.gameObject = gameObject; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
        public bool flipX, flipY;
        public Material material;
        /// <summary>
        /// Both properties share one field, unlike Unity, where reading material gives the renderer
        /// its own copy of the shared material.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];
        public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => Host.components.Find(c => c is Camera && c.CompareTag("MainCamera") && c.gameObject.activeInHierarchy) as Camera;
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    /// <summary>Emits for its duration after Play, on scaled time.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        float stopAt = float.NegativeInfinity;
        public bool isEmitting => Time.time < stopAt;
        /// <summary>
        /// There is no looping here, so isEmitting turns false once duration has passed, while
        /// Unity keeps a looping system emitting.
        /// </summary>
        public void Play() { stopAt = Time.time + duration; }
        public void Stop() { stopAt = float.NegativeInfinity; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, isPlaying;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Only records the clip and ignores volumeScale, while Unity plays the clip scaled by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { oneShots.Add(clip); }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        [NonSerialized] public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    public class Text : MonoBehaviour { public string text; }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }
}
