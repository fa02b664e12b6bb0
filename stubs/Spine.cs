// Stand-in for the Spine runtime (Spine, Spine.Unity): not Spine. Nothing is drawn; each animation
// is a duration with the events keyed in it, and SkeletonAnimation.Update plays the track.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string name;
        public float duration = 1;
        /// <summary>Event name to the time it is keyed at.</summary>
        public Dictionary<string, float> events = new Dictionary<string, float>();
        public string Name => name;
    }

    public class EventData { public string Name; }
    public class Event { public EventData Data; }

    public class TrackEntry
    {
        public Animation animation;
        public bool loop;
        public float trackTime;
        public Animation Animation => animation;
    }

    public delegate void TrackEntryDelegate(TrackEntry trackEntry);
    public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

    public class AnimationState
    {
        readonly Spine.Unity.SkeletonAnimation skeleton;
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
        public event TrackEntryDelegate Complete;
        public event TrackEntryEventDelegate Event;

        public AnimationState(Spine.Unity.SkeletonAnimation skeleton) { this.skeleton = skeleton; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = skeleton.skeletonData.Find(a => a.name == animationName) ?? new Animation { name = animationName };
            return tracks[trackIndex] = new TrackEntry { animation = animation, loop = loop };
        }

        /// <summary>Raises each event whose key time passes, and Complete at the end of each loop.</summary>
        internal void Update(float deltaTime)
        {
            foreach (var track in new List<KeyValuePair<int, TrackEntry>>(tracks))
            {
                TrackEntry entry = track.Value;
                float duration = entry.animation.duration, from = entry.trackTime, to = from + deltaTime;
                if (!entry.loop && from >= duration) continue;
                entry.trackTime = to;
                for (float loopStart = (float)Math.Floor(from / duration) * duration; loopStart < to && tracks[track.Key] == entry; loopStart += duration)
                {
                    foreach (var key in entry.animation.events)
                        if (loopStart + key.Value > from && loopStart + key.Value <= to)
                            Event?.Invoke(entry, new Spine.Event { Data = new EventData { Name = key.Key } });
                    if (loopStart + duration > from && loopStart + duration <= to)
                    {
                        Complete?.Invoke(entry);
                        if (!entry.loop) break;
                    }
                }
            }
        }
    }
}

namespace Spine.Unity
{
    [AttributeUsage(AttributeTargets.Field)] public class SpineAnimation : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SpineEvent : Attribute { }

    public class SkeletonAnimation : MonoBehaviour
    {
        /// <summary>The skeleton data, set by the host: animations not listed last 1 s and key no events.</summary>
        public List<Animation> skeletonData = new List<Animation>();
        [NonSerialized] public AnimationState state;

        public SkeletonAnimation() { state = new AnimationState(this); }

        void Update() { state.Update(Time.deltaTime); }
    }
}
