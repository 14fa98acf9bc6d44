// Stand-in for the Unity engine: the built-in components the game uses, with no physics or
// rendering beyond what the game reads back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        /// <summary>
        /// Unlike Unity, no physics moves the body by this velocity here. It is only stored and
        /// read back.
        /// </summary>
        public Vector3 velocity;
    }

    public class Collider : Behaviour
    {
    }

    public class Collision
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
    }

    public class Material
    {
        private readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public void SetTextureOffset(string name, Vector2 offset)
        {
            offsets[name] = offset;
        }

        public Vector2 GetTextureOffset(string name)
        {
            return offsets.TryGetValue(name, out Vector2 offset) ? offset : new Vector2(0f, 0f);
        }
    }

    public class Camera : Behaviour
    {
        public int targetDisplay;
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float length;
    }

    /// <summary>Plays nothing; it says on the console which object animates.</summary>
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] => states[name];

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { length = clip.length };
        }

        /// <summary>
        /// Plays no clip and writes the object name to the console. Unity plays the default
        /// animation.
        /// </summary>
        public void Play()
        {
            Console.WriteLine("animation: " + gameObject.name);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
