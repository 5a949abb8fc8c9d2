/*
 * Stores typed values in a single XML file under the user's local application data folder. Each
 * value sits in a Preference element keyed by its owner's full type name and a name, and holds the
 * XmlSerializer output for that value. SetPreference loads the whole file, adds or updates one
 * element and saves everything back. GetPreference reloads the file on each call, so every read
 * sees the last save.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace NationalInstruments.X3.Shared
{
    /// <summary>
    /// Keeps values between runs in a per-user preferences file, each under its owner type and
    /// name, serialized with XmlSerializer.
    /// </summary>
    public static class X3PreferencesHelper
    {
        internal static readonly String UserFolder = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NationalInstruments", "X3");

        private static readonly String PreferencesFile = Path.Combine(UserFolder, "Preferences.xml");

        public static T GetPreference<T>(Type owner, String name, T defaultValue)
        {
            XElement preference = FindPreference(LoadPreferences(), owner, name);
            if (preference == null)
            {
                return defaultValue;
            }

            // The element's first child is the serialized value that SetPreference wrote.
            using (XmlReader reader = preference.Elements().First().CreateReader())
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        public static void SetPreference<T>(Type owner, String name, T value)
        {
            XElement preferences = LoadPreferences();
            XElement preference = FindPreference(preferences, owner, name);
            if (preference == null)
            {
                // Only the first SetPreference for an owner and name pair creates the element;
                // later calls reuse it.
                preference = new XElement("Preference", new XAttribute("Owner", owner.FullName), new XAttribute("Name", name));
                preferences.Add(preference);
            }

            XDocument serialized = new XDocument();
            using (XmlWriter writer = serialized.CreateWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
            }

            // ReplaceNodes drops the previous value, so each element holds exactly one serialized
            // child.
            preference.ReplaceNodes(serialized.Root);

            Directory.CreateDirectory(UserFolder);
            preferences.Save(PreferencesFile);
        }

        private static XElement LoadPreferences()
        {
            // A missing file yields an empty root, and nothing is written until the first
            // SetPreference.
            return File.Exists(PreferencesFile) ? XElement.Load(PreferencesFile) : new XElement("Preferences");
        }

        private static XElement FindPreference(XElement preferences, Type owner, String name)
        {
            // Matches on both attributes, so the same name under two owners stays separate; the
            // first match wins.
            return preferences.Elements("Preference").FirstOrDefault(
                e => (String)e.Attribute("Owner") == owner.FullName && (String)e.Attribute("Name") == name);
        }
    }
}
