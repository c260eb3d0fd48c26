// Plain stand-in for the IL2CPP interop layer: Il2CppSystem, UnhollowerBaseLib and UnhollowerRuntimeLib.
using System.Collections.Generic;

namespace Il2CppSystem
{
    public class Object
    {
        public T TryCast<T>() where T : Object => this as T;

        public Type GetIl2CppType() => new(GetType());
    }

    public record Type(System.Type SystemType);
}

namespace UnhollowerBaseLib
{
    /// <summary>
    /// Growable here, unlike Unhollower's fixed-length native array.
    /// </summary>
    public class Il2CppStructArray<T> : List<T>
    {
        public int Length => Count;
    }
}

namespace UnhollowerRuntimeLib
{
    public static class Il2CppType
    {
        public static Il2CppSystem.Type Of<T>() => new(typeof(T));
    }

    public static class ClassInjector
    {
        public static HashSet<System.Type> Registered = new();

        public static void RegisterTypeInIl2Cpp<T>() => Registered.Add(typeof(T));
    }
}
