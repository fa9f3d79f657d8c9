// Engine stand-in: yielded by a coroutine to wait that much frame time.
namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal float mSeconds;

        public WaitForSeconds(float _seconds)
        {
            mSeconds = _seconds;
        }
    }
}
