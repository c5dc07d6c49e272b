// Stand-in for Silverlight for Windows Phone 7.1: input events, navigation, the dispatcher timer,
// the designer flag and the isolated settings store that the app names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Phone.Controls;

namespace System.Windows.Input
{
    public enum Key { None, Enter }

    public class KeyEventArgs : RoutedEventArgs
    {
        public Key Key { get; internal set; }
    }

    public class MouseEventArgs : RoutedEventArgs { }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        internal Point Position;
        /// <summary>The touch point, relative to the element that was touched.</summary>
        public Point GetPosition(UIElement relativeTo) => Position;
    }

    public class GestureEventArgs : RoutedEventArgs { }
}

namespace System.Windows.Navigation
{
    /// <summary>
    /// These arguments carry no Uri or navigation mode in this stub, unlike the SDK's
    /// NavigationEventArgs.
    /// </summary>
    public class NavigationEventArgs : EventArgs { }
    public class NavigationFailedEventArgs : EventArgs { }

    public class NavigationContext
    {
        public IDictionary<string, string> QueryString { get; } = new Dictionary<string, string>();
    }

    public class NavigationService
    {
        private readonly PhoneApplicationFrame frame;
        internal NavigationService(PhoneApplicationFrame frame) { this.frame = frame; }
        public bool Navigate(Uri source) => frame.Navigate(source);
    }
}

namespace System.Windows.Threading
{
    /// <summary>The stand-in has no message loop, so the timer never ticks.</summary>
    public class DispatcherTimer
    {
        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;
        public void Start() { }
        public void Stop() { }
    }
}

namespace System.Windows.Documents
{
    public class Run { }
}

namespace System.Windows.Ink
{
    public class StrokeCollection { }
}

namespace System.ComponentModel
{
    public static class DesignerProperties
    {
        public static bool IsInDesignTool => false;
    }
}

namespace System.IO.IsolatedStorage
{
    /// <summary>The app's key/value store, kept as lines of "key=value" in its isolated store.</summary>
    public sealed class IsolatedStorageSettings : Dictionary<string, object>
    {
        private const string FileName = "__ApplicationSettings";
        private static IsolatedStorageSettings settings;

        public static IsolatedStorageSettings ApplicationSettings
        {
            get
            {
                if (settings != null) return settings;
                settings = new IsolatedStorageSettings();
                using var store = IsolatedStorageFile.GetUserStoreForApplication();
                if (store.FileExists(FileName))
                    using (var reader = new StreamReader(store.OpenFile(FileName, FileMode.Open)))
                        foreach (var line in reader.ReadToEnd().Split('\n').Where(l => l.Contains('=')))
                            settings[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                return settings;
            }
        }

        public void Save()
        {
            using var store = IsolatedStorageFile.GetUserStoreForApplication();
            using var writer = new StreamWriter(store.OpenFile(FileName, FileMode.Create));
            // Each value is written through its ToString and read back as a string, so its type is
            // lost on the next start, while the real settings store serializes values and keeps
            // their types.
            foreach (var entry in this)
                writer.Write(entry.Key + "=" + entry.Value + "\n");
        }
    }
}
