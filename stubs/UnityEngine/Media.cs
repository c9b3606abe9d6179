// Stand-in for Unity's Animator, legacy Animation, ParticleSystem and audio. Nothing is drawn or
// heard: a state, clip or sound lasts the length its builder gave it, advancing with the frames.
// An Animator holds named states (length, loop, the state that follows, events at given times
// sent to the object's scripts as Unity's animation events are) and transitions taken on a
// trigger or a bool; the scene builders set these up (AddState, AddEvent, AddTransition).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimatorState
    {
        public string name;
        public float length;
        public bool loop;
        public string next;
        public readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
    }

    public class AnimatorTransition
    {
        public string from;
        public string to;
        public string trigger;
        public string boolName;
        public bool boolValue;
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public List<AnimatorState> states = new List<AnimatorState>();
        public List<AnimatorTransition> transitions = new List<AnimatorTransition>();
        private string current;
        private float stateTime;
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private HashSet<string> triggers = new HashSet<string>();

        public AnimatorState AddState(string name, float length, bool loop = false, string next = null)
        {
            var s = new AnimatorState { name = name, length = length, loop = loop, next = next };
            states.Add(s);
            return s;
        }

        public void AddEvent(string state, float time, string function)
        {
            Find(state).events.Add(new KeyValuePair<float, string>(time, function));
        }

        public void AddTransition(string from, string to, string trigger = null, string boolName = null, bool boolValue = true)
        {
            transitions.Add(new AnimatorTransition { from = from, to = to, trigger = trigger, boolName = boolName, boolValue = boolValue });
        }

        public string CurrentStateName { get { return current; } }

        private AnimatorState Find(string name)
        {
            return states.FirstOrDefault(s => s.name == name);
        }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        private void OnEnable()
        {
            if (current == null && states.Count > 0) Enter(states[0].name, 0f);
        }

        private void Enter(string name, float normalizedTime)
        {
            AnimatorState s = Find(name);
            current = name;
            stateTime = s != null ? s.length * normalizedTime : 0f;
            FireEvents(s, -1f, stateTime);
        }

        public void Play(string stateName)
        {
            Play(stateName, -1, 0f);
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (Find(stateName) == null)
            {
                Debug.LogWarning("Animator.Play: state '" + stateName + "' could not be found on " + name);
                return;
            }
            Enter(stateName, Math.Max(0f, normalizedTime));
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            AnimatorState s = states.FirstOrDefault(x => StringToHash(x.name) == stateNameHash || StringToHash("Base Layer." + x.name) == stateNameHash);
            // A hash that matches no state is skipped silently here, while Unity logs a warning,
            // as the string overload does.
            if (s != null) Enter(s.name, Math.Max(0f, normalizedTime));
        }

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name)
        {
            bool v;
            return bools.TryGetValue(name, out v) && v;
        }

        /// <summary>
        /// The layerIndex argument is ignored and the hash always carries the "Base Layer." prefix.
        /// On a looping state, normalizedTime wraps back toward 0 after each pass because stateTime
        /// does, whereas Unity's keeps growing by one whole number per completed loop.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimatorState s = Find(current ?? string.Empty);
            float length = s != null ? s.length : 0f;
            return new AnimatorStateInfo
            {
                fullPathHash = StringToHash("Base Layer." + current),
                normalizedTime = length > 0 ? stateTime / length : 1f,
                length = length
            };
        }

        private void Update()
        {
            foreach (AnimatorTransition t in transitions)
            {
                if (t.from != null && t.from != current) continue;
                if (t.trigger != null)
                {
                    if (!triggers.Contains(t.trigger)) continue;
                    triggers.Remove(t.trigger);
                }
                else if (t.boolName != null)
                {
                    if (GetBool(t.boolName) != t.boolValue || current == t.to) continue;
                }
                else continue;
                Enter(t.to, 0f);
                return;
            }
            AnimatorState s = Find(current ?? string.Empty);
            if (s == null) return;
            float before = stateTime;
            stateTime += Time.deltaTime * speed;
            FireEvents(s, before, stateTime);
            if (s.length <= 0 || stateTime < s.length) return;
            if (s.loop)
            {
                stateTime -= s.length;
                FireEvents(s, -1f, stateTime);
            }
            else if (s.next != null && current == s.name)
            {
                Enter(s.next, 0f);
            }
        }

        private void FireEvents(AnimatorState s, float after, float upTo)
        {
            if (s == null) return;
            foreach (var e in s.events.ToList())
            {
                if (e.Key > after && e.Key <= upTo && current == s.name && !destroyed)
                    gameObject.SendMessage(e.Value, null, SendMessageOptions.RequireReceiver);
            }
        }
    }

    public class AnimationClip : Object
    {
        public float length;
        public bool loop;

        public AnimationClip()
        {
        }

        /// <summary>
        /// Unity's AnimationClip has no such constructor, and its length is read-only, taken from
        /// its curves. Here length and loop are plain fields the caller sets.
        /// </summary>
        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        public List<AnimationClip> clips = new List<AnimationClip>();
        private AnimationClip playing;
        private float playTime;

        // The clip played last, still playing or not (the host shows it).
        public AnimationClip LastPlayed { get; private set; }

        public void AddClip(AnimationClip newClip, string newName)
        {
            newClip.name = newName;
            clips.Add(newClip);
            if (clip == null) clip = newClip;
        }

        public AnimationClip GetClip(string clipName)
        {
            return clips.FirstOrDefault(c => c.name == clipName);
        }

        public bool Play()
        {
            if (clip == null) return false;
            playing = LastPlayed = clip;
            playTime = 0;
            return true;
        }

        public bool Play(string animation)
        {
            AnimationClip c = GetClip(animation);
            if (c == null) return false;
            playing = LastPlayed = c;
            playTime = 0;
            return true;
        }

        public void Stop()
        {
            playing = null;
        }

        public bool isPlaying { get { return playing != null; } }

        public bool IsPlaying(string clipName)
        {
            return playing != null && playing.name == clipName;
        }

        private void Update()
        {
            if (playing == null) return;
            playTime += Time.deltaTime;
            if (playTime >= playing.length)
            {
                if (playing.loop) playTime -= Math.Max(playing.length, Time.deltaTime);
                else playing = null;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return clips.GetEnumerator();
        }
    }

    public class ParticleSystem : Behaviour
    {
        public float duration = 1f;
        public bool loop;
        private bool playing;
        private float playTime;

        public void Play()
        {
            playing = true;
            playTime = 0;
        }

        public void Stop()
        {
            playing = false;
        }

        public bool isPlaying { get { return playing; } }

        private void Update()
        {
            if (!playing || loop) return;
            playTime += Time.deltaTime;
            if (playTime >= duration) playing = false;
        }
    }

    public class AudioClip : Object
    {
        private float lengthField;

        public float length { get { return lengthField; } }

        /// <summary>
        /// Unity's AudioClip.Create takes a length in samples plus a channel count and frequency.
        /// This one takes the length in seconds directly and holds no sample data.
        /// </summary>
        public static AudioClip Create(string name, float lengthSeconds)
        {
            return new AudioClip { name = name, lengthField = lengthSeconds };
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public float time;
        private bool playing;
        private bool paused;

        public bool isPlaying { get { return playing && !paused; } }

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            paused = false;
            time = 0;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause() { if (playing) paused = true; }
        public void UnPause() { paused = false; }

        private void Update()
        {
            if (!playing || paused || clip == null) return;
            time += Time.deltaTime;
            if (time >= clip.length)
            {
                if (loop) time = 0;
                else playing = false;
            }
        }
    }
}
