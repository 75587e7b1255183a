// Stand-in for the BepInEx loader (BepInEx, BepInEx.Configuration): the plug-in attribute, the
// base class with its config file, the loader's config folder, and a plain config file of
// "[Section]" and "Key = Value" lines that Bind reads and ConfigEntry.Value's setter writes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID, Name, Version;
        public BepInPlugin(string GUID, string Name, string Version) { this.GUID = GUID; this.Name = Name; this.Version = Version; }
    }

    public static class Paths
    {
        /// <summary>
        /// The loader's config folder, set by the host.
        /// </summary>
        public static string ConfigPath;
    }

    public class BaseUnityPlugin : MonoBehaviour
    {
        public ConfigFile Config { get; }

        protected BaseUnityPlugin()
        {
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, GetType().GetCustomAttribute<BepInPlugin>().GUID + ".cfg"));
        }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        private readonly string dosyaYolu;
        /// <summary>
        /// Every "Key = Value" of the file by section, the bound entries' current values among them.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, string>> bolumler = new Dictionary<string, Dictionary<string, string>>();

        public ConfigFile(string dosyaYolu)
        {
            this.dosyaYolu = dosyaYolu;
            if (!File.Exists(dosyaYolu)) return;
            string bolum = "";
            foreach (string satir in File.ReadAllLines(dosyaYolu).Select(s => s.Trim()))
            {
                int esitIndex = satir.IndexOf('=');
                if (satir.StartsWith("[") && satir.EndsWith("]")) bolum = satir.Substring(1, satir.Length - 2);
                else if (esitIndex > 0) Bolum(bolum)[satir.Substring(0, esitIndex).Trim()] = satir.Substring(esitIndex + 1).Trim();
            }
        }

        private Dictionary<string, string> Bolum(string ad)
        {
            if (!bolumler.TryGetValue(ad, out var bolum)) bolumler[ad] = bolum = new Dictionary<string, string>();
            return bolum;
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            T deger = defaultValue;
            if (Bolum(section).TryGetValue(key, out string kayitli))
                deger = typeof(T).IsEnum ? (T)Enum.Parse(typeof(T), kayitli) : (T)Convert.ChangeType(kayitli, typeof(T), CultureInfo.InvariantCulture);
            ConfigEntry<T> entry = new ConfigEntry<T>(this, section, key);
            entry.Value = deger;
            return entry;
        }

        internal void Kaydet(string section, string key, object value)
        {
            Bolum(section)[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
            File.WriteAllLines(dosyaYolu, bolumler.SelectMany(b => new[] { $"[{b.Key}]" }.Concat(b.Value.Select(s => $"{s.Key} = {s.Value}"))));
        }
    }

    public abstract class ConfigEntryBase
    {
        public ConfigFile ConfigFile { get; }
        public string Section { get; }
        public string Key { get; }

        protected ConfigEntryBase(ConfigFile configFile, string section, string key) { ConfigFile = configFile; Section = section; Key = key; }
    }

    public class ConfigEntry<T> : ConfigEntryBase
    {
        private T deger;

        public ConfigEntry(ConfigFile configFile, string section, string key) : base(configFile, section, key) { }

        /// <summary>
        /// Setting the value writes the config file.
        /// </summary>
        public T Value
        {
            get => deger;
            set { deger = value; ConfigFile.Kaydet(Section, Key, value); }
        }
    }
}
