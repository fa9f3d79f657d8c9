// Engine stand-in: one clip's playback state in an Animation.
namespace UnityEngine
{
    public class AnimationState
    {
        private AnimationClip mClip;

        public float time;
        public bool enabled;
        public float weight;

        public AnimationState(AnimationClip _clip)
        {
            mClip = _clip;
        }

        /// <summary>
        /// Internal here, while Unity's AnimationState.length is public.
        /// </summary>
        internal float length
        {
            get { return mClip.length; }
        }

        public float normalizedTime
        {
            get { return mClip.length > 0f ? time / mClip.length : 0f; }
            set { time = value * mClip.length; }
        }

        public static implicit operator bool(AnimationState _state)
        {
            return _state != null;
        }
    }
}
