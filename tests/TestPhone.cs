using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Reflection;
using Phone;
using Xunit;

// The app keeps static state and message boxes read standard input: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalvoRix.Tests
{
    /// <summary>A phone with the app freshly installed: no saved player, no settings.</summary>
    internal class TestPhone
    {
        public readonly Device Device = new Device();
        public readonly StringWriter Output = new StringWriter();

        public TestPhone(string answers = "")
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
                foreach (var file in new[] { "PlayerData.xml", "Settings.xml", "__ApplicationSettings" })
                    if (store.FileExists(file)) store.DeleteFile(file);
            typeof(App).GetField("_strArrOptions", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            App.GameActions = null;
            Console.SetIn(new StringReader(answers));
            Console.SetOut(Output);
            Device.Start<App>();
        }

        public string Screen => Device.Screen();

        /// <summary>Makes a new player on the options page's new-player tab and plays.</summary>
        public void NewPlayer(string name)
        {
            Device.Tap("NewGameButton");
            Device.Tap("newTab");
            Device.Type("NameTextBox", name);
            Device.Tap("play");
        }

        /// <summary>What the screen shows for the named element, or null when it is not shown.</summary>
        public string Shows(string name) =>
            Screen.Split('\n').Select(l => l.Trim()).Where(l => l == name || l.StartsWith(name + ": ")).Select(l => l == name ? "" : l.Substring(name.Length + 2)).FirstOrDefault();

        public static string Saved(string file)
        {
            using var store = IsolatedStorageFile.GetUserStoreForApplication();
            if (!store.FileExists(file)) return null;
            using var reader = new StreamReader(store.OpenFile(file, FileMode.Open));
            return reader.ReadToEnd();
        }
    }
}
