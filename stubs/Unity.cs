// Plain stand-in for Unity: a component is made only for a type registered with ClassInjector.
using System;
using UnhollowerRuntimeLib;

namespace UnityEngine
{
    public class MonoBehaviour
    {
        public MonoBehaviour(IntPtr pointer)
        {
        }
    }

    public class GameObject
    {
        public T AddComponent<T>() where T : MonoBehaviour
        {
            if (!ClassInjector.Registered.Contains(typeof(T)))
                throw new ArgumentException(typeof(T).Name);
            return (T)Activator.CreateInstance(typeof(T), IntPtr.Zero);
        }

        /// <summary>
        /// Does nothing here; Unity keeps the object across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(GameObject target)
        {
        }
    }
}
