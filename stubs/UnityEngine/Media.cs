// Stand-in for Unity's media and scene components: textures, audio, animation, navigation,
// camera, particles. Nothing is drawn or heard: playing prints one line and lasts the clip's
// length of game time; a NavMeshAgent walks straight toward its destination.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    /// <summary>A blank texture: pixels only, no image decoding beyond the PNG's size.</summary>
    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public Color[] GetPixels() { return (Color[])pixels.Clone(); }

        public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            return true;
        }

        /// <summary>
        /// Apply does nothing in this stub; in Unity it uploads the changed pixels to the graphics
        /// card.
        /// </summary>
        public void Apply() { }

        /// <summary>Takes the size from a PNG header; the picture stays blank (missing art is a placeholder).</summary>
        public bool LoadImage(byte[] data)
        {
            // Only PNG data is accepted here; Unity's LoadImage also decodes JPG data, which this
            // stub rejects with false.
            if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
            Resize(BigEndian(data, 16), BigEndian(data, 20));
            return true;
        }

        static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

        internal override Object CloneShallow()
        {
            var copy = (Texture2D)base.CloneShallow();
            copy.pixels = (Color[])pixels.Clone();
            return copy;
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length = 1f) { this.name = name; this.length = length; }
    }

    public enum AudioRolloffMode { Logarithmic, Linear }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake;
        public float volume = 1f;
        public AudioRolloffMode rolloffMode;
        float startTime, endTime = -1;

        public bool isPlaying { get { return endTime >= 0 && (loop || Time.time < endTime); } }

        /// <summary>Seconds into the clip that is playing.</summary>
        public float time { get { return isPlaying ? Time.time - startTime : 0; } }

        public void Play()
        {
            if (clip == null) return;
            Engine.Print("[sound] " + gameObject.name + ": " + clip.name);
            startTime = Time.time;
            endTime = Time.time + clip.length;
        }

        /// <summary>
        /// Pause here forgets the playing position just as Stop does, whereas a paused Unity
        /// AudioSource resumes from where it stopped.
        /// </summary>
        public void Pause() { endTime = -1; }
        public void Stop() { endTime = -1; }
    }

    public enum WrapMode { Default, Once, Loop, PingPong, ClampForever }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationClip(string name, float length = 1f) { this.name = name; this.length = length; }
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public float speed = 1f;
        public WrapMode wrapMode;
        internal float endTime = -1;

        internal bool playing { get { return endTime >= 0 && (wrapMode == WrapMode.PingPong || wrapMode == WrapMode.Loop || Time.time < endTime); } }
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip }; }

        public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }

        public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.playing) return true; return false; } }

        public bool IsPlaying(string name) { return this[name] != null && this[name].playing; }

        /// <summary>Stops the others and plays this clip for its length over its speed.</summary>
        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null)
            {
                Debug.LogError("The animation state " + name + " could not be played because it couldn't be found!");
                return false;
            }
            Stop();
            Engine.Print("[anim] " + gameObject.name + ": " + name);
            s.endTime = Time.time + s.clip.length / Math.Max(Math.Abs(s.speed), 0.0001f);
            return true;
        }

        /// <summary>
        /// There is no blending here: the clip starts at once, while Unity fades it in over a
        /// default of 0.3 seconds as the others fade out.
        /// </summary>
        public void CrossFade(string name) { Play(name); }

        public void Stop() { foreach (AnimationState s in states.Values) s.endTime = -1; }

        internal override Object CloneShallow()
        {
            var copy = (Animation)base.CloneShallow();
            copy.states = new Dictionary<string, AnimationState>();
            foreach (var p in states) copy.states[p.Key] = new AnimationState { clip = p.Value.clip, speed = p.Value.speed, wrapMode = p.Value.wrapMode };
            return copy;
        }
    }

    /// <summary>Walks its transform straight toward the destination at speed, until stopped.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public Vector3 destination;
        bool moving;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            moving = true;
            return true;
        }

        public void Stop() { moving = false; }

        internal void Move(float deltaTime)
        {
            if (!moving || destroyed || !gameObject.active) return;
            Vector3 to = destination - transform.position;
            float distance = Vector3.Distance(destination, transform.position);
            float step = speed * deltaTime;
            transform.position = distance <= step ? destination : transform.position + to * (step / distance);
        }
    }

    public class CharacterController : Collider { }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Play emits nothing in this stub; in Unity it starts the particle system's emission.
        /// </summary>
        public void Play() { }
    }

    public class Camera : Behaviour { }
}
