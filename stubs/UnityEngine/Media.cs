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

    /// <summary>
    /// Runs the states named in states ("Name=seconds[/floatParameter][:Behaviour,...][>Next]; ..."),
    /// the first being the default: a timed state lasts its seconds (divided by speed and by the
    /// parameter), then its StateMachineBehaviours get OnStateExit and Next is entered. Play enters a
    /// state at once, exiting the current one. A state without seconds holds until Play.
    /// </summary>
    public class Animator : Behaviour
    {
        public string states = "";
        public float speed = 1;
        public string State;
        private float _elapsed;
        private bool _started;
        public readonly Dictionary<string, float> Floats = new Dictionary<string, float>();
        public readonly Dictionary<string, bool> Bools = new Dictionary<string, bool>();

        public void Play(string stateName) { _started = true; Enter(stateName); }
        public void SetBool(string name, bool value) { Bools[name] = value; }
        public void SetFloat(string name, float value) { Floats[name] = value; }

        /// <summary>Keeps the game busy, unless the player may cut the state short with a tap (its object has an enabled Button).</summary>
        internal bool Running { get { return (!_started ? states != "" : speed > 0 && Length(State) > 0) && GetComponent<UI.Button>()?.enabled != true; } }

        internal void Tick(float deltaTime)
        {
            if (!_started)
            {
                _started = true;
                Enter(states.Split('=', ';', ':', '>')[0].Trim());
            }
            if (speed <= 0 || Length(State) <= 0) return;
            _elapsed += deltaTime * speed;
            if (_elapsed >= Length(State)) Enter(Part(State, '>'));
        }

        private void Enter(string next)
        {
            string exited = State;
            State = next;
            _elapsed = 0;
            foreach (string type in (Part(exited, ':') ?? "").Split(',', System.StringSplitOptions.RemoveEmptyEntries))
            {
                var behaviour = (StateMachineBehaviour)System.Activator.CreateInstance(Resources.FindType(type.Trim(), typeof(StateMachineBehaviour)));
                behaviour.OnStateExit(this, new AnimatorStateInfo(), 0);
            }
        }

        private string Definition(string state)
        {
            foreach (string d in states.Split(';'))
                if (state != null && d.Split('=', ':', '>')[0].Trim() == state) return d;
            return "";
        }

        /// <summary>The text after marker in the state's definition, up to the next marker.</summary>
        private string Part(string state, char marker)
        {
            string d = Definition(state);
            int at = d.IndexOf(marker);
            if (at < 0) return null;
            string rest = d.Substring(at + 1);
            int end = rest.IndexOfAny(new[] { '>', ':' });
            return (end < 0 ? rest : rest.Substring(0, end)).Trim();
        }

        private float Length(string state)
        {
            string seconds = Part(state, '=');
            if (string.IsNullOrEmpty(seconds)) return 0;
            string[] parts = seconds.Split('/');
            float length = float.Parse(parts[0], System.Globalization.CultureInfo.InvariantCulture);
            return parts.Length > 1 && Floats.TryGetValue(parts[1].Trim(), out float divisor) ? length / divisor : length;
        }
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
