// Stand-in for the Windows Phone 7.1 SDK, its toolkit and XNA's media classes: the page, the frame
// that navigates between pages, the phone controls, the shell and the launchers that the app names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }
        public NavigationContext NavigationContext { get; } = new NavigationContext();
        public ApplicationBar ApplicationBar { get; set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e) { }
        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e) { }
        protected internal virtual void OnBackKeyPress(CancelEventArgs e) { }
    }

    /// <summary>Shows one page at a time and keeps the pages behind it for the back key.</summary>
    public class PhoneApplicationFrame : ContentControl
    {
        internal static PhoneApplicationFrame Instance { get; private set; }
        internal readonly Stack<PhoneApplicationPage> BackStack = new Stack<PhoneApplicationPage>();
        private readonly Queue<Uri> pending = new Queue<Uri>();
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public PhoneApplicationFrame() { Instance = this; }

        /// <summary>Makes the page of "/Name.xaml?key=value" and shows it; a navigation asked for
        /// while one is under way follows it, as on the phone.</summary>
        public bool Navigate(Uri source)
        {
            pending.Enqueue(source);
            if (pending.Count > 1) return true;
            try
            {
                while (pending.Count > 0)
                {
                    var parts = pending.Peek().OriginalString.Split('?');
                    var type = XamlLoader.ClassOf(Application.Current.GetType().Assembly, parts[0].TrimStart('/'));
                    if (type == null)
                    {
                        NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                        throw new InvalidOperationException("No page for " + pending.Peek());
                    }
                    var page = (PhoneApplicationPage)Activator.CreateInstance(type);
                    page.NavigationService = new NavigationService(this);
                    foreach (var pair in parts.Length > 1 ? parts[1].Split('&') : new string[0])
                        page.NavigationContext.QueryString[pair.Split('=')[0]] = pair.Substring(pair.IndexOf('=') + 1);
                    if (Content is PhoneApplicationPage current)
                        BackStack.Push(current);
                    Show(page);
                    pending.Dequeue();
                }
            }
            catch
            {
                pending.Clear();
                throw;
            }
            return true;
        }

        internal void GoBack() { Show(BackStack.Pop()); }

        private void Show(PhoneApplicationPage page)
        {
            var args = new NavigationEventArgs();
            (Content as PhoneApplicationPage)?.OnNavigatedFrom(args);
            Content = page;
            page.OnNavigatedTo(args);
            Navigated?.Invoke(this, args);
            page.RaiseLoaded();
        }
    }

    public class Pivot : ItemsControl
    {
        private int selectedIndex;
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public int SelectedIndex
        {
            get { return selectedIndex; }
            set
            {
                if (selectedIndex == value) return;
                selectedIndex = value;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs { OriginalSource = this });
            }
        }
    }

    public class PivotItem : ContentControl
    {
        public object Header { get; set; }
    }

    public class ToggleSwitch : ContentControl
    {
        private bool? isChecked = false;
        public event EventHandler<RoutedEventArgs> Checked;
        public event EventHandler<RoutedEventArgs> Unchecked;

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value) return;
                // Setting null raises Unchecked in this stub, while the toolkit's ToggleSwitch
                // raises Indeterminate for a null value.
                isChecked = value;
                (value == true ? Checked : Unchecked)?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
            }
        }
    }

    public enum SlideTransitionMode { SlideUpFadeIn, SlideUpFadeOut, SlideDownFadeIn, SlideDownFadeOut }

    public class SlideTransition
    {
        public SlideTransitionMode Mode { get; set; }
    }

    public class NavigationInTransition
    {
        public SlideTransition Backward { get; set; }
        public SlideTransition Forward { get; set; }
    }

    public class NavigationOutTransition
    {
        public SlideTransition Backward { get; set; }
        public SlideTransition Forward { get; set; }
    }

    /// <summary>Page transitions are animations, which the stand-in does not play.</summary>
    public static class TransitionService
    {
        public static void SetNavigationInTransition(UIElement element, NavigationInTransition transition) { }
        public static void SetNavigationOutTransition(UIElement element, NavigationOutTransition transition) { }
    }

    public static class TiltEffect
    {
        public static readonly DependencyProperty IsTiltEnabledProperty = new DependencyProperty();
    }
}

namespace Microsoft.Phone.Shell
{
    public class LaunchingEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }

    /// <summary>The app's lifetime: starting it launches the app, stopping it closes the app.</summary>
    public class PhoneApplicationService : IApplicationService
    {
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ClosingEventArgs> Closing;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;

        /// <summary>
        /// Every start raises Launching in this stub and Activated and Deactivated are never
        /// raised, while the phone raises Activated instead of Launching when a deactivated app
        /// returns.
        /// </summary>
        public void StartService(ApplicationServiceContext context) { Launching?.Invoke(this, new LaunchingEventArgs()); }
        public void StopService() { Closing?.Invoke(this, new ClosingEventArgs()); }
    }

    public class ApplicationBar
    {
        /// <summary>
        /// Buttons and MenuItems are plain lists with no limit in this stub, while the SDK's
        /// application bar allows at most four buttons and throws on a fifth.
        /// </summary>
        public IList Buttons { get; } = new List<object>();
        public IList MenuItems { get; } = new List<object>();
    }

    public class ApplicationBarMenuItem
    {
        public string Text { get; set; }
        public event EventHandler Click;

        internal void RaiseClick() { Click?.Invoke(this, EventArgs.Empty); }
    }

    /// <summary>
    /// In this stub the icon button derives from ApplicationBarMenuItem, which lets Device cast
    /// both lists to that class; in the SDK they are separate classes that share only the
    /// IApplicationBarMenuItem interface, and the icon button also has an IconUri.
    /// </summary>
    public class ApplicationBarIconButton : ApplicationBarMenuItem { }
}

namespace Microsoft.Phone.Tasks
{
    /// <summary>The launchers print what the phone would open.</summary>
    public class EmailComposeTask
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public void Show() { Console.WriteLine("[mail] to " + To + ", subject: " + Subject); }
    }

    public class WebBrowserTask
    {
        public Uri Uri { get; set; }
        public void Show() { Console.WriteLine("[browser] " + Uri); }
    }

    public enum MarketplaceContentType { Applications, Music }

    /// <summary>The marketplace of this stand-in sells nothing: the app stays in trial.</summary>
    public class MarketplaceDetailTask
    {
        public string ContentIdentifier { get; set; }
        public MarketplaceContentType ContentType { get; set; }
        public void Show() { Console.WriteLine("[marketplace] details of " + ContentType + " " + ContentIdentifier + " (nothing is sold here)"); }
    }

    public class MarketplaceReviewTask
    {
        public void Show() { Console.WriteLine("[marketplace] review page"); }
    }
}

namespace Microsoft.Xna.Framework
{
    public static class FrameworkDispatcher
    {
        public static void Update() { }
    }
}

namespace Microsoft.Xna.Framework.Media
{
    public static class MediaPlayer
    {
        /// <summary>
        /// The result is fixed at true in this stub, while XNA gives false when another app's music
        /// is already playing.
        /// </summary>
        public static bool GameHasControl => true;
    }
}
