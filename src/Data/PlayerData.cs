/*
 * Keeps a player's cash and game statistics, and stores them along with the app's option strings
 * as XML files in isolated storage. PlayerData is a plain record that XmlSerializer writes through
 * its public fields; IsolatedStorageHelper serializes a whole List<PlayerData> to PlayerData.xml
 * and a string array to Settings.xml. Each write first reads the current file, deletes it, then
 * creates it again and serializes the new content. Reads return an empty list or array when the
 * file is absent or fails to parse, and the existence and delete helpers swallow storage
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.IO;

namespace RalvoRix.Data
{
    /// <summary>
    /// XmlSerializer writes each public field as an element and skips the members marked XmlIgnore.
    /// </summary>
    public class PlayerData 
    {
        public string Name;
        public int Cash;
        /// <summary>
        /// A new record's LastPlayed is five minutes before the moment it is created; a record read
        /// from XML takes the stored value instead.
        /// </summary>
        public DateTime LastPlayed = DateTime.Now - new TimeSpan(0,5,0);
        /// <summary>
        /// Not written to XML, and not initialized here, so the list is null on new and loaded
        /// records alike until a caller assigns it.
        /// </summary>
        [XmlIgnore]
        public List<CoinSpots> CoinSpots;
        [XmlElement("Restarts")]
        public int _restarts;
        public int PlayedSinceRestart;
        public int Played;
        public int Won;
        public int Lost;
        public int Draw;
        public int BiggestWin;
        public int BiggestLoss;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create records while reading.
        /// </summary>
        public PlayerData() { }
        public PlayerData(string name, int cash)
        {
            Name = name;
            Cash = cash;
        }

        /// <summary>
        /// Each time Restarts is set, PlayedSinceRestart goes back to zero. The counter is stored
        /// through its field, so that reading the XML keeps PlayedSinceRestart.
        /// </summary>
        [XmlIgnore]
        public int Restarts{
            get { return _restarts; }
            set { _restarts = value; PlayedSinceRestart = 0; }
        }
    }

    public class IsolatedStorageHelper
    {
        /// <summary>
        /// Serializes the whole list, replacing any earlier file; the result of ReadPlayerData is
        /// discarded. After RemoveFromStorage the file is normally gone, so the Create branch runs;
        /// the OpenOrCreate branch runs only when the delete left the file in place.
        /// </summary>
        public void WritePlayerData(List<PlayerData> playerData)
        {
            ReadPlayerData();
            RemoveFromStorage("PlayerData.xml");
            var writeSettings = new XmlWriterSettings();
            writeSettings.Indent = true; 
            

            using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!DataOnStorage("PlayerData.xml"))
                {
                    using (IsolatedStorageFileStream isoFileStram = isoStore.OpenFile("PlayerData.xml", System.IO.FileMode.Create))
                    {
                        var serializer = new XmlSerializer(typeof(List<PlayerData>));
                        using (XmlWriter writer = XmlWriter.Create(isoFileStram, writeSettings))
                        {
                            serializer.Serialize(writer, playerData);
                        }
                    }
               }
                else
                {
                    using (IsolatedStorageFileStream isoFileStram = isoStore.OpenFile("PlayerData.xml", System.IO.FileMode.OpenOrCreate))
                    {
                        var serializer = new XmlSerializer(typeof(List<PlayerData>));
                        using (XmlWriter writer = XmlWriter.Create(isoFileStram, writeSettings))
                        {
                            serializer.Serialize(writer, playerData);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty list rather than null when the file is missing or deserialization
        /// throws; the exception is only printed.
        /// </summary>
        public List<PlayerData> ReadPlayerData()
        {
            List<PlayerData> playerData = new List<PlayerData>();
            if (DataOnStorage("PlayerData.xml"))
            {
                try
                {
                    using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        using (IsolatedStorageFileStream isoFileStram = isoStore.OpenFile("PlayerData.xml", System.IO.FileMode.Open))
                        {
                            var serializer = new XmlSerializer(typeof(List<PlayerData>));
                            playerData = (List<PlayerData>)serializer.Deserialize(isoFileStram);
                        }
                    }
                }
                catch (Exception e){ Console.WriteLine(e.ToString()); }
            }
            return playerData;
        }

        /// <summary>
        /// Follows the same read, delete and recreate sequence as WritePlayerData, applied to
        /// Settings.xml and a string array. StrArrOptions in App calls this on every changed
        /// assignment and when it first stores its six defaults.
        /// </summary>
        public void WriteSettings(string[] settings)
        {
            ReadSettings();
            RemoveFromStorage("Settings.xml");
            var writeSettings = new XmlWriterSettings();
            writeSettings.Indent = true; 
            

            using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!DataOnStorage("Settings.xml"))
                {
                    using (IsolatedStorageFileStream isoFileStram = isoStore.OpenFile("Settings.xml", System.IO.FileMode.Create))
                    {
                        var serializer = new XmlSerializer(typeof(string[]));
                        using (XmlWriter writer = XmlWriter.Create(isoFileStram, writeSettings))
                        {
                            serializer.Serialize(writer, settings);
                        }
                    }
               }
                else
                {
                    using (IsolatedStorageFileStream isoFileStram = isoStore.OpenFile("Settings.xml", System.IO.FileMode.OpenOrCreate))
                    {
                        var serializer = new XmlSerializer(typeof(string[]));
                        using (XmlWriter writer = XmlWriter.Create(isoFileStram, writeSettings))
                        {
                            serializer.Serialize(writer, settings);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns an empty array when Settings.xml is missing or fails to parse. StrArrOptions in
        /// App treats any length other than 6 as unusable and falls back to its defaults.
        /// </summary>
        public string[] ReadSettings()
        {
            string[] settings = new string[0];
            if (DataOnStorage("Settings.xml"))
            {
                try
                {
                    using (IsolatedStorageFile isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                    {
                        using (IsolatedStorageFileStream isoFileStram = isoStore.OpenFile("Settings.xml", System.IO.FileMode.Open))
                        {
                            var serializer = new XmlSerializer(typeof(string[]));
                            settings = (string[])serializer.Deserialize(isoFileStram);
                        }
                    }
                }
                catch (Exception e) { Console.WriteLine(e.ToString()); }
            }
            return settings;
        }

        private static readonly IsolatedStorageSettings Store = IsolatedStorageSettings.ApplicationSettings;
        /// <summary>
        /// Opens the store again on each call; any exception reports the file as absent.
        /// </summary>
        public bool DataOnStorage(string fileName) 
        {
            bool isAvailable = false;

            try
            {
                using (var isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                    isAvailable = isoStore.FileExists(fileName);

            }
            catch (System.IO.IsolatedStorage.IsolatedStorageException isoEx) { isoEx.ToString(); }
            catch (Exception ex) { ex.ToString(); }
            return isAvailable;
        }

        /// <summary>
        /// A missing file or a failed delete is swallowed. The result comes from checking existence
        /// afterwards, so true means the file is gone, whether or not this call removed it.
        /// </summary>
        public bool RemoveFromStorage(string fileName) 
        {
           
            try
            {
                using (var isoStore = IsolatedStorageFile.GetUserStoreForApplication())
                    isoStore.DeleteFile(fileName);
            }
            catch (System.IO.IsolatedStorage.IsolatedStorageException isoEx) { isoEx.ToString(); }
            catch (Exception ex) { ex.ToString(); }

            return !DataOnStorage(fileName);
        }
    }
}
