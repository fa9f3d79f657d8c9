// Engine stand-in: a Java class on Android. This is not Android, so it can't be made.
namespace UnityEngine
{
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string _className) : base(_className)
        {
        }
    }
}
