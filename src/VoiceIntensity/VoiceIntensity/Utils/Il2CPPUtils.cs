/*
 * Wraps IL2CPP TryCast. Cast yields the cast object plus a success flag, and IsEqual returns only
 * that flag.
 */
using Il2CppSystem;

namespace VoiceIntesifier.Utils
{
    public static class Il2CPPUtils
    {
        public static bool Cast<T, K>(T o, out K k) where T : Object where K : Object
        {
            k = o.TryCast<K>();
            return k != null;
        }
        public static bool IsEqual<T, K>(T o) where T : Object where K : Object
        {
            return Cast<T, K>(o, out _);
        }
    }
}
