// Stand-in for the Unity engine's built-in components and assets that the scripts use: GUI elements, audio
// (each call printed on one line), rigid body, box collider, renderer and materials, animation. Nothing is
// drawn or played; the values are kept so that a host can show them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }
    public class AnimationClip : Object { }

    public class GUIElement : Behaviour
    {
        // The element's rectangle is centred on its position and sized by its localScale, in viewport units.
        public bool HitTest(Vector2 screenPosition)
        {
            Vector3 at = transform.position, size = transform.localScale;
            return Math.Abs(screenPosition.x / Screen.width - at.x) <= size.x / 2
                && Math.Abs(screenPosition.y / Screen.height - at.y) <= size.y / 2;
        }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class GUIText : GUIElement
    {
        public string text = "";
        public Material material = new();
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Print("Play");
        public void Stop() => Print("Stop");
        public void Pause() => Print("Pause");
        void Print(string call) => Console.WriteLine($"AudioSource {gameObject.name}: {call} {clip?.name}");
    }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionY = 1, FreezeRotationX = 2, FreezeRotationY = 4, FreezeRotationZ = 8 }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public Vector3 velocity, angularVelocity;
        public bool isKinematic, useGravity = true;
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value.normalized; }
    }

    // A box: the object's position and localScale.
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        internal Collision(GameObject other, ContactPoint contact)
        {
            gameObject = other;
            contacts = new[] { contact };
        }

        public GameObject gameObject { get; }
        public ContactPoint[] contacts { get; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        Dictionary<string, object> values = new();
        public void SetFloat(string propertyName, float value) => values[propertyName] = value;
        public void SetTextureOffset(string propertyName, Vector2 offset) => values[propertyName + " offset"] = offset;

        internal Material Copy()
        {
            var copy = (Material)MemberwiseClone();
            copy.values = new(values);
            return copy;
        }

        /// <summary>
        /// Lists the values set so far, unlike Unity's Object.ToString, which gives the name and
        /// the type.
        /// </summary>
        public override string ToString() => string.Join(", ", values.Select(v => $"{v.Key} {v.Value}"));
    }

    public class Renderer : Component
    {
        public Material[] materials = { new() };
        /// <summary>
        /// The getter returns the first material as it stands, unlike Unity, which gives each
        /// renderer its own copy of the material on first read.
        /// </summary>
        public Material material { get => materials[0]; set => materials[0] = value; }

        internal override Component Copy(GameObject owner)
        {
            var copy = (Renderer)base.Copy(owner);
            copy.materials = materials.Select(m => m.Copy()).ToArray();
            return copy;
        }
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new();
        AnimationClip defaultClip;
        string playing;

        public AnimationClip clip
        {
            get => defaultClip;
            set { defaultClip = value; AddClip(value, value.name); }
        }

        /// <summary>
        /// The clip argument is ignored and only a speed state is kept under the name, unlike
        /// Unity, which stores the clip so that Play can run it.
        /// </summary>
        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState();
        public AnimationState this[string name] => states.GetValueOrDefault(name);
        public void Play(string animation) => playing = animation;

        internal override Component Copy(GameObject owner)
        {
            var copy = (Animation)base.Copy(owner);
            copy.states = states.ToDictionary(s => s.Key, s => new AnimationState { speed = s.Value.speed });
            return copy;
        }

        public override string ToString() => $"playing {playing}; " + string.Join(", ", states.Select(s => $"{s.Key} speed {s.Value.speed:0.###}"));
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenuAttribute : Attribute
    {
        public AddComponentMenuAttribute(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponentAttribute : Attribute
    {
        public RequireComponentAttribute(Type requiredComponent) { }
    }
}
