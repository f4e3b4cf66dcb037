// A stand-in for the Windows Phone platform: the application's settings store. Save really
// persists, in .NET's own isolated storage, and the next run of the same program reads it back.
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;

namespace System.IO.IsolatedStorage
{
    /// <summary>
    /// The platform class is a full dictionary of settings, with Remove, TryGetValue, Count and the
    /// like; this stub offers only the indexer, Contains, Add and Save, and keeps one instance per
    /// process.
    /// </summary>
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "ApplicationSettings.xml";

        private static readonly Lazy<IsolatedStorageSettings> applicationSettings = new Lazy<IsolatedStorageSettings>(Read);

        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return applicationSettings.Value; }
        }

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = value; }
        }

        public bool Contains(string key)
        {
            return values.ContainsKey(key);
        }

        public void Add(string key, object value)
        {
            values.Add(key, value);
        }

        /// <summary>
        /// Each value is written with DataContractSerializer under its type's name, so that Read
        /// knows what to read it back as.
        /// </summary>
        public void Save()
        {
            var entries = new Dictionary<string, KeyValuePair<string, string>>();
            foreach (KeyValuePair<string, object> item in values)
            {
                var text = new StringWriter();
                using (XmlWriter writer = XmlWriter.Create(text))
                    new DataContractSerializer(item.Value.GetType()).WriteObject(writer, item.Value);
                entries.Add(item.Key, new KeyValuePair<string, string>(item.Value.GetType().AssemblyQualifiedName, text.ToString()));
            }

            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream stream = store.CreateFile(FileName))
                new DataContractSerializer(entries.GetType()).WriteObject(stream, entries);
        }

        private static IsolatedStorageSettings Read()
        {
            var settings = new IsolatedStorageSettings();
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.FileExists(FileName))
                    return settings;
                using (Stream stream = store.OpenFile(FileName, FileMode.Open))
                {
                    var entries = (Dictionary<string, KeyValuePair<string, string>>)new DataContractSerializer(typeof(Dictionary<string, KeyValuePair<string, string>>)).ReadObject(stream);
                    foreach (KeyValuePair<string, KeyValuePair<string, string>> entry in entries)
                    {
                        using (XmlReader reader = XmlReader.Create(new StringReader(entry.Value.Value)))
                            settings.values.Add(entry.Key, new DataContractSerializer(Type.GetType(entry.Value.Key, true)).ReadObject(reader));
                    }
                }
            }
            return settings;
        }
    }
}
