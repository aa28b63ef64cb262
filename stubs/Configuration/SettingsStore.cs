// Stand-in for the maker's settings library torneTec.Common.Configuration (not served here):
// one XML settings file, whose path the environment variable RTT_SETTINGS_FILE sets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace torneTec.Common.Configuration
{
    /// <summary>
    /// The names of the values stored in one section.
    /// </summary>
    public interface IValueNames
    {
        int Count { get; }

        string Item(int index);
    }

    /// <summary>
    /// Where the settings file and the online help lie.
    /// </summary>
    public class EnvironmentAccessor
    {
        /// <summary>
        /// The settings file: RTT_SETTINGS_FILE, else RealTimeTestManager.settings.xml in the
        /// user's application data folder.
        /// </summary>
        public string SettingsFile
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("RTT_SETTINGS_FILE");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "torneTec", "RealTimeTestManager.settings.xml");
                }
                return path;
            }
        }

        /// <summary>
        /// The folder of the help files: RTT_HELP_PATH, else Help beside this assembly.
        /// </summary>
        public string OnlineHelpPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("RTT_HELP_PATH");
                return string.IsNullOrEmpty(path) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Help") : path;
            }
        }
    }

    /// <summary>
    /// Reads values from the settings file as it is on disk when the reader is made.
    /// </summary>
    public class ReadSettings
    {
        protected readonly XDocument document;
        protected readonly string file;

        public ReadSettings()
            : this(new EnvironmentAccessor())
        {
        }

        public ReadSettings(EnvironmentAccessor environment)
        {
            this.file = environment.SettingsFile;
            this.document = File.Exists(this.file) ? XDocument.Load(this.file) : new XDocument(new XElement("settings"));
        }

        public string ReadString(string section, string name, string defaultValue)
        {
            XElement value = this.Values(section).FirstOrDefault(v => (string)v.Attribute("name") == name);
            return value == null ? defaultValue : value.Value;
        }

        public int ReadInt32(string section, string name, int defaultValue)
        {
            string text = this.ReadString(section, name, null);
            return text == null ? defaultValue : int.Parse(text);
        }

        public IValueNames GetValueNames(string section)
        {
            return new ValueNames(this.Values(section).Select(v => (string)v.Attribute("name")).ToList());
        }

        protected XElement Section(string section)
        {
            return this.document.Root.Elements("section").FirstOrDefault(s => (string)s.Attribute("name") == section);
        }

        private IEnumerable<XElement> Values(string section)
        {
            XElement element = this.Section(section);
            return element == null ? Enumerable.Empty<XElement>() : element.Elements("value");
        }

        private class ValueNames : IValueNames
        {
            private readonly List<string> names;

            public ValueNames(List<string> names)
            {
                this.names = names;
            }

            public int Count
            {
                get { return this.names.Count; }
            }

            public string Item(int index)
            {
                return this.names[index];
            }
        }
    }

    /// <summary>
    /// Changes values in memory; Save writes them all to the settings file.
    /// </summary>
    public class WriteSettings : ReadSettings
    {
        public void WriteString(string section, string name, string value)
        {
            XElement element = this.Section(section);
            if (element == null)
            {
                element = new XElement("section", new XAttribute("name", section));
                this.document.Root.Add(element);
            }
            XElement old = element.Elements("value").FirstOrDefault(v => (string)v.Attribute("name") == name);
            if (old != null)
            {
                old.Remove();
            }
            element.Add(new XElement("value", new XAttribute("name", name), value ?? string.Empty));
        }

        public void WriteInt32(string section, string name, int value)
        {
            this.WriteString(section, name, value.ToString());
        }

        public void ClearSection(string section)
        {
            XElement element = this.Section(section);
            if (element != null)
            {
                element.Remove();
            }
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(this.file)));
            this.document.Save(this.file);
        }
    }
}
