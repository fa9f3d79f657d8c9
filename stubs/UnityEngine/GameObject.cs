// Engine stand-in: a scene object holding components, in the old engine's activation model (each
// object has its own active flag; SetActiveRecursively reaches the ones below).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal static List<GameObject> sAll = new List<GameObject>();

        internal List<Component> mComponents = new List<Component>();
        internal bool mKeepOnLoad;
        private bool mActive = true;
        private Transform mTransform;

        public int layer;

        public GameObject(string _name)
        {
            name = _name;
            mTransform = new Transform();
            mTransform.Attach(this);
            mComponents.Add(mTransform);
            sAll.Add(this);
        }

        public Transform transform
        {
            get { return mTransform; }
        }

        /// <summary>
        /// Becoming active sends Awake to the behaviours that have not had it yet.
        /// </summary>
        public bool active
        {
            get { return mActive; }
            set
            {
                // Switching off sends nothing, whereas Unity sends OnDisable to the object's
                // behaviours; switching on sends no OnEnable either.
                mActive = value;
                if (value)
                {
                    foreach (Component _component in mComponents.ToArray())
                    {
                        _component.OnAwake();
                    }
                }
            }
        }

        internal GameObject Root
        {
            get
            {
                Transform _root = mTransform;
                while (_root.parent != null)
                {
                    _root = _root.parent;
                }
                return _root.gameObject;
            }
        }

        public void SetActiveRecursively(bool _state)
        {
            active = _state;
            foreach (Transform _child in mTransform.mChildren.ToArray())
            {
                _child.gameObject.SetActiveRecursively(_state);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Needs a parameterless constructor, a constraint that Unity's AddComponent<T> does
            // not have.
            return (T)AddComponent(typeof(T));
        }

        private Component AddComponent(Type _type)
        {
            foreach (RequireComponent _required in _type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(_required.RequiredType) == null)
                {
                    AddComponent(_required.RequiredType);
                }
            }
            Component _component = (Component)Activator.CreateInstance(_type);
            _component.Attach(this);
            mComponents.Add(_component);
            if (mActive)
            {
                _component.OnAwake();
            }
            return _component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        internal Component GetComponent(Type _type)
        {
            foreach (Component _component in mComponents)
            {
                if (_type.IsInstanceOfType(_component))
                {
                    return _component;
                }
            }
            return null;
        }

        internal void RemoveComponent(Component _component)
        {
            if (mComponents.Remove(_component))
            {
                _component.mDestroyed = true;
                _component.OnDestroyed();
            }
        }

        internal void DestroyHierarchy()
        {
            if (mDestroyed)
            {
                return;
            }
            mDestroyed = true;
            foreach (Transform _child in mTransform.mChildren.ToArray())
            {
                _child.gameObject.DestroyHierarchy();
            }
            mTransform.parent = null;
            sAll.Remove(this);
            foreach (Component _component in mComponents.ToArray())
            {
                _component.mDestroyed = true;
                _component.OnDestroyed();
            }
        }

        /// <summary>
        /// An active object by name, or by a path from a root such as "UI Root (2D)/Camera".
        /// </summary>
        public static GameObject Find(string _path)
        {
            string[] _parts = _path.Split(new char[] { '/' }, 2);
            foreach (GameObject _gameObject in sAll)
            {
                if (_gameObject.name != _parts[0] || !_gameObject.active)
                {
                    continue;
                }
                if (_parts.Length == 1)
                {
                    return _gameObject;
                }
                if (_gameObject.transform.parent == null)
                {
                    Transform _child = _gameObject.transform.FindChild(_parts[1]);
                    if (_child != null && _child.gameObject.active)
                    {
                        return _child.gameObject;
                    }
                }
            }
            return null;
        }
    }
}
