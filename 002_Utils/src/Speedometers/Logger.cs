/*
 * Collects timestamped LoggerEvent records for start, stop and location watcher events in a list,
 * admitting each only while the list is below MaxLogSize. On Stop the list is serialized as XML
 * into a new file in the application's isolated storage, named after the local time of the save.
 * Speedometer feeds it the watcher's position and status events.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using System.Device.Location;

namespace Utils.Speedometers
{
    public class Logger
    {
        private const int MaxLogSize = 0;

        private List<LoggerEvent> list = new List<LoggerEvent>();

        public void Start()
        {
            if (list.Count < MaxLogSize)
            {
                list.Add(new LoggerEvent("Start"));
            }
        }

        public void Stop()
        {
            if (list.Count < MaxLogSize)
            {
                list.Add(new LoggerEvent("Stop"));
            }
            // Save runs on every Stop whatever the list holds, so each Stop writes one file.
            Save();
        }

        private void Save()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            // The "HH" format is a 24-hour clock, so morning and evening stops get different names.
            using (var file = store.CreateFile(DateTime.Now.ToString("yyyy_MM_dd___HH_mm_ss") + ".xml"))
            {
                // The whole list is written at once; LoggerEvent fields marked XmlIgnore are left
                // out of the XML.
                XmlSerializer xmlSer = new XmlSerializer(typeof(List<LoggerEvent>));
                xmlSer.Serialize(file, list);
                file.Close();
            }
        }

        public void geoWatcher_StatusChanged(GeoPositionStatusChangedEventArgs e)
        {
            if (list.Count < MaxLogSize)
            {
                list.Add(new LoggerEvent("geoWatcher_StatusChanged", e));
            }
        }

        public void geoWatcher_PositionChanged(GeoPositionChangedEventArgs<GeoCoordinate> e)
        {
            if (list.Count < MaxLogSize)
            {
                list.Add(new LoggerEvent("geoWatcher_PositionChanged", e));
            }
        }
    }
}
