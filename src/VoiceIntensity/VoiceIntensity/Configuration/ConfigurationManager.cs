/*
 * Builds the mod's config file under the BepInEx config folder and reads two boolean switches into
 * static fields. InitConfigs assigns Config, so it must run before any GetConfigDefinition call.
 * Each setting is bound with default(V) as its default value. The stored value is then read back,
 * or the default remains if the lookup fails.
 */
using System.IO;
using BepInEx;
using BepInEx.Configuration;

namespace VoiceIntesifier.Configuration
{
    public static class ConfigurationManager
    {
        public static string CONFIG_FILE_NAME = "VoiceIntesity";
        public static string CONFIG_PATH = Path.Combine(Paths.ConfigPath, CONFIG_FILE_NAME + ".cfg");

        public static ConfigFile Config;

        public static bool AllowAllPlayers = false;
        public static bool EnableVoiceIntensity = false;

        public static void InitConfigs()
        {
            // The second argument saves the file as soon as it is created.
            Config = new ConfigFile(CONFIG_PATH, true);

            GetConfigDefinition("Enable Voice Intensity", "Boolean", "If set to true, your character's voice intensity will change like Woods does.", out EnableVoiceIntensity);
            GetConfigDefinition("Allow All Players Voice Intensity", "Boolean", "If set to true, all prisoners voice intensity will be enabled.", out AllowAllPlayers);
        }

        public static void GetConfigDefinition<V>(string title, string header, string desc, out V value)
        {
            value = default(V);
            // Title becomes the section and header the key, so both switches sit under the key
            // "Boolean" in their own sections.
            ConfigDefinition configDefinition = new ConfigDefinition(title, header);
            Config.Bind(configDefinition, value, new ConfigDescription(desc));            
            if (Config.TryGetEntry(configDefinition, out ConfigEntry<V> configEntry))
            {
                value = configEntry.Value;
            }
        }
    }
}
