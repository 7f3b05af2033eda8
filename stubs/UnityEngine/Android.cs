// Stand-in for the Unity engine (not Unity's code): the Android bridge, which the desktop player never reaches.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected AndroidJavaObject()
        {
        }

        public void Call(string methodName, params object[] args)
        {
            throw new PlatformNotSupportedException("AndroidJavaObject is Android only");
        }

        public T GetStatic<T>(string fieldName)
        {
            throw new PlatformNotSupportedException("AndroidJavaObject is Android only");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            throw new PlatformNotSupportedException("AndroidJavaClass is Android only");
        }
    }
}
