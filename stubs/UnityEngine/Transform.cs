// Engine stand-in: position in the object tree.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform mParent;
        internal List<Transform> mChildren = new List<Transform>();

        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Vector3 localPosition;

        public Transform parent
        {
            get { return mParent; }
            // Unlike Unity, which keeps the world position by changing localPosition and
            // localScale, this setter leaves both unchanged.
            set
            {
                if (mParent != null)
                {
                    mParent.mChildren.Remove(this);
                }
                mParent = value;
                if (mParent != null)
                {
                    mParent.mChildren.Add(this);
                }
            }
        }

        /// <summary>
        /// A child by name, or by a path such as "Particles/BoostTrailL"; null where none is.
        /// </summary>
        public Transform FindChild(string _path)
        {
            Transform _current = this;
            foreach (string _part in _path.Split('/'))
            {
                Transform _next = null;
                foreach (Transform _child in _current.mChildren)
                {
                    if (_child.name == _part)
                    {
                        _next = _child;
                        break;
                    }
                }
                if (_next == null)
                {
                    return null;
                }
                _current = _next;
            }
            return _current;
        }
    }
}
