// Stand-in for the phone itself: starts the app as the phone does, takes the user's taps, typing
// and keys, and lists what the screen shows. The example and the tests both drive the app with it.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Phone
{
    public class Device
    {
        private Application app;

        public bool IsClosed { get; private set; }
        public PhoneApplicationPage Page => PhoneApplicationFrame.Instance.Content as PhoneApplicationPage;

        /// <summary>Makes the app, starts its lifetime objects and shows its main page.</summary>
        public void Start<TApp>() where TApp : Application, new()
        {
            app = new TApp();
            foreach (IApplicationService service in app.ApplicationLifetimeObjects)
                service.StartService(new ApplicationServiceContext());
            // The phone starts the page named as the navigation page in the app's manifest; this
            // stub always opens "/MainPage.xaml".
            PhoneApplicationFrame.Instance.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }

        /// <summary>Taps the named element, or the application bar button or menu item with that text.</summary>
        public void Tap(string name, double x = 0, double y = 0)
        {
            var element = Page.FindName(name);
            if (element == null)
            {
                var bar = Page.ApplicationBar;
                var item = bar?.Buttons.Cast<ApplicationBarMenuItem>().Concat(bar.MenuItems.Cast<ApplicationBarMenuItem>()).FirstOrDefault(i => i.Text == name)
                    ?? throw new ArgumentException("Nothing on the screen is called " + name);
                item.RaiseClick();
            }
            else if (element is UIElement ui && ui.Visibility == Visibility.Visible && (ui as Control)?.IsEnabled != false)
            {
                if (ui is ButtonBase button) button.RaiseClick();
                else if (ui is ToggleSwitch toggle) toggle.IsChecked = toggle.IsChecked != true;
                else ui.Touch(new Point(x, y));
            }
        }

        public void Type(string name, string text) { Find<TextBox>(name).TypeIn(text); }

        public void Enter(string name) { Find<TextBox>(name).Press(Key.Enter); }

        public void Select(string name, int index)
        {
            var element = Find<Control>(name);
            if (element is Pivot pivot) pivot.SelectedIndex = index;
            else ((ListBox)element).SelectedIndex = index;
        }

        /// <summary>The back key: the page may cancel it; with no page behind, the app closes.</summary>
        public void Back()
        {
            var args = new CancelEventArgs();
            Page.OnBackKeyPress(args);
            if (args.Cancel) return;
            if (PhoneApplicationFrame.Instance.BackStack.Count == 0) Close();
            else PhoneApplicationFrame.Instance.GoBack();
        }

        /// <summary>The user leaves the app: the page is left and the lifetime objects stop.</summary>
        public void Close()
        {
            Page.OnNavigatedFrom(new System.Windows.Navigation.NavigationEventArgs());
            foreach (IApplicationService service in app.ApplicationLifetimeObjects)
                service.StopService();
            IsClosed = true;
        }

        public T Find<T>(string name) where T : class =>
            Page.FindName(name) as T ?? throw new ArgumentException("Nothing on the screen is a " + typeof(T).Name + " called " + name);

        /// <summary>The page, its visual states, each visible named element (and each text in a named panel) and the application bar.</summary>
        public string Screen()
        {
            if (IsClosed) return "(the app is closed)";
            var screen = new StringBuilder("[" + Page.GetType().Name + "] states: ");
            screen.AppendLine(string.Join(", ", VisualStateManager.Groups(Page).Where(g => g.CurrentState != null).Select(g => g.CurrentState.Name)));
            List(Page.Content, 0, screen);
            if (Page.ApplicationBar is ApplicationBar bar)
                screen.AppendLine("app bar: " + string.Join(" | ", bar.Buttons.Cast<ApplicationBarMenuItem>().Select(b => b.Text))
                    + " | menu: " + string.Join(" | ", bar.MenuItems.Cast<ApplicationBarMenuItem>().Select(b => b.Text)));
            return screen.ToString();
        }

        private static void List(object obj, int depth, StringBuilder screen)
        {
            if (!(obj is FrameworkElement element) || element.Visibility != Visibility.Visible) return;
            var text = Describe(element);
            if (!string.IsNullOrEmpty(element.Name) || (element is TextBlock && depth > 0 && text != ""))
            {
                var indent = new string(' ', 2 * depth);
                var line = string.IsNullOrEmpty(element.Name) ? text : text == "" ? element.Name : element.Name + ": " + text;
                screen.Append(indent).Append(line.Replace("\n", "\n" + indent + "  "));
                screen.AppendLine((element as Control)?.IsEnabled == false ? " (disabled)" : "");
                depth++;
            }
            IEnumerable children = element is Panel panel ? panel.Children
                : element is Pivot pivot ? pivot.Items.Skip(pivot.SelectedIndex).Take(1)
                : element is ContentControl content ? new[] { content.Content }
                : new object[0];
            foreach (var child in children)
                List(child, depth, screen);
        }

        private static string Describe(FrameworkElement element)
        {
            switch (element)
            {
                case TextBlock block: return block.Text;
                case TextBox box: return box.Text;
                case ToggleSwitch toggle: return toggle.Content + (toggle.IsChecked == true ? " (on)" : " (off)");
                case ListBox list: return string.Join(" ", list.Items.Select((item, i) => i == list.SelectedIndex ? "[" + Content(item) + "]" : Content(item)));
                case Pivot pivot: return Content((pivot.Items.ElementAtOrDefault(pivot.SelectedIndex) as PivotItem)?.Header);
                case ContentControl control: return Content(control.Content);
                default: return "";
            }
        }

        private static string Content(object content) => content is ContentControl control ? Content(control.Content) : content is UIElement ? "" : content?.ToString() ?? "";
    }
}
