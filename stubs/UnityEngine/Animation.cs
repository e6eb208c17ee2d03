// Stand-in for the engine (UnityEngine): the legacy Animation as a named set of AnimationStates.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Loop = 2,
        PingPong = 4
    }

    public class AnimationClip : Object
    {
        public bool legacy;
        public WrapMode wrapMode;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1f;
        public float weight = 1f;
        public int layer;
        public WrapMode wrapMode;

        /// <summary>
        /// True while this state plays.
        /// </summary>
        public bool enabled;
    }

    /// <summary>
    /// A name that is not there gives null from the indexer and GetClip, and Play and CrossFade
    /// then play nothing.
    /// </summary>
    public class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> states = new List<AnimationState>();

        public AnimationState this[string name]
        {
            get { return states.FirstOrDefault(s => s.name == name); }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip == null ? WrapMode.Default : clip.wrapMode });
        }

        public void RemoveClip(string clipName)
        {
            states.RemoveAll(s => s.name == clipName);
        }

        public AnimationClip GetClip(string clipName)
        {
            return this[clipName]?.clip;
        }

        public int GetClipCount()
        {
            return states.Count;
        }

        public bool Play(string animation)
        {
            // Every state stops here, whatever its layer, where Unity's Play by default stops only
            // the states on the same layer as the one it starts.
            Stop();
            AnimationState state = this[animation];
            if (state != null)
                state.enabled = true;
            return state != null;
        }

        public void CrossFade(string animation)
        {
            // Here the switch is immediate, where Unity's CrossFade fades the new state in over a
            // default of 0.3 seconds.
            Play(animation);
        }

        public void Stop()
        {
            // Each state is only disabled here, where Unity's Stop also rewinds the animations it
            // stops.
            foreach (AnimationState state in states)
                state.enabled = false;
        }

        public IEnumerator GetEnumerator()
        {
            return states.ToList().GetEnumerator();
        }
    }
}
