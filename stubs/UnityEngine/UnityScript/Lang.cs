// Stand-in for the Unity engine's UnityScript runtime: the Array class and the runtime services
// that converted scripts call.
using System.Collections;

namespace UnityScript.Lang
{
    public class Array : ArrayList
    {
        public Array(params object[] items) : base(items) { }
        public int length => Count;
    }

    public static class UnityRuntimeServices
    {
        public static IEnumerator GetEnumerator(object obj) => ((IEnumerable)obj).GetEnumerator();

        /// <summary>Writes a changed value-type item back into what is being enumerated; references need nothing.</summary>
        public static void Update(IEnumerator e, object newValue) { }
    }
}
