// Stand-in for Unity's sound, animation and rendering components: AudioSource and Animation only
// record what they were asked to do; Animator runs its states on the simulated clock.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;
        public readonly List<string> Played = new List<string>();

        public void Play() { isPlaying = true; Played.Add(clip?.name); }
        public void PlayOneShot(AudioClip oneShot) { Played.Add(oneShot?.name); }
        public void Stop() { isPlaying = false; }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public class AnimationClip : Object
    {
        public bool legacy;
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        public string Playing;

        public AnimationClip GetClip(string name) { return new AnimationClip { name = name }; }
        public void Play() { Playing = clip?.name; }
        public void Play(string animation) { Playing = animation; }
    }

    public struct AnimatorStateInfo { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public string State;
        public readonly Dictionary<string, float> Floats = new Dictionary<string, float>();
        public readonly Dictionary<string, bool> Bools = new Dictionary<string, bool>();

        public void Play(string stateName) { State = stateName; }
        public void SetBool(string name, bool value) { Bools[name] = value; }
        public void SetFloat(string name, float value) { Floats[name] = value; }
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class BoxCollider2D : Behaviour { }

    public class CircleCollider2D : Behaviour { }

    public enum HorizontalWrapMode { Wrap, Overflow }
}
