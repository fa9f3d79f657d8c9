// Engine stand-in: what is attached to a GameObject.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        private GameObject mGameObject;

        internal void Attach(GameObject _gameObject)
        {
            mGameObject = _gameObject;
        }

        internal virtual void OnAwake()
        {
        }

        internal virtual void OnDestroyed()
        {
        }

        public GameObject gameObject
        {
            get { return mGameObject; }
        }

        public Transform transform
        {
            get { return mGameObject.transform; }
        }

        public override string name
        {
            get { return mGameObject.name; }
            set { mGameObject.name = value; }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            return mGameObject.GetComponent<T>();
        }

        /// <summary>
        /// The components of that type on this object and all below it that are active.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> _found = new List<T>();
            CollectInChildren(transform, _found);
            return _found.ToArray();
        }

        private static void CollectInChildren<T>(Transform _transform, List<T> _found) where T : Component
        {
            if (_transform.gameObject.active)
            {
                foreach (Component _component in _transform.gameObject.mComponents)
                {
                    T _match = _component as T;
                    if (_match != null)
                    {
                        _found.Add(_match);
                    }
                }
            }
            foreach (Transform _child in _transform.mChildren)
            {
                CollectInChildren(_child, _found);
            }
        }
    }
}
