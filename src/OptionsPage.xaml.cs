/*
 * Code-behind for the options page, which combines profile handling with the settings toggles. On
 * each navigation, OnNavigatedTo shows the saved player read from PlayerData.xml, picks the tab
 * from App.StrLastPage and the NewGame query value, and reloads the six toggles through
 * getSettings. The tab handlers record the active tab in tabState. PlayButton_Click uses tabState
 * to choose between writing a new profile and continuing with the saved one. Toggle handlers keep
 * each switch's Content at "Yes" or "No", and storeAppSettings copies those values into
 * App.StrArrOptions before the game page opens or when settings are saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

using System.IO.IsolatedStorage;

using RalvoRix.Data;
using Microsoft.Phone.Tasks;

namespace RalvoRix
{
    public partial class OptionsPage : PhoneApplicationPage
    {

        #region Storage properties
        /// <summary>
        /// Collapsed only for a full version at run time; the designer always shows the panel. The
        /// constructor reads it once, so a later change of trial state doesn't show on this page.
        /// </summary>
        public Visibility BuyPanelVisible
        {
            get
            {
                if (!App.IsTrialMode && !DesignerProperties.IsInDesignTool)
                    return Visibility.Collapsed;
                
                return Visibility.Visible;
            }
        }
        #endregion

        private IsolatedStorageHelper isoHelper = new IsolatedStorageHelper();
        /// <summary>
        /// Holds the active tab, "current" or "createnew". TabMouseLeftButtonUp sets it, and so
        /// does a return from GamePage. It stays empty until then, and PlayButton_Click treats
        /// empty like "current".
        /// </summary>
        private string tabState = string.Empty;
        /// <summary>
        /// Error text collected during one PlayButton_Click. If it is not empty, navigation is
        /// blocked and the text is shown to the user.
        /// </summary>
        private string strError = string.Empty;
        private CalculationHelper calcHelper = new CalculationHelper();

        public OptionsPage()
        {
            InitializeComponent();
            BuyButton.Visibility = BuyPanelVisible;
            // Settings are loaded here and again on every navigation to the page.
            getSettings();
        }

        void getSettings()
        {
            string[] settingsVal = isoHelper.ReadSettings();
            if (settingsVal != null)
            {
                // Only a six-entry array is applied, in the order adds, sounds, small wheel, clean
                // board, help, analytics. Any other length leaves the toggles as they are.
                if (settingsVal.Length == 6)
                {
                    try
                    {
                        // Each entry is matched with Contains("Yes"), which fits the
                        // name-plus-value strings storeAppSettings builds: "SoundsToggleNo" gives
                        // No.
                        AddsToggle.Content = YesNo(settingsVal[0]);
                        SoundsToggle.Content = YesNo(settingsVal[1]);
                        SmallWheelToggle.Content = YesNo(settingsVal[2]);
                        CleanBordToggle.Content = YesNo(settingsVal[3]);
                        ShowHelpToggle.Content = YesNo(settingsVal[4]);
                        AnalyticsToggle.Content = YesNo(settingsVal[5]);


                        // Setting IsChecked raises Toggle_Checked or Toggle_Unchecked when the
                        // state changes, and these write the same Yes or No into Content.
                        AddsToggle.IsChecked = settingsVal[0].Contains("Yes");
                        SoundsToggle.IsChecked = settingsVal[1].Contains("Yes");
                        SmallWheelToggle.IsChecked = settingsVal[2].Contains("Yes");
                        CleanBordToggle.IsChecked = settingsVal[3].Contains("Yes");
                        ShowHelpToggle.IsChecked = settingsVal[4].Contains("Yes");
                        AnalyticsToggle.IsChecked = settingsVal[5].Contains("Yes");

                    }
                    catch (Exception ex)
                    {
                        // A failing entry, such as a null one, ends the assignments here. Toggles
                        // set before it keep their new values, and the rest stay unchanged.
                        ex.ToString();
                    }
                }
            }
        }

        string YesNo(string yesno)
        {
            // Case-sensitive: only the substring "Yes" counts. Anything else, including an empty
            // string, gives "No".
            if (yesno.Contains("Yes"))
                return "Yes";
            else
                return "No";
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // App.StrLastPage still holds the previous page here; it is overwritten only at the
            // end of this method.
            if (App.StrLastPage == "MainPage")
            {
                NameTextBox.Text = "Player 1...";

                if (isoHelper.DataOnStorage("PlayerData.xml"))
                {
                    try
                    {
                        // Indexing entry 0 of an empty list throws, and the catch turns that into
                        // the "nothing found" text.
                        List<PlayerData> checkList = isoHelper.ReadPlayerData();
                        SavedNameTextBox.Text = checkList[0].Name;
                        SavedCashTextbox.Text = "$ " + checkList[0].Cash;
                    }
                    catch
                    {
                        SavedNameTextBox.Text = "Sorry nothing found";
                    }
                }
                else
                {
                    SavedNameTextBox.Text = "Sorry nothing found";
                }
            }
            else if (App.StrLastPage == "GamePage")
            {
                try
                {
                    // Coming back from the game re-reads the profile to show what is stored now,
                    // then resets the new-profile fields and opens the current-profile tab.
                    List<PlayerData> checkList = isoHelper.ReadPlayerData();
                    SavedNameTextBox.Text = checkList[0].Name;
                    SavedCashTextbox.Text = "$ " + checkList[0].Cash;

                    NameTextBox.Text = "Player 1...";
                    CashTextBox.Text = "$ 500";
                    VisualStateManager.GoToState(this, "current", true);
                    tabState = "current";
                }
                catch
                {
                    // If the read fails, the fields and tab state that follow it are left as they
                    // were.
                    SavedNameTextBox.Text = "Sorry nothing found";
                }
            }

            if (NavigationContext.QueryString.ContainsKey("NewGame"))
            {
                // NewGame=False opens the second pivot item. Any other value, or no key, keeps the
                // current selection.
                if (NavigationContext.QueryString["NewGame"] == "False")
                {
                    settingsPivot.SelectedIndex = 1;
                }
            }

            // Set last so the checks above see the page the user came from.
            App.StrLastPage = "OptionsPage";
            getSettings();
        }

        private void BuyButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the store detail page for the application named by ContentIdentifier.
            new MarketplaceDetailTask
            {
                ContentIdentifier = "00000000-0000-0000-0000-000000000000",
                ContentType = MarketplaceContentType.Applications
            }.Show();
        }

        private void NameTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
                                   // Selecting all lets typing replace the "Player 1..."
                                   // placeholder in one step.
                                   NameTextBox.SelectAll();
        }

        private void NameTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Keeps the first 15 characters. PlayButton_Click cuts again after trimming, because
            // Enter can start the game without the box losing focus.
            if (NameTextBox.Text.Length > 15)
            {
                NameTextBox.Text = NameTextBox.Text.Remove(15);
            }
        }

        private void NameTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter starts the game exactly like the Play button.
                PlayButton_Click(this, e);
            }
        }

        /// <summary>
        /// Either creates a profile (on the "createnew" tab) or checks the saved one, then goes to
        /// the game. Navigation only happens when a profile file exists, no error was set and the
        /// overwrite was not declined or failed.
        /// </summary>
        private void PlayButton_Click(object sender, EventArgs e)
        {
            // Cleared on every click so an error from an earlier attempt doesn't block this one.
            strError = string.Empty;
            // Set when the user declines the overwrite or deleting fails. It then stops navigation
            // without a further message, because the old file still exists and strError is empty.
            bool removeSave = false;

            if (tabState == "createnew")
            {
                // The placeholder text counts as no name.
                if (!string.IsNullOrEmpty(NameTextBox.Text) && NameTextBox.Text != "Player 1...")
                {
                    string plName = NameTextBox.Text.Trim();
                    int plCash = 500;
                    try
                    {
                        // CashTextBox holds "$ " plus the amount, so Substring(2) leaves the
                        // digits: "$ 500" gives 500. Text that is too short or not a number keeps
                        // the default 500.
                        plCash = int.Parse(CashTextBox.Text.Substring(2));
                    }
                    catch
                    { }

                    //check if there is a lenght fault
                    if (plName.Length > 15)
                        plName = plName.Remove(15);

                    //check if the isolated storage contains a PlayerData xml
                    if (isoHelper.DataOnStorage("PlayerData.xml"))
                    {
                        //there is a player saved, Do we want to overwrite her/him data?
                        MessageBoxResult mbr = MessageBox.Show("Hi " + plName + "! We found an existing player '" + isoHelper.ReadPlayerData()[0].Name + "', delete this account?", "Delete account?", MessageBoxButton.OKCancel);
                        // OK replaces the stored player with the new one. If removal fails, the
                        // old file stays and navigation stops, as when declining.
                        if (mbr == MessageBoxResult.OK)
                        {
                            //lets delete the PlayerData xml
                            if (isoHelper.RemoveFromStorage("PlayerData.xml"))
                            {
                                //and write new
                                PlayerData checkPlayerData = new PlayerData(plName, plCash);
                                // Both write paths store a list with one entry, and the readers on
                                // this page use entry 0.
                                List<PlayerData> playerData = new List<PlayerData>();
                                playerData.Add(checkPlayerData);
                                isoHelper.WritePlayerData(playerData);
                            }
                            else
                            {
                                MessageBox.Show("An error occured while deleting your data!", "Please try again.", MessageBoxButton.OK);
                                removeSave = true;
                            }
                        }
                        else
                        {
                            removeSave = true;
                        }
                    }
                    else
                    {
                        //when its empty, make a new PlayerData xml and save it
                        PlayerData checkPlayerData = new PlayerData(plName, plCash);
                        List<PlayerData> playerData = new List<PlayerData>();
                        playerData.Add(checkPlayerData);
                        isoHelper.WritePlayerData(playerData);
                    }
                }
                else
                {
                    strError = "Please enter a correct username.";
                }
            }
            else
            {
                // The saved-profile path only refuses a cash display of exactly "$ 0", the form
                // OnNavigatedTo writes from the stored Cash.
                if (SavedCashTextbox.Text == "$ 0")
                {
                    strError = "Looks like your out of money!";
                }
            }

            //check if there is an existing PlayData xml
            if (isoHelper.DataOnStorage("PlayerData.xml") && string.IsNullOrEmpty(strError))
            {
                if (!removeSave)
                {
                    //store the app settings
                    storeAppSettings();
                     // Options are copied to App.StrArrOptions just before leaving, so they match
                     // the toggles on screen.
                     NavigationService.Navigate(new Uri("/GamePage.xaml", UriKind.Relative));
                }
            }
            else
            {
                // Reached when no profile file exists or an error was set. With no error text the
                // user is told to create a profile first, e.g. when playing from the saved tab
                // before any profile was written.
                if (string.IsNullOrEmpty(strError))
                    MessageBox.Show("Please create a new profile first", "Woops something went wrong", MessageBoxButton.OK);
                else
                    MessageBox.Show(strError, "Woops something went wrong", MessageBoxButton.OK);
            }
        }

        private void SafeButton_Click(object sender, EventArgs e)
        {
            // The "Player 1..." placeholder is not empty, so this skips only when the box was
            // cleared.
            if (!string.IsNullOrEmpty(NameTextBox.Text))
            {
                //store the settings
                storeAppSettings();
                // Only App.StrArrOptions is updated here; this method writes nothing to storage.
                MessageBox.Show("Your settings have been saved!", "Succes", MessageBoxButton.OK);
                    
            }
        }

        /// <summary>
        /// Builds six entries, each a control name followed by its Content, e.g. "AddsToggleYes",
        /// in the same index order getSettings uses.
        /// </summary>
        private void storeAppSettings()
        {
            //store the settings
            App.StrArrOptions = new string[] {
                       AddsToggle.Name + AddsToggle.Content,
                       SoundsToggle.Name + SoundsToggle.Content,
                       SmallWheelToggle.Name + SmallWheelToggle.Content,
                       CleanBordToggle.Name + CleanBordToggle.Content,
                       ShowHelpToggle.Name + ShowHelpToggle.Content,
                       AnalyticsToggle.Name + AnalyticsToggle.Content
                       };
        }

        private void ApplicationBarEraseItem_Click(object sender, EventArgs e)
        {
            // The marker is checked before the dialog, because a successful delete resets
            // NameTextBox to the placeholder.
            var hackMode = false;
            if (NameTextBox.Text.Contains("VALMENO"))
                hackMode = true;

            if (MessageBox.Show("Clicking OK will delete all existing player data", "Are you sure?", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                //delete from isolated storage
                if (isoHelper.DataOnStorage("PlayerData.xml"))
                {
                    // The fields are reset only after the file is removed; if removal fails, the
                    // saved profile stays shown.
                    if (!isoHelper.RemoveFromStorage("PlayerData.xml"))
                    {
                        MessageBox.Show("An error occured while deleting your data!", "Please try again.", MessageBoxButton.OK);
                    }
                    else
                    {
                        //and reset the fields
                        SavedNameTextBox.Text = "Sorry nothing found";
                        SavedCashTextbox.Text = "";

                        NameTextBox.Text = "Player 1...";
                        CashTextBox.Text = "$ 500";
                    }
                }
            }

            if (hackMode)
            {
                // Applied after the dialog whatever its outcome, so a profile then created from
                // the createnew tab starts with 12345 through the cash parse in PlayButton_Click.
                CashTextBox.Text = "$ 12345";
            }
        }

        private void Toggle_Checked(object sender, RoutedEventArgs e)
        {
            var toggle = sender as ToggleSwitch;

            // This text is what storeAppSettings saves, so it must stay "Yes" or "No" for
            // getSettings and YesNo to read it.
            toggle.Content = "Yes";

        }

        private void Toggle_Unchecked(object sender, RoutedEventArgs e)
        {
            var toggle = sender as ToggleSwitch;

            // The counterpart of Toggle_Checked; any text without "Yes" reads back as off.
            toggle.Content = "No";
        }

        // Executes when the user clicks on a tab. Makes all tabs unselected, 
        // except for the tab that the user clicked
        private void TabMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Any TextBlock other than currentTab selects the new-profile tab. A source that
                // is not a TextBlock makes the cast null, and the exception is swallowed, leaving
                // the tab unchanged.
                if ((e.OriginalSource as TextBlock).Name == "currentTab")
                {
                    VisualStateManager.GoToState(this, "current", true);
                    tabState = "current";
                }
                else
                {
                    VisualStateManager.GoToState(this, "createnew", true);
                    tabState = "createnew";
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        // Changes the color of the bottom part of the tabs
        private void Tab_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Darkens the underline of the pressed tab; Tab_MouseLeave sets it back to gray.
            if ((e.OriginalSource as TextBlock).Name == "currentTab")
                    curRect.Fill = new SolidColorBrush(calcHelper.GetColorFromHexString("#FFA74242"));
                else
                    newRect.Fill = new SolidColorBrush(calcHelper.GetColorFromHexString("#FFA74242"));
        }

        // Changes the color of the bottom part of the tabs
        private void Tab_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the gray underline for the tab the pointer left.
            if ((e.OriginalSource as TextBlock).Name == "currentTab")
                curRect.Fill = new SolidColorBrush(calcHelper.GetColorFromHexString("#FF666666"));
            else
                newRect.Fill = new SolidColorBrush(calcHelper.GetColorFromHexString("#FF666666"));
        }
    }
}
