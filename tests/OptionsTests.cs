/*
 * Covers the main menu and the options page through TestPhone. The tests start, continue, replace
 * and erase a saved player, check the name and cash rules, save the settings and check that the
 * game follows them, and try the trial's buy button. The tests expect confirmations to take the
 * answers given to TestPhone in order, so "cancel\nok\n" refuses the first question and accepts
 * the second.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Xunit;

namespace RalvoRix.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void The_menu_offers_continue_once_a_player_is_saved_and_it_resumes_the_game()
        {
            var phone = new TestPhone();
            phone.NewPlayer("Bob");
            // Two Backs go from the game through the options page to the main menu, where continue
            // now shows.
            phone.Device.Back();
            phone.Device.Back();
            Assert.StartsWith("[MainPage]", phone.Screen);
            Assert.Equal("continue", phone.Shows("ContinueButton"));

            phone.Device.Tap("ContinueButton");
            Assert.Equal("Player: Bob", phone.Shows("PlayerNameTxtBlock"));
        }

        [Fact]
        public void New_game_opens_the_player_tab_and_the_call_to_action_changes_its_line()
        {
            var phone = new TestPhone();
            // ctaTap sets one of three lines, and the test accepts any of them, so it does not
            // depend on which one is picked.
            phone.Device.Tap("ctaTap");
            Assert.Contains(phone.Shows("ctaText"), new[] { "Tips? Contact me!", "Feature request? Contact me!", "Comments? Contact me!" });
            phone.Device.Tap("NewGameButton");
            Assert.Equal("player", phone.Shows("settingsPivot"));
        }

        [Fact]
        public void Closing_the_app_saves_the_settings_store()
        {
            var phone = new TestPhone();
            // Back on the main page closes the app, and closing writes the settings store.
            phone.Device.Back();
            Assert.True(phone.Device.IsClosed);
            Assert.NotNull(TestPhone.Saved("__ApplicationSettings"));
        }

        [Fact]
        public void A_new_profile_is_saved_with_the_cash_of_the_box_and_the_game_opens()
        {
            var phone = new TestPhone();
            // NewPlayer keeps the cash box as given, which leaves 500.
            phone.NewPlayer("Alice");
            Assert.Equal("Player: Alice", phone.Shows("PlayerNameTxtBlock"));
            Assert.Equal("500", phone.Shows("CacheTxt"));
            Assert.Contains("<Name>Alice</Name>", TestPhone.Saved("PlayerData.xml"));
            Assert.Contains("<Cash>500</Cash>", TestPhone.Saved("PlayerData.xml"));
        }

        [Fact]
        public void A_profile_needs_a_name_of_at_most_fifteen_characters()
        {
            var phone = new TestPhone();
            phone.Device.Tap("NewGameButton");
            phone.Device.Tap("newTab");
            // Tapping play and pressing Enter with no name each report the username message, so it
            // appears twice, and the page does not move on.
            phone.Device.Tap("play");
            phone.Device.Type("NameTextBox", "");
            phone.Device.Enter("NameTextBox");
            Assert.Equal(2, phone.Output.ToString().Split("Please enter a correct username.").Length - 1);
            Assert.StartsWith("[OptionsPage]", phone.Screen);

            // The box keeps the first 15 characters: Maximilian (10), a space and Alex make 15.
            phone.Device.Type("NameTextBox", "Maximilian Alexander");
            Assert.Equal("Maximilian Alex", phone.Shows("NameTextBox"));
            phone.Device.Enter("NameTextBox");
            Assert.Equal("Player: Maximilian Alex", phone.Shows("PlayerNameTxtBlock"));
        }

        [Fact]
        public void A_saved_player_is_replaced_only_after_ok()
        {
            var phone = new TestPhone("cancel\nok\n");
            phone.NewPlayer("Bob");
            // The first play with Carol asks about Bob and gets cancel, so Bob stays saved; the
            // second play gets ok, and Carol replaces Bob in the file.
            phone.Device.Back();
            phone.Device.Tap("newTab");
            phone.Device.Type("NameTextBox", "Carol");
            phone.Device.Tap("play");
            Assert.Contains("We found an existing player 'Bob'", phone.Output.ToString());
            Assert.StartsWith("[OptionsPage]", phone.Screen);
            Assert.Contains("<Name>Bob</Name>", TestPhone.Saved("PlayerData.xml"));

            phone.Device.Tap("play");
            Assert.Equal("Player: Carol", phone.Shows("PlayerNameTxtBlock"));
            Assert.DoesNotContain("Bob", TestPhone.Saved("PlayerData.xml"));
        }

        [Fact]
        public void Back_from_the_game_shows_the_saved_player_and_play_resumes_unless_the_cash_is_gone()
        {
            var phone = new TestPhone();
            phone.NewPlayer("Bob");
            // Back from the game opens the current tab with the saved name and cash.
            phone.Device.Back();
            Assert.Equal("Bob", phone.Shows("SavedNameTextBox"));
            Assert.Equal("$ 500", phone.Shows("SavedCashTextbox"));
            Assert.StartsWith("[OptionsPage] states: current", phone.Screen);
            phone.Device.Tap("play");
            Assert.Equal("Player: Bob", phone.Shows("PlayerNameTxtBlock"));

            phone.Device.Back();
            // With the saved cash set to $ 0, play is refused with the out-of-money message.
            phone.Device.Type("SavedCashTextbox", "$ 0");
            phone.Device.Tap("play");
            Assert.Contains("Looks like your out of money!", phone.Output.ToString());
            Assert.StartsWith("[OptionsPage]", phone.Screen);
        }

        [Fact]
        public void Settings_start_from_the_defaults_and_saved_toggles_are_shown_and_followed()
        {
            var phone = new TestPhone();
            phone.Device.Tap("OptionsButton");
            Assert.Equal("No (off)", phone.Shows("SmallWheelToggle"));
            // Small wheel and sounds are flipped and saved, and the file holds each toggle name
            // followed by Yes or No.
            phone.Device.Tap("SmallWheelToggle");
            phone.Device.Tap("SoundsToggle");
            phone.Device.Tap("save");
            Assert.Contains("Your settings have been saved!", phone.Output.ToString());
            Assert.Contains("SmallWheelToggleYes", TestPhone.Saved("Settings.xml"));
            Assert.Contains("SoundsToggleNo", TestPhone.Saved("Settings.xml"));

            phone.Device.Back();
            phone.NewPlayer("Bob");
            // With small wheel on, the game page opens in the basis state, and pivot item 1 of the
            // options page shows the saved toggles again.
            Assert.StartsWith("[GamePage] states: basis", phone.Screen);
            phone.Device.Back();
            phone.Device.Select("settingsPivot", 1);
            Assert.Equal("Yes (on)", phone.Shows("SmallWheelToggle"));
            Assert.Equal("No (off)", phone.Shows("SoundsToggle"));
        }

        [Fact]
        public void Defaults_are_written_when_the_game_finds_no_settings()
        {
            var phone = new TestPhone();
            // A fresh phone finds no settings, so the six defaults are set in this order and
            // written to Settings.xml.
            Assert.Equal(new[] { "AddsToggleYes", "SoundsToggleYes", "SmallWheelToggleNo", "CleanBordToggleYes", "ShowHelpToggleYes", "AnalyticsToggleYes" }, App.StrArrOptions);
            Assert.Contains("SmallWheelToggleNo", TestPhone.Saved("Settings.xml"));
        }

        [Fact]
        public void Erase_removes_the_player_only_after_ok()
        {
            var phone = new TestPhone("cancel\nok\n");
            phone.NewPlayer("Bob");
            phone.Device.Back();
            // The first erase is cancelled and the file stays; the second is accepted, which
            // removes the file and resets both name boxes.
            phone.Device.Tap("erase");
            Assert.NotNull(TestPhone.Saved("PlayerData.xml"));
            phone.Device.Tap("erase");
            Assert.Null(TestPhone.Saved("PlayerData.xml"));
            Assert.Equal("Sorry nothing found", phone.Shows("SavedNameTextBox"));
            Assert.Equal("Player 1...", phone.Shows("NameTextBox"));
        }

        [Fact]
        public void Buy_opens_the_marketplace_and_the_app_stays_in_trial()
        {
            var phone = new TestPhone();
            phone.Device.Tap("NewGameButton");
            // Buy only logs the marketplace call, so the app stays in trial and the button still
            // offers the full version.
            phone.Device.Tap("BuyButton");
            Assert.Contains("[marketplace] details of Applications", phone.Output.ToString());
            Assert.True(App.IsTrialMode);
            Assert.Equal("buy the full version", phone.Shows("BuyButton"));
        }

        [Fact]
        public void A_tab_colours_its_bar_while_pressed_and_switches_the_state()
        {
            var phone = new TestPhone();
            phone.Device.Tap("NewGameButton");
            var newRect = phone.Device.Find<Rectangle>("newRect");
            Color pressed = default;
            // The test's handler is added after the page's own, so it reads the bar colour the
            // press sets; after the tap, the bar is 0x666666.
            phone.Device.Find<TextBlock>("newTab").MouseLeftButtonDown += (s, e) => pressed = ((SolidColorBrush)newRect.Fill).Color;
            phone.Device.Tap("newTab");
            Assert.Equal(Color.FromArgb(0xFF, 0xA7, 0x42, 0x42), pressed);
            Assert.Equal(Color.FromArgb(0xFF, 0x66, 0x66, 0x66), ((SolidColorBrush)newRect.Fill).Color);
            // The new tab switches to the createnew state, and the current tab switches back to
            // current.
            Assert.StartsWith("[OptionsPage] states: createnew", phone.Screen);
            phone.Device.Tap("currentTab");
            Assert.StartsWith("[OptionsPage] states: current", phone.Screen);
        }
    }
}
