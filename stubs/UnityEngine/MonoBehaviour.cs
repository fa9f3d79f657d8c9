// Engine stand-in: the base of the game's scripts. The engine sends them messages by name, private
// methods too: Awake, Start, Update, OnDestroy and OnLevelWasLoaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static Dictionary<string, MethodInfo> sMessageMethods = new Dictionary<string, MethodInfo>();

        private bool mAwoken;
        internal bool mStarted;

        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            return Coroutine.Start(this, _routine);
        }

        internal override void OnAwake()
        {
            if (!mAwoken)
            {
                mAwoken = true;
                SendMessageToSelf("Awake");
            }
        }

        internal override void OnDestroyed()
        {
            SendMessageToSelf("OnDestroy");
        }

        internal void SendMessageToSelf(string _message, params object[] _args)
        {
            MethodInfo _method = FindMessageMethod(GetType(), _message, _args.Length);
            if (_method != null)
            {
                // An exception from the message reaches the caller unwrapped, whereas Unity logs
                // an exception thrown in a message such as Update and goes on.
                _method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, _args, null);
            }
        }

        private static MethodInfo FindMessageMethod(Type _type, string _message, int _argCount)
        {
            string _key = _type.FullName + "." + _message + "/" + _argCount;
            MethodInfo _found;
            if (sMessageMethods.TryGetValue(_key, out _found))
            {
                return _found;
            }
            for (Type _current = _type; _current != null && _found == null; _current = _current.BaseType)
            {
                foreach (MethodInfo _method in _current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (_method.Name == _message && _method.GetParameters().Length == _argCount)
                    {
                        _found = _method;
                        break;
                    }
                }
            }
            sMessageMethods[_key] = _found;
            return _found;
        }
    }
}
