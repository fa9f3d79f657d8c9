// Engine stand-in: the base of game objects, components and assets.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private string mName = "";
        internal bool mDestroyed;

        public virtual string name
        {
            get { return mName; }
            set { mName = value; }
        }

        /// <summary>
        /// A GameObject leaves the scene with all below it; a component is removed from its object.
        /// </summary>
        public static void Destroy(Object _obj)
        {
            GameObject _gameObject = _obj as GameObject;
            if (_gameObject != null)
            {
                // Destruction takes effect at once here, whereas Unity delays it until the end of
                // the current frame.
                _gameObject.DestroyHierarchy();
                return;
            }
            Component _component = _obj as Component;
            if (_component != null)
            {
                _component.gameObject.RemoveComponent(_component);
            }
        }

        /// <summary>
        /// The object's root and all below it survive level loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object _obj)
        {
            GameObject _gameObject = _obj as GameObject;
            Component _component = _obj as Component;
            if (_component != null)
            {
                _gameObject = _component.gameObject;
            }
            if (_gameObject != null)
            {
                _gameObject.Root.mKeepOnLoad = true;
            }
        }

        public static Object[] FindSceneObjectsOfType(Type _type)
        {
            List<Object> _found = new List<Object>();
            foreach (GameObject _gameObject in GameObject.sAll)
            {
                if (!_gameObject.active)
                {
                    continue;
                }
                if (_type.IsInstanceOfType(_gameObject))
                {
                    _found.Add(_gameObject);
                }
                foreach (Component _component in _gameObject.mComponents)
                {
                    if (_type.IsInstanceOfType(_component))
                    {
                        _found.Add(_component);
                    }
                }
            }
            return _found.ToArray();
        }
    }
}
