// Stand-in for the Unity engine API (UnityEngine): sound, animation, GUI text and textures, cameras.
// Nothing is drawn or played: what the player would see or hear is written as one log line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1;

        public void Play() => Heard(clip, loop ? " (looping)" : "");
        /// <summary>
        /// volumeScale is ignored here and the clip is only logged, while in Unity it scales how
        /// loud the one-shot plays.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Heard(clip, "");

        void Heard(AudioClip played, string how)
        {
            if (played && AudioListener.volume > 0) Debug.Log($"sound: {played.name}{how} from {name}");
        }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are dropped here, while a Unity Texture2D keeps them as its size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class GUIElement : Behaviour
    {
        // The element covers its scale's share of the screen, centred on its viewport position.
        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 centre = transform.position, size = transform.localScale;
            return enabled && gameObject.activeInHierarchy
                && Math.Abs(screenPosition.x - centre.x * Screen.width) <= size.x * Screen.width / 2
                && Math.Abs(screenPosition.y - centre.y * Screen.height) <= size.y * Screen.height / 2;
        }
    }

    public class GUIText : GUIElement
    {
        string shown = "";
        public int fontSize;

        public string text
        {
            get => shown;
            set { shown = value; Debug.Log($"text {name}: {value}"); }
        }
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class TextMesh : Component
    {
        string shown = "";

        public string text
        {
            get => shown;
            set { shown = value; Debug.Log($"text {name}: {value}"); }
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationState
    {
        public float speed = 1, time, length;
        public WrapMode wrapMode;
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        List<(string name, AnimationState state)> clips = new List<(string, AnimationState)>();

        /// <summary>Adds a clip of the given length; the first one added is the default clip.</summary>
        public void AddClip(string name, float length) => clips.Add((name, new AnimationState { length = length }));

        public AnimationState this[string name] => clips.FirstOrDefault(c => c.name == name).state;
        public bool isPlaying => clips.Any(c => c.state.playing);

        public bool Play() => clips.Count > 0 && Play(clips[0].name);

        public bool Play(string name)
        {
            var state = this[name];
            if (state == null) return false;
            foreach (var c in clips.Where(c => c.state != state)) c.state.playing = false;
            if (!state.playing) state.time = state.speed < 0 ? state.length : 0;
            state.playing = true;
            Debug.Log($"animation: {name} on {this.name}{(state.speed < 0 ? " (backwards)" : "")}");
            return true;
        }

        public void Stop()
        {
            foreach (var c in clips) { c.state.playing = false; c.state.time = 0; }
        }

        public void Rewind(string name) => this[name].time = 0;

        internal void Advance(float dt)
        {
            foreach (var s in clips.Select(c => c.state).Where(s => s.playing))
            {
                s.time += dt * s.speed;
                if (s.time >= 0 && s.time <= s.length) continue;
                // PingPong wraps back to the start here just like Loop, while Unity plays a
                // PingPong clip forward and then backward in turn.
                if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) s.time = ((s.time % s.length) + s.length) % s.length;
                else if (s.wrapMode == WrapMode.ClampForever) s.time = Mathf.Clamp(s.time, 0, s.length);
                else { s.playing = false; s.time = 0; }
            }
        }

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (Animation)base.CloneFor(owner);
            copy.clips = clips.Select(c => (c.name, new AnimationState { length = c.state.length, speed = c.state.speed, wrapMode = c.state.wrapMode })).ToList();
            return copy;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// Any camera on an active object tagged MainCamera counts here, enabled or not, while
        /// Unity's Camera.main returns only an enabled camera.
        /// </summary>
        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2), aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((2 * position.x / Screen.width - 1) * tan * aspect, (2 * position.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
    }

    public class ParticleSystem : Component
    {
        public void Play() => Debug.Log($"particles: {name}");
    }
}
