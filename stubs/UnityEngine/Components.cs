// Stand-in for the Unity engine: the built-in components the scripts use. Nothing is drawn and no sound is made.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    // Two colliders touch when their centres are closer than the sum of their radii.
    public class Collider2D : Behaviour
    {
        public float radius = 0.5f;
    }

    public class CapsuleCollider2D : Collider2D { }

    public class BoxCollider2D : Collider2D { }

    // Keeps the bools set and the triggers fired; both are made on first use, so copies of a prefab share neither.
    public class Animator : Component
    {
        public Dictionary<string, bool> bools;
        public List<string> triggers;
        public void SetBool(string name, bool value) => (bools ??= new Dictionary<string, bool>())[name] = value;
        public void SetTrigger(string name) => (triggers ??= new List<string>()).Add(name);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object { }

    // Keeps the clip it last played.
    public class AudioSource : Component
    {
        public float volume = 1;
        public AudioClip clip;
        public void PlayOneShot(AudioClip clip) => this.clip = clip;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Component
    {
        public int sortingOrder;
    }
}
