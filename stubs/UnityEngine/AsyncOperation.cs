// Engine stand-in: a level load that finishes at the end of the frame it was asked for in.
namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}
