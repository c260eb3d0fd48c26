// Small working replacement for BepInEx's config file.
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace BepInEx.Configuration
{
    public record ConfigDefinition(string Section, string Key);

    public record ConfigDescription(string Description);

    public class ConfigEntry<T>
    {
        /// <summary>
        /// A plain field here: setting it neither raises SettingChanged nor saves the file, as
        /// BepInEx's ConfigEntry does.
        /// </summary>
        public T Value;
    }

    public class ConfigFile
    {
        string path;
        Dictionary<ConfigDefinition, string> fileValues = new();
        Dictionary<ConfigDefinition, (object Entry, string Text)> entries = new();

        /// <summary>
        /// saveOnInit is ignored; BepInEx writes the file at construction when it is true.
        /// </summary>
        public ConfigFile(string path, bool saveOnInit)
        {
            this.path = path;
            string section = "";
            foreach (var line in File.Exists(path) ? File.ReadAllLines(path) : [])
            {
                if (line.StartsWith('['))
                    section = line.Trim('[', ']');
                else if (!line.StartsWith('#') && line.Contains('='))
                    fileValues[new(section, line.Split('=')[0].Trim())] = line.Split('=', 2)[1].Trim();
            }
        }

        public ConfigEntry<T> Bind<T>(ConfigDefinition definition, T defaultValue, ConfigDescription description)
        {
            var entry = new ConfigEntry<T> { Value = defaultValue };
            try
            {
                entry.Value = (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(fileValues[definition]);
            }
            catch
            {
            }
            entries[definition] = (entry, $"[{definition.Section}]\n# {description.Description}\n{definition.Key} = {entry.Value}\n");
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, entries.Values.Select(e => e.Text));
            return entry;
        }

        public bool TryGetEntry<T>(ConfigDefinition definition, out ConfigEntry<T> entry)
        {
            entry = entries.TryGetValue(definition, out var e) ? e.Entry as ConfigEntry<T> : null;
            return entry != null;
        }
    }
}
