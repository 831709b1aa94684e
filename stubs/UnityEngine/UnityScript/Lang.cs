// Stand-in for the Unity engine's UnityScript runtime: the Array class that converted scripts use.
using System.Collections;

namespace UnityScript.Lang
{
    public class Array : ArrayList
    {
        public Array(params object[] items) : base(items) { }
        public int length => Count;
    }
}
