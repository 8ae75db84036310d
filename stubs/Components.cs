// Stand-in for the Unity engine: 2D physics bodies and box colliders, the camera, the Animator,
// and placeholder art and sound (a Sprite or an AudioClip carries a name only).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                        return body;
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        public Vector2 offset;

        /// <summary>
        /// Ignores scale and rotation here, unlike Unity, whose bounds cover the collider as
        /// transformed in the world.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position + offset, size);
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider) => this.collider = collider;

        public Collider2D collider { get; }

        public GameObject gameObject => collider.gameObject;
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }

        public Vector3 min => center - size * 0.5f;

        public Vector3 max => center + size * 0.5f;

        /// <summary>
        /// Strict and 2D only here; Unity's Bounds.Intersects counts touching edges and checks z
        /// too.
        /// </summary>
        public bool Intersects(Bounds other) =>
            min.x < other.max.x && other.min.x < max.x && min.y < other.max.y && other.min.y < max.y;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public float aspect = 16f / 9f;
    }

    public class AnimatorControllerParameter
    {
        public string name;
    }

    /// <summary>Keeps the values set on it; its parameters are those that its scene declares.</summary>
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public AnimatorControllerParameter[] parameters = new AnimatorControllerParameter[0];

        public void SetBool(string name, bool value) => values[name] = value;

        public void SetFloat(string name, float value) => values[name] = value;

        public void SetTrigger(string name) => values[name] = true;

        public bool GetBool(string name) => values.TryGetValue(name, out var value) && value is true;

        public float GetFloat(string name) => values.TryGetValue(name, out var value) && value is float f ? f : 0;
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public float pitch = 1;

        public bool playOnAwake = true;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true here, while in Unity it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static bool pause;
    }
}
