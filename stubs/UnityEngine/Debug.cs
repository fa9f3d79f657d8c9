// Engine stand-in: the engine's log, written to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object _message)
        {
            Console.Out.WriteLine(_message);
        }

        public static void LogWarning(object _message)
        {
            Console.Out.WriteLine("Warning: " + _message);
        }

        public static void LogError(object _message)
        {
            // A prefixed line; Unity's also carries a stack trace.
            Console.Out.WriteLine("Error: " + _message);
        }
    }
}
