// Plain stand-in for the BepInEx IL2CPP loader.
using System;

namespace BepInEx
{
    /// <summary>
    /// Unlike BepInEx's attribute, keeps none of its arguments.
    /// </summary>
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
        }
    }

    public static class Paths
    {
        public static string ConfigPath = "BepInEx/config";
    }
}

namespace BepInEx.IL2CPP
{
    public abstract class BasePlugin
    {
        public abstract void Load();
    }
}
