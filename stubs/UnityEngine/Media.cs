// Stand-in for the Unity engine: camera, sound, animation, lines and particles. Nothing is drawn or
// heard: a sound prints one line, and clips only keep time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => Engine.objects
            .Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Ray ViewportPointToRay(Vector3 position)
        {
            float h = MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            var d = transform.forward + transform.right * ((position.x - 0.5f) * 2 * h * Screen.width / Screen.height) + transform.up * ((position.y - 0.5f) * 2 * h);
            return new Ray(transform.position, d);
        }
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null && !AudioListener.pause) Engine.Log("sound: " + clip.name);
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public class AnimationClip : Object
    {
        public float length = 1;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        public float speed = 1;
        internal AnimationClip clip;
    }

    // A looping clip plays until another replaces it; any other stops after its length.
    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string current;
        float startTime;

        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip };
        public AnimationClip GetClip(string name) => states.TryGetValue(name, out var s) ? s.clip : null;
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;

        public bool Play(string animation)
        {
            if (!states.ContainsKey(animation)) return false;
            current = animation;
            startTime = Time.time;
            return true;
        }

        public void CrossFade(string animation)
        {
            if (!IsPlaying(animation)) Play(animation);
        }

        public bool IsPlaying(string name) => name == current &&
            (states[name].clip.wrapMode == WrapMode.Loop || (Time.time - startTime) * states[name].speed < states[name].clip.length);

        internal override Component Copy()
        {
            var copy = (Animation)base.Copy();
            copy.states = states.ToDictionary(s => s.Key, s => new AnimationState { clip = s.Value.clip, speed = s.Value.speed });
            return copy;
        }
    }

    // A triggered state lasts stateLength seconds, then the default state returns.
    public class Animator : Behaviour
    {
        public float stateLength = 1;
        string state;
        float until;

        public void SetTrigger(string name)
        {
            state = name;
            until = Time.time + stateLength;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(Time.time < until ? state : null);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) => this.state = state;
        public bool IsName(string name) => name == state;
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[2];
        public float startWidth, endWidth;
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        internal override Component Copy()
        {
            var copy = (LineRenderer)base.Copy();
            copy.positions = (Vector3[])positions.Clone();
            return copy;
        }
    }

    public class ParticleSystem : Component { }

    public static class Resources
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "Resources");

        // A sound file of that name in the resources folder, or null.
        public static Object Load(string name) =>
            Directory.Exists(path) && Directory.GetFiles(path, name + ".*").Length > 0 ? new AudioClip { name = name } : null;
    }
}
