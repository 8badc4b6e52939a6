// Stand-in for the Unity engine: bodies, colliders, sprites, renderers, animators and sound.
// Written from what the scripts use; it is not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 position => transform.position;
    }

    public class Collider2D : Behaviour
    {
        /// <summary>The body on this object or the nearest parent.</summary>
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody2D>();
                    if (body != null) return body;
                }
                return null;
            }
        }

        internal virtual bool OverlapPoint(Vector2 point) => false;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool OverlapPoint(Vector2 point) => Vector2.Distance(transform.position, point) <= radius;
    }

    /// <summary>A blank placeholder picture with a name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    /// <summary>A blank placeholder sound with a name.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public string sortingLayerName = "Default";
    }

    public class TrailRenderer : Renderer
    {
    }

    /// <summary>Keeps the bools and triggers set on it.</summary>
    public class Animator : Behaviour
    {
        internal readonly SortedDictionary<string, bool> parameters = new SortedDictionary<string, bool>(StringComparer.Ordinal);

        public void SetBool(string name, bool value) => parameters[name] = value;

        public void SetTrigger(string name) => parameters[name] = true;

        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
    }

    /// <summary>Prints the clip it plays.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play()
        {
            if (isActiveAndEnabled) Console.WriteLine("sound: " + clip?.name);
        }
    }
}
