/*
 * Backs the start page, whose buttons lead to the options page (flagged as a new game or not), the
 * game, the about page and the how-to page. Each time the page is navigated to, the Continue
 * button is shown only if a saved PlayerData.xml exists. Tapping the call-to-action picks one of
 * three texts at random and replays its fly-in animation, which also runs once when the page has
 * loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace RalvoRix
{
    public partial class MainPage : PhoneApplicationPage
    {
        /// <summary>
        /// Used here only to check whether the saved player file exists.
        /// </summary>
        RalvoRix.Data.IsolatedStorageHelper ISOhelper = new Data.IsolatedStorageHelper();

        // Constructor
        public MainPage()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(MainPage_Loaded);
        }

        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            CTAFlyIn.Begin();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            // Records this page as the last one shown, in shared app state.
            App.StrLastPage = "MainPage";

            // Checked on every arrival rather than once, so coming back after data has been saved
            // shows Continue.
            if (!ISOhelper.DataOnStorage("PlayerData.xml"))
            {
                ContinueButton.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                ContinueButton.Visibility = System.Windows.Visibility.Visible;
            }
        }

        private void NewGame_Click(object sender, RoutedEventArgs e)
        {
            // Both game buttons share this handler and are told apart by name; a source that is
            // not a Button, or has another name, does nothing.
            Button b = e.OriginalSource as Button;

            if (b != null)
            {
                if (b.Name == "NewGameButton")
                {
                    // The query flag tells this route apart from Options_Click, which opens the
                    // same page with NewGame=False.
                    NavigationService.Navigate(new Uri("/OptionsPage.xaml?NewGame=True", UriKind.Relative));
                }
                else if (b.Name == "ContinueButton")
                {
                    NavigationService.Navigate(new Uri("/GamePage.xaml", UriKind.Relative));
                }

            }
        }


        private void Options_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/OptionsPage.xaml?NewGame=False", UriKind.Relative));
        }

        private void About_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/AboutPage.xaml", UriKind.Relative));
        }

        private void HowToButton_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new Uri("/HowTo.xaml", UriKind.Relative));
        }

        private void ctaTap_Tap(object sender, System.Windows.Input.GestureEventArgs e)
        {
            Random rnd = new Random();

            // Next(0, 3) yields 0, 1 or 2, and the default branch handles 2.
            int ctaRandom = rnd.Next(0, 3);

            switch (ctaRandom)
            {
                case 0:
                    ctaText.Text = "Tips? Contact me!";
                    break;
                case 1:
                    ctaText.Text = "Feature request? Contact me!";
                    break;
                default:
                    ctaText.Text = "Comments? Contact me!";
                    break;
            }
            
            // Restarting the storyboard replays the fly-in with the new text.
            CTAFlyIn.Begin();
        }
    }
}
