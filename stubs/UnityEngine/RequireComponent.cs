// Engine stand-in: a component that AddComponent adds first.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type RequiredType;

        public RequireComponent(Type _requiredType)
        {
            RequiredType = _requiredType;
        }
    }
}
