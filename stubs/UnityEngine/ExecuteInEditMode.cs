// Engine stand-in: marks a script that also runs in the editor; there is no editor here.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}
