// Stand-in for the Unity engine: Animator playing clips that the host registers per trigger, with clip events.
// Host-facing: animator.AddClip(string trigger, AnimationClip clip); new AnimationClip(float length, params AnimationEvent[] events);
// new AnimationEvent { time = 0.5f, functionName = "OnAnimationOver50" }.
// A trigger (by name or Animator.StringToHash) starts its clip from 0 and replaces the playing one; the clip's events
// are sent as messages to the animator's GameObject when the clip time (scaled time x speed) reaches them.
// Triggers without a clip do nothing. Deactivating or disabling the animator stops the clip, as Unity resets it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AnimationEvent
    {
        public float time;
        public string functionName;
    }

    public sealed class AnimationClip : Object
    {
        public float length;
        readonly List<AnimationEvent> eventList = new List<AnimationEvent>();

        public AnimationClip(float length, params AnimationEvent[] events)
        {
            this.length = length;
            foreach (var e in events) AddEvent(e);
        }
        public AnimationEvent[] events { get { return eventList.ToArray(); } }
        public void AddEvent(AnimationEvent e)
        {
            eventList.Add(e);
            eventList.Sort((a, b) => a.time.CompareTo(b.time));
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        AnimationClip playing;
        float clipTime;
        int nextEvent;

        /// <summary>Host: the clip that the trigger (or state) of this name plays.</summary>
        public void AddClip(string trigger, AnimationClip clip) { clips[trigger] = clip; }

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return (int)h;
            }
        }

        public void SetTrigger(string name) { Play(name); }
        public void SetTrigger(int id)
        {
            foreach (var key in clips.Keys)
                if (StringToHash(key) == id) { Play(key); return; }
        }
        public void Play(string stateName)
        {
            AnimationClip clip;
            if (!clips.TryGetValue(stateName, out clip)) return;
            if (!isEnabled || !owner.activeInHierarchy)
            {
                Debug.LogWarning("Animator on " + name + " is not playing: '" + stateName + "' ignored");
                return;
            }
            playing = clip;
            clipTime = 0f;
            nextEvent = 0;
        }

        internal void Tick(float dt)
        {
            if (playing == null || !isEnabled || !owner.activeInHierarchy) return;
            var clip = playing;
            clipTime += dt * speed;
            var events = clip.events;
            while (nextEvent < events.Length && events[nextEvent].time <= clipTime + 1e-5f)
            {
                var e = events[nextEvent++];
                Engine.SendEvent(owner, e);
                if (playing != clip || destroyed) return;
            }
            if (clipTime >= clip.length && nextEvent >= events.Length) playing = null;
        }

        void Stop() { playing = null; }
        internal override void Sleep() { Stop(); }
        internal override void EnabledChanged() { if (!isEnabled) Stop(); }
    }
}
