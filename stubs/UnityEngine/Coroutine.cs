// Engine stand-in: a coroutine runs to its first yield at once, then resumes in later frames: after
// null the next frame, after WaitForSeconds once that much frame time has passed, after a WWW once it
// is done. It stops when its object is inactive or destroyed.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Coroutine
    {
        internal static List<Coroutine> sRunning = new List<Coroutine>();

        private MonoBehaviour mOwner;
        private IEnumerator mRoutine;
        private int mYieldFrame;
        private float mWaitLeft;

        internal static Coroutine Start(MonoBehaviour _owner, IEnumerator _routine)
        {
            Coroutine _coroutine = new Coroutine();
            _coroutine.mOwner = _owner;
            _coroutine.mRoutine = _routine;
            if (_coroutine.Step())
            {
                sRunning.Add(_coroutine);
            }
            return _coroutine;
        }

        private bool Step()
        {
            if (!mRoutine.MoveNext())
            {
                return false;
            }
            mYieldFrame = EngineHost.FrameCount;
            WaitForSeconds _wait = mRoutine.Current as WaitForSeconds;
            mWaitLeft = _wait != null ? _wait.mSeconds : 0f;
            return true;
        }

        internal static void ResumeAll(float _deltaTime)
        {
            foreach (Coroutine _coroutine in sRunning.ToArray())
            {
                if (_coroutine.mOwner.mDestroyed || !_coroutine.mOwner.gameObject.active)
                {
                    sRunning.Remove(_coroutine);
                    continue;
                }
                if (_coroutine.mYieldFrame == EngineHost.FrameCount)
                {
                    continue;
                }
                if (_coroutine.mRoutine.Current is WaitForSeconds && (_coroutine.mWaitLeft -= _deltaTime) > 0f)
                {
                    continue;
                }
                WWW _www = _coroutine.mRoutine.Current as WWW;
                if (_www != null && !_www.isDone)
                {
                    continue;
                }
                if (!_coroutine.Step())
                {
                    sRunning.Remove(_coroutine);
                }
            }
        }
    }
}
