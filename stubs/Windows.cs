// Stand-in for Silverlight for Windows Phone 7.1: the System.Windows types that the app names,
// with only the members that it calls or sets. Nothing is laid out or drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public IList ApplicationLifetimeObjects { get; } = new List<object>();
        public UIElement RootVisual { get; set; }
        /// <summary>
        /// This stub never raises UnhandledException, while Silverlight raises it for an exception
        /// that nothing catches.
        /// </summary>
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public Application() { Current = this; }

        /// <summary>Builds the component from its embedded XAML, "/Assembly;component/Name.xaml".</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var path = resourceLocator.OriginalString;
            XamlLoader.Load(component, path.Substring(path.IndexOf(";component/") + 11));
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs { }
    public class SilverlightHost { public Settings Settings { get; } = new Settings(); }
    public class Settings { public bool EnableFrameRateCounter { get; set; } }

    public interface IApplicationService
    {
        void StartService(ApplicationServiceContext context);
        void StopService();
    }

    public class ApplicationServiceContext { }

    public class DependencyProperty { }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();
        public void SetValue(DependencyProperty dp, object value) { values[dp] = value; }
    }

    public enum Visibility { Visible, Collapsed }
    public enum TextAlignment { Center, Left, Right }
    public enum TextWrapping { NoWrap, Wrap }

    public struct FontWeight { }
    public static class FontWeights { public static FontWeight Bold { get; } = new FontWeight(); }

    public struct Point
    {
        public Point(double x, double y) { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct Thickness
    {
        public Thickness(double uniform) : this(uniform, uniform, uniform, uniform) { }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; }
        public double Top { get; }
        public double Right { get; }
        public double Bottom { get; }
    }

    public class PropertyPath
    {
        public PropertyPath(string path) { Path = path; }
        public string Path { get; }
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; internal set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
        public Transform RenderTransform { get; set; }
        public event EventHandler<Input.MouseButtonEventArgs> MouseLeftButtonDown;
        public event EventHandler<Input.MouseButtonEventArgs> MouseLeftButtonUp;
        public event EventHandler<Input.MouseEventArgs> MouseLeave;
        public event EventHandler<Input.GestureEventArgs> Tap;

        public void UpdateLayout() { }

        /// <summary>A finger touches the element at a point and lifts again.</summary>
        internal void Touch(Point at)
        {
            MouseLeftButtonDown?.Invoke(this, new Input.MouseButtonEventArgs { OriginalSource = this, Position = at });
            MouseLeftButtonUp?.Invoke(this, new Input.MouseButtonEventArgs { OriginalSource = this, Position = at });
            MouseLeave?.Invoke(this, new Input.MouseEventArgs { OriginalSource = this });
            Tap?.Invoke(this, new Input.GestureEventArgs { OriginalSource = this });
        }
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> NameScope = new Dictionary<string, object>();
        internal readonly List<VisualStateGroup> VisualStateGroups = new List<VisualStateGroup>();
        public string Name { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public Thickness Margin { get; set; }
        public object Tag { get; set; }
        public ResourceDictionary Resources { get; } = new ResourceDictionary();
        public event RoutedEventHandler Loaded;

        public object FindName(string name) => NameScope.TryGetValue(name, out var found) ? found : null;

        internal void RaiseLoaded() { Loaded?.Invoke(this, new RoutedEventArgs { OriginalSource = this }); }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
        public bool Contains(object key) => ContainsKey(key);
    }

    public enum MessageBoxButton { OK, OKCancel }
    public enum MessageBoxResult { None, OK, Cancel }

    /// <summary>Prints the message; an OK/Cancel question is answered by the next input line, "ok" or "cancel".</summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("[message] " + caption + ": " + messageBoxText + (button == MessageBoxButton.OKCancel ? " (ok/cancel)" : ""));
            if (button == MessageBoxButton.OK)
                return MessageBoxResult.OK;
            return Console.ReadLine()?.Trim().ToLowerInvariant() == "ok" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }

    public class VisualState
    {
        public string Name { get; set; }
        public Storyboard Storyboard { get; set; }
    }

    public class VisualStateGroup
    {
        public string Name { get; set; }
        public List<VisualState> States { get; } = new List<VisualState>();
        public VisualState CurrentState { get; internal set; }
    }

    public static class VisualStateManager
    {
        public static IList GetVisualStateGroups(FrameworkElement obj) => obj.VisualStateGroups;

        /// <summary>Finds the state in the control's groups or its content's, makes it current and begins its storyboard.</summary>
        public static bool GoToState(Control control, string stateName, bool useTransitions)
        {
            foreach (var group in Groups(control))
            {
                var state = group.States.FirstOrDefault(s => s.Name == stateName);
                if (state == null) continue;
                group.CurrentState = state;
                state.Storyboard?.Begin();
                return true;
            }
            return false;
        }

        internal static IEnumerable<VisualStateGroup> Groups(Control control) =>
            control.VisualStateGroups.Concat((control as ContentControl)?.Content is FrameworkElement root ? root.VisualStateGroups : Enumerable.Empty<VisualStateGroup>());
    }
}
