// Engine stand-in, the host's part (for the example and the tests): it runs frames, loads the level
// asked for at the frame's end through the host's builder for that scene name (scenes are not
// written), presses and releases keys, turns the device, and resets everything between tests.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        private static Dictionary<string, Action> sScenes = new Dictionary<string, Action>();
        private static List<string> sSceneOrder = new List<string>();
        private static string sPendingLevel;
        private static AsyncOperation sPendingOperation;

        internal static int FrameCount;

        public static void AddScene(string _name, Action _builder)
        {
            if (!sScenes.ContainsKey(_name))
            {
                sSceneOrder.Add(_name);
            }
            sScenes[_name] = _builder;
        }

        internal static AsyncOperation RequestLevel(string _name)
        {
            AsyncOperation _operation = new AsyncOperation();
            if (!sScenes.ContainsKey(_name))
            {
                Debug.LogError("Level '" + _name + "' couldn't be loaded because it is not a scene of this game.");
                return _operation;
            }
            sPendingLevel = _name;
            sPendingOperation = _operation;
            return _operation;
        }

        /// <summary>
        /// Start to the behaviours not yet started, Update to every active enabled behaviour, then
        /// animations and coroutines; a level asked for loads at the end.
        /// </summary>
        public static void RunFrame(float _deltaTime)
        {
            // Only Start and Update are sent, then animations and coroutines; Unity's FixedUpdate
            // and LateUpdate never arrive here.
            FrameCount++;
            Time.deltaTime = _deltaTime;
            Input.NextFrame();
            foreach (MonoBehaviour _behaviour in Components<MonoBehaviour>())
            {
                if (IsRunning(_behaviour) && !_behaviour.mStarted)
                {
                    _behaviour.mStarted = true;
                    _behaviour.SendMessageToSelf("Start");
                }
            }
            foreach (MonoBehaviour _behaviour in Components<MonoBehaviour>())
            {
                if (IsRunning(_behaviour))
                {
                    _behaviour.SendMessageToSelf("Update");
                }
            }
            foreach (Animation _animation in Components<Animation>())
            {
                if (IsRunning(_animation))
                {
                    _animation.Advance(_deltaTime);
                }
            }
            Coroutine.ResumeAll(_deltaTime);
            LoadPendingLevel();
        }

        /// <summary>
        /// Runs frames until the condition holds; false when it still doesn't after that many frames.
        /// </summary>
        public static bool RunUntil(Func<bool> _condition, float _deltaTime, int _maxFrames)
        {
            for (int i = 0; i < _maxFrames && !_condition(); i++)
            {
                RunFrame(_deltaTime);
            }
            return _condition();
        }

        public static bool CoroutinesRunning
        {
            get { return Coroutine.sRunning.Count > 0; }
        }

        public static void PressKey(KeyCode _key)
        {
            Input.sNextDown.Add(_key);
        }

        public static void ReleaseKey(KeyCode _key)
        {
            Input.sNextUp.Add(_key);
        }

        public static void SetDeviceOrientation(DeviceOrientation _orientation)
        {
            Input.deviceOrientation = _orientation;
        }

        public static void Reset()
        {
            GameObject.sAll.Clear();
            Coroutine.sRunning.Clear();
            sScenes.Clear();
            sSceneOrder.Clear();
            sPendingLevel = null;
            FrameCount = 0;
            Time.deltaTime = 0f;
            Input.sNextDown.Clear();
            Input.sNextUp.Clear();
            Input.NextFrame();
            Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
            Screen.SetResolution(1280, 720, true);
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Application.loadedLevelName = "";
            PlayerPrefs.DeleteAll();
        }

        private static bool IsRunning(Behaviour _behaviour)
        {
            return !_behaviour.mDestroyed && _behaviour.enabled && _behaviour.gameObject.active;
        }

        private static List<T> Components<T>() where T : Component
        {
            List<T> _found = new List<T>();
            foreach (GameObject _gameObject in GameObject.sAll.ToArray())
            {
                foreach (Component _component in _gameObject.mComponents)
                {
                    T _match = _component as T;
                    if (_match != null)
                    {
                        _found.Add(_match);
                    }
                }
            }
            return _found;
        }

        private static void LoadPendingLevel()
        {
            if (sPendingLevel == null)
            {
                return;
            }
            string _level = sPendingLevel;
            AsyncOperation _operation = sPendingOperation;
            sPendingLevel = null;
            foreach (GameObject _gameObject in GameObject.sAll.ToArray())
            {
                if (_gameObject.transform.parent == null && !_gameObject.mKeepOnLoad)
                {
                    Object.Destroy(_gameObject);
                }
            }
            Application.loadedLevelName = _level;
            // Awake runs in the order the builder adds components, whereas Unity fixes no Awake
            // order across a scene's objects.
            sScenes[_level]();
            foreach (MonoBehaviour _behaviour in Components<MonoBehaviour>())
            {
                if (!_behaviour.mDestroyed && _behaviour.gameObject.active)
                {
                    // The index is the scene's place in AddScene order, whereas Unity passes the
                    // build index.
                    _behaviour.SendMessageToSelf("OnLevelWasLoaded", sSceneOrder.IndexOf(_level));
                }
            }
            _operation.isDone = true;
        }
    }
}
