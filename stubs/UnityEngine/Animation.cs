// Engine stand-in: plays named clips; a playing clip's time advances with the frames until its length.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        private Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip _clip, string _name)
        {
            mStates[_name] = new AnimationState(_clip);
        }

        public AnimationState this[string _name]
        {
            get
            {
                AnimationState _state;
                return mStates.TryGetValue(_name, out _state) ? _state : null;
            }
        }

        public void Play(string _name)
        {
            AnimationState _state = this[_name];
            if (_state != null)
            {
                _state.time = 0f;
                _state.weight = 1f;
                _state.enabled = true;
            }
        }

        /// <summary>
        /// Poses the object at its clips' current times; there is no pose to apply without a renderer.
        /// </summary>
        public void Sample()
        {
        }

        public bool IsPlaying(string _name)
        {
            AnimationState _state = this[_name];
            return _state != null && _state.enabled;
        }

        internal void Advance(float _deltaTime)
        {
            foreach (AnimationState _state in mStates.Values)
            {
                if (_state.enabled && (_state.time += _deltaTime) >= _state.length)
                {
                    _state.enabled = false;
                }
            }
        }
    }
}
