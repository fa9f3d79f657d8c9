// Engine stand-in: a Java object on Android. This is not Android, so it can't be made.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string _className, params object[] _args)
        {
            throw new NotSupportedException("Java objects exist only on Android: " + _className);
        }

        public T GetStatic<T>(string _field)
        {
            throw new NotSupportedException();
        }

        public T Get<T>(string _field)
        {
            throw new NotSupportedException();
        }

        public T Call<T>(string _method, params object[] _args)
        {
            throw new NotSupportedException();
        }

        public void Call(string _method, params object[] _args)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Frees nothing, unlike Unity's, which drops the Java reference; construction always
        /// throws here.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
