// A stand-in for the Unity engine, not the engine: the components that src/ uses. Physics only
// moves bodies by their velocity; sounds, animator parameters and particles are printed lines.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity = velocity + force / mass * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
        }

        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode = ForceMode2D.Force)
        {
            // The position is ignored, so no torque arises, unlike Unity, where a force applied
            // off the centre of mass also turns the body.
            AddForce(force, mode);
        }
    }

    /// <summary>
    /// Has no shape here and nothing detects overlaps; unlike Unity, contacts only arrive as
    /// messages the host sends.
    /// </summary>
    public class Collider2D : Behaviour
    {
    }

    public class Collision2D
    {
        public Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; }

        public Transform transform => collider.transform;
    }

    public class Animator : Behaviour
    {
        public readonly SortedDictionary<string, bool> parameters = new SortedDictionary<string, bool>();

        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
            Engine.Log(this.name + " " + name + " = " + value);
        }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            Engine.Log(this.name + " trigger " + name);
        }

        public void ResetTrigger(string name)
        {
            parameters[name] = false;
        }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1f;
        float end;

        public bool isPlaying => Time.time < end;

        public void Play()
        {
            end = Time.time + (clip ? clip.length : 0f);
            Sound(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            Sound(clip, volumeScale);
        }

        void Sound(AudioClip played, float volume)
        {
            Engine.Log("sound " + (played ? played.name : "none") + " from " + name + ", volume " + volume.ToString("0.##") + ", pitch " + pitch.ToString("0.##"));
        }
    }

    public class ParticleSystem : Component
    {
        public void Play()
        {
            // Only prints a line here; Unity's ParticleSystem.Play starts emitting particles.
            Engine.Log("particles " + name + " play");
        }

        public void Stop()
        {
            Engine.Log("particles " + name + " stop");
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color color) ? color : Color.white;
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
