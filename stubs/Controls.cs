// Stand-in for Silverlight for Windows Phone 7.1: the System.Windows.Controls types that the app
// and its views name, with only the members that they call or set. Nothing is laid out or drawn.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
        public bool IsEnabled { get; set; } = true;
        public Brush Background { get; set; }
        public Brush BorderBrush { get; set; }
    }

    public class ContentControl : Control
    {
        public object Content { get; set; }
    }

    public class Button : ButtonBase { }
    public class HyperlinkButton : ButtonBase { }
    public class ListBoxItem : ContentControl { }

    public class UIElementCollection : Collection<UIElement> { }

    public class Panel : FrameworkElement
    {
        public UIElementCollection Children { get; } = new UIElementCollection();
        public Brush Background { get; set; }
    }

    public class Grid : Panel { }
    public class StackPanel : Panel { }

    public class Canvas : Panel
    {
        // Positions only matter for drawing, which the stand-in does not do.
        public static void SetTop(UIElement element, double length) { }
        public static void SetLeft(UIElement element, double length) { }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
        public Brush Foreground { get; set; }
        public FontWeight FontWeight { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public TextWrapping TextWrapping { get; set; }
    }

    public class TextBox : Control
    {
        public string Text { get; set; } = "";
        public event RoutedEventHandler GotFocus;
        public event RoutedEventHandler LostFocus;
        public event EventHandler<KeyEventArgs> KeyDown;

        public void SelectAll() { }

        /// <summary>The user focuses the box, types the text and leaves it.</summary>
        internal void TypeIn(string text)
        {
            GotFocus?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
            Text = text;
            LostFocus?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        }

        internal void Press(Key key) { KeyDown?.Invoke(this, new KeyEventArgs { OriginalSource = this, Key = key }); }
    }

    public class Image : FrameworkElement { }

    public class ItemsControl : Control
    {
        public List<object> Items { get; } = new List<object>();
    }

    public class ListBox : ItemsControl
    {
        public int SelectedIndex { get; set; } = -1;
        public object SelectedItem => SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] : null;
        public void ScrollIntoView(object item) { }
    }

    public class SelectionChangedEventArgs : RoutedEventArgs { }

    /// <summary>Plays a sound by printing it; says so when the file is not in the app's output.</summary>
    public class MediaElement : FrameworkElement
    {
        public Uri Source { get; set; }

        public void Stop() { }

        public void Play()
        {
            var file = Path.Combine(AppContext.BaseDirectory, Source.OriginalString.TrimStart('/'));
            Console.WriteLine("[sound] " + Source.OriginalString + (File.Exists(file) ? "" : " (missing from the app)"));
        }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ButtonBase : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick() { Click?.Invoke(this, new RoutedEventArgs { OriginalSource = this }); }
    }
}
