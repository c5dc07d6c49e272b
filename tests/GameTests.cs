/*
 * Drives the game page through TestPhone. Most tests start a player with 500 cash, place coins by
 * selecting one in the coin list and tapping the board, and tap buttons, then check the texts, the
 * screen dump, the saved player file and the output log. The expected numbers follow from the coin
 * values the tests rely on (index 0 is 10, 1 is 50, 2 is 100 and 3 is 500, while 4 is refused in
 * the trial) and from payouts that include the stake. Two tests call GameActions.randomOccurrence
 * directly, after setting App.GameActions as the event history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using RalvoRix.Data;
using Xunit;

namespace RalvoRix.Tests
{
    public class GameTests
    {
        /// <summary>
        /// The tests read Wheel[pocket]._color for the pocket a spin reports, so entry n must be
        /// pocket n.
        /// </summary>
        private static readonly List<WheelField> Wheel = new WheelField().Wheelfields;

        /// <summary>
        /// The answers string is handed to TestPhone, and tests that pass "cancel\nok\n" expect the
        /// first confirmation refused and the second accepted.
        /// </summary>
        private static TestPhone Table(string name = "Bob", string answers = "")
        {
            var phone = new TestPhone(answers);
            phone.NewPlayer(name);
            return phone;
        }

        /// <summary>
        /// The board places whichever coin is selected, so the selection must come before the tap;
        /// in the spin test, 210,301 is the straight-up 14 (a 50 coin there pays 1800) and 22,323
        /// is red (a 10 coin pays 20).
        /// </summary>
        private static void Place(TestPhone phone, int coinIndex, double x, double y)
        {
            phone.Device.Select("CoinSelectionListBox", coinIndex);
            phone.Device.Tap("FieldCanvas", x, y);
        }

        private static int Cash(TestPhone phone) => int.Parse(phone.Shows("CacheTxt"));

        /// <summary>The pockets that the last rounds show, newest first.</summary>
        private static List<int> Pockets(TestPhone phone)
        {
            // Screen is a multi-line dump, and trimming removes the indentation that would make
            // int.TryParse fail.
            var lines = phone.Screen.Split('\n').Select(l => l.Trim()).ToList();
            // Takes the integer lines right after the LastRoundsPanel line and stops at the first
            // line that is not a number; if that line is missing, IndexOf gives -1 and reading
            // starts at the top of the screen.
            return lines.Skip(lines.IndexOf("LastRoundsPanel") + 1).TakeWhile(l => int.TryParse(l, out _)).Select(int.Parse).ToList();
        }

        [Fact]
        public void A_coin_moves_its_value_from_cash_to_bet_unless_cash_or_the_trial_refuses_it()
        {
            var phone = Table(name: "Bob");
            // The player starts with 500, so a 500 coin leaves cash 0 and bet 500.
            Place(phone, 3, 212, 299);
            Assert.Equal("0", phone.Shows("CacheTxt"));
            Assert.Equal("500", phone.Shows("BedTxt"));
            // With 0 cash even a 10 coin is refused, and the bet stays 500.
            Place(phone, 0, 212, 299);
            Assert.Equal("Out of money..", phone.Shows("msgTitleTextblock"));
            Assert.Equal("500", phone.Shows("BedTxt"));

            // Clearing pays the 500 back so the later coins have cash to use.
            phone.Device.Tap("ClearBordButton");
            // Coin 4 is refused with the trial message, and nothing is bet.
            Place(phone, 4, 212, 299);
            Assert.Equal("Free version", phone.Shows("msgTitleTextblock"));
            Assert.Equal("0", phone.Shows("BedTxt"));
            // Twenty 10 coins on one spot are allowed, making the bet 200; the 21st is refused
            // with the coin-limit text, so the bet stays 200.
            for (int i = 0; i < 20; i++)
                Place(phone, 0, 124, 116);
            phone.Device.Tap("msgCloseButton");
            Place(phone, 0, 124, 116);
            Assert.Contains("maximum 20 coins", phone.Shows("msgContentTextblock"));
            Assert.Equal("200", phone.Shows("BedTxt"));
        }

        [Fact]
        public void Undo_pays_back_the_last_coin_and_clear_all_of_them()
        {
            var phone = Table();
            // Coins of 50, 100 and 10 leave cash 340 and bet 160; undo takes back only the last
            // 10, giving 350 and 150, and clear then returns the other 150 as well.
            Place(phone, 1, 212, 299);
            Place(phone, 2, 22, 323);
            Place(phone, 0, 124, 666);
            phone.Device.Tap("UndoLastButton");
            Assert.Equal("350", phone.Shows("CacheTxt"));
            Assert.Equal("150", phone.Shows("BedTxt"));
            phone.Device.Tap("ClearBordButton");
            Assert.Equal("500", phone.Shows("CacheTxt"));
            Assert.Equal("0", phone.Shows("BedTxt"));
        }

        [Fact]
        public void A_spin_pays_each_coin_by_its_spot_and_records_the_round()
        {
            var phone = Table();
            // A 50 coin on 14 and a 10 coin on red make a bet of 60, leaving 440.
            Place(phone, 1, 210, 301);
            Place(phone, 0, 22, 323);
            phone.Device.Tap("SpinButton");

            int pocket = Pockets(phone)[0];
            // Winnings include the stake: 50 × 36 = 1800 when the ball lands on 14, and 10 × 2 =
            // 20 on red, where the pocket != 0 guard keeps zero out of red.
            int winnings = (pocket == 14 ? 1800 : 0) + (Wheel[pocket]._color == "red" && pocket != 0 ? 20 : 0);
            // The result is winnings minus the 60 bet, so a red pocket other than 14 gives 20 - 60
            // = -40, shown as "-40" in red; only a positive result gets a "+" and green.
            int result = winnings - 60;
            Assert.Equal(result > 0 ? "+" + result : "" + result, phone.Shows("LastRoundTxt"));
            Assert.Equal(result > 0 ? Colors.Green : Colors.Red, ((SolidColorBrush)phone.Device.Find<TextBlock>("LastRoundTxt").Foreground).Color);
            // A table event may fire after the spin, and when its "Here you go" message shows, its
            // 520 is added to the expected cash.
            bool tableEvent = phone.Shows("msgTitleTextblock") == "Here you go";
            Assert.Equal(440 + winnings + (tableEvent ? 520 : 0), Cash(phone));
            Assert.Equal("0", phone.Shows("BedTxt"));
            // The tests treat a null from Shows as not on screen, so the winning marker must be
            // displayed.
            Assert.NotNull(phone.Shows("WinningElipse"));
            // The round's cash and one win, loss or draw are written to PlayerData.xml, and the
            // spin button shows "spin" again.
            Assert.Contains("<Cash>" + Cash(phone) + "</Cash>", TestPhone.Saved("PlayerData.xml"));
            Assert.Contains(result > 0 ? "<Won>1</Won>" : result < 0 ? "<Lost>1</Lost>" : "<Draw>1</Draw>", TestPhone.Saved("PlayerData.xml"));
            Assert.Equal("spin", phone.Shows("SpinButton"));

            // Ten spins in all, but only 8 rounds are listed, so older rounds drop off the panel.
            for (int i = 0; i < 9; i++)
                phone.Device.Tap("SpinButton");
            Assert.Equal(8, Pockets(phone).Count);
        }

        [Fact]
        public void A_table_event_changes_the_cash_and_shows_its_message()
        {
            var phone = Table();
            // Spins with no coins until any message appears, at most 100 times, and expects it to
            // be the bonus event, which brings 500 to 1050 and is saved at once.
            for (int spins = 0; spins < 100 && phone.Shows("msgTitleTextblock") == ""; spins++)
                phone.Device.Tap("SpinButton");
            Assert.Equal("Here you go", phone.Shows("msgTitleTextblock"));
            Assert.Equal(500 + 550, Cash(phone));
            Assert.Contains("<Cash>1050</Cash>", TestPhone.Saved("PlayerData.xml"));
            Assert.StartsWith("[GamePage] states: Small, MessageOnScreen", phone.Screen);
        }

        [Fact]
        public void Table_events_that_give_a_loss_back_add_it_to_the_cash()
        {
            var actions = new GameActions();
            App.GameActions = new List<string> { "Random-1" };
            // The test fixes App.GameActions and Played for each call; with these inputs a loss of
            // 100 gives Refund and a loss of 300 gives Mistake..., and each returns the loss.
            // Index 0 is the title, 1 is the text ending in the signed amount, and 4 is the
            // amount.
            var refund = actions.randomOccurrence(-100, new PlayerData("Bob", 2000) { Played = 3 });
            Assert.Equal("Refund", refund[0]);
            Assert.EndsWith("\n+100", refund[1]);
            Assert.Equal("100", refund[4]);

            App.GameActions = new List<string> { "Random-1", "Random-10" };
            var mistake = actions.randomOccurrence(-300, new PlayerData("Bob", 2000) { Played = 4 });
            Assert.Equal("Mistake...", mistake[0]);
            Assert.EndsWith("\n+300", mistake[1]);
            Assert.Equal("300", mistake[4]);
        }

        [Fact]
        public void The_robbery_after_a_win_happens_once_until_the_history_resets()
        {
            var actions = new GameActions();
            // Cash is 12000 and each win is 100, and App.GameActions starts empty with nothing
            // reset between the three calls. The first call gives Wealthy man, the second the
            // robbery, and the third no event (an empty title).
            var wealthy = new PlayerData("Bob", 12000);
            App.GameActions = new List<string>();
            Assert.Equal("Wealthy man", actions.randomOccurrence(100, wealthy)[0]);
            Assert.Equal("You got robbed", actions.randomOccurrence(100, wealthy)[0]);
            Assert.Equal("", actions.randomOccurrence(100, wealthy)[0]);
        }

        [Fact]
        public void Rounds_since_the_start_of_the_game_are_kept_when_the_table_is_shown_again()
        {
            var phone = Table();
            phone.Device.Tap("SpinButton");
            phone.Device.Tap("SpinButton");
            // After two spins, the trial message's cancel goes to the options page and Back
            // returns to the game; the third spin must still count, making 3 rounds since the
            // restart.
            Place(phone, 4, 212, 299);
            phone.Device.Tap("msgCancelButton");
            phone.Device.Back();
            phone.Device.Tap("SpinButton");
            Assert.Contains("<PlayedSinceRestart>3</PlayedSinceRestart>", TestPhone.Saved("PlayerData.xml"));
        }

        [Fact]
        public void The_game_without_a_saved_player_goes_back_to_the_main_page()
        {
            var phone = Table();
            // Two Backs go from the game through the options page to the main page; with the
            // player file deleted, continue keeps the main page.
            phone.Device.Back();
            phone.Device.Back();
            using (var store = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication())
                store.DeleteFile("PlayerData.xml");
            phone.Device.Tap("ContinueButton");
            Assert.StartsWith("[MainPage]", phone.Screen);
        }

        [Fact]
        public void Losing_all_cash_ends_the_game_with_its_message_and_sound()
        {
            var phone = new TestPhone();
            // Creates a player with only 10 cash through the options page, instead of calling
            // NewPlayer.
            phone.Device.Tap("NewGameButton");
            phone.Device.Tap("newTab");
            phone.Device.Type("NameTextBox", "Bob");
            phone.Device.Type("CashTextBox", "$ 10");
            phone.Device.Tap("play");
            for (int spins = 0; spins < 10 && Cash(phone) > 0; spins++)
            {
                App.GameActions = new List<string> { "Random-1", "Random-10" };
                // Bets all the cash in 100 and 10 coins while it is at least 10 and below 10000,
                // so a losing spin leaves 0; at most 10 spins are tried.
                while (Cash(phone) >= 10 && Cash(phone) < 10000)
                    Place(phone, Cash(phone) >= 100 ? 2 : 0, 212, 54);
                phone.Device.Tap("SpinButton");
            }
            // Running out of cash shows the game-over message and plays the lost sound, and its OK
            // goes to the options page.
            Assert.Equal("Ow no....", phone.Shows("msgTitleTextblock"));
            Assert.Contains("Roulette_lost.mp3", phone.Output.ToString());
            phone.Device.Tap("msgOkButton");
            Assert.StartsWith("[OptionsPage]", phone.Screen);
        }

        [Fact]
        public void Statistics_show_the_rounds_and_a_cheat_name_adds_cash()
        {
            // The name cheater adds 5000 to the 500 start, giving 5500, and a new player's
            // statistics start with Spins: 0.
            var phone = Table(name: "cheater");
            phone.Device.Tap("StatsButton");
            Assert.Equal("Statistics:", phone.Shows("msgTitleTextblock"));
            Assert.StartsWith("Spins: 0", phone.Shows("msgContentTextblock"));
            Assert.Equal("5500", phone.Shows("CacheTxt"));
        }

        [Fact]
        public void Message_buttons_go_to_their_pages_and_close_or_back_hides_the_message()
        {
            var phone = Table();
            // Coin 4 raises the trial message each time; Back and close only hide it, while OK
            // opens the about page and cancel opens the options page.
            Place(phone, 4, 212, 299);
            phone.Device.Back();
            Assert.StartsWith("[GamePage] states: Small, MessageOffScreen", phone.Screen);
            Place(phone, 4, 212, 299);
            phone.Device.Tap("msgCloseButton");
            Assert.StartsWith("[GamePage] states: Small, MessageOffScreen", phone.Screen);
            Place(phone, 4, 212, 299);
            phone.Device.Tap("msgOkButton");
            Assert.StartsWith("[AboutPage]", phone.Screen);
            phone.Device.Back();
            Place(phone, 4, 212, 299);
            phone.Device.Tap("msgCancelButton");
            Assert.StartsWith("[OptionsPage]", phone.Screen);
        }

        [Fact]
        public void Leaving_with_coins_on_the_table_asks_first_and_then_pays_them_back()
        {
            // The first Back asks about the coin on the table, and the cancel answer keeps the
            // page; the second gets ok, leaves and pays the 100 back, so the saved cash is 500
            // again.
            var phone = Table(answers: "cancel\nok\n");
            Place(phone, 2, 212, 299);
            phone.Device.Back();
            Assert.StartsWith("[GamePage]", phone.Screen);
            phone.Device.Back();
            Assert.Equal("$ 500", phone.Shows("SavedCashTextbox"));
            Assert.Contains("<Cash>500</Cash>", TestPhone.Saved("PlayerData.xml"));
        }

        [Fact]
        public void Help_hints_show_once_a_spin_while_help_messages_are_on()
        {
            var phone = Table();
            // After five spins and closing the message on screen, the first coin shows a Did you
            // know hint. A second coin in the same round shows none, so the page stays
            // MessageOffScreen while the old title is still in the text block.
            for (int i = 0; i < 5; i++)
                phone.Device.Tap("SpinButton");
            phone.Device.Tap("msgCloseButton");
            Place(phone, 0, 212, 299);
            Assert.Equal("Did you know", phone.Shows("msgTitleTextblock"));
            phone.Device.Tap("msgCloseButton");
            Place(phone, 0, 212, 299);
            Assert.Equal("Did you know", phone.Shows("msgTitleTextblock"));
            Assert.StartsWith("[GamePage] states: Small, MessageOffScreen", phone.Screen);
        }

        [Fact]
        public void Sounds_play_while_the_option_is_on()
        {
            var phone = Table();
            // Undo on an empty board plays the negative beep, and a spin plays the ball sound; no
            // sound file may be reported missing.
            phone.Device.Tap("UndoLastButton");
            Assert.Contains("[sound] /Includes/Music/Roulette_negativebeep.mp3\n", phone.Output.ToString());
            phone.Device.Tap("SpinButton");
            Assert.Contains("[sound] /Includes/Music/Roulette_ball.mp3\n", phone.Output.ToString());
            Assert.DoesNotContain("missing", phone.Output.ToString());
        }

        [Fact]
        public void The_game_follows_the_small_wheel_clean_board_and_sound_options()
        {
            // The three toggles flip the defaults (small wheel off, clean board on, sounds on), so
            // the game runs with the small wheel, keeps coins after a spin and plays no sound.
            var phone = new TestPhone();
            phone.Device.Tap("OptionsButton");
            phone.Device.Tap("SmallWheelToggle");
            phone.Device.Tap("CleanBordToggle");
            phone.Device.Tap("SoundsToggle");
            phone.Device.Tap("save");
            phone.Device.Back();
            phone.NewPlayer("Bob");
            Place(phone, 0, 22, 323);
            phone.Device.Tap("SpinButton");

            int pocket = Pockets(phone)[0];
            // With the small wheel on, the page is in the basis state rather than Small, and the
            // 10 coin stays on the board after the spin.
            Assert.StartsWith("[GamePage] states: basis", phone.Screen);
            Assert.Equal("10", phone.Shows("BedTxt"));
            bool red = Wheel[pocket]._color == "red" && pocket != 0;
            bool tableEvent = phone.Shows("msgTitleTextblock") == "Here you go";
            // Cash is 500 - 10 for the coin, + 20 if red, - 10 because the kept coin moves its
            // value to the bet again, + 545 if the bonus event fired.
            Assert.Equal(490 + (red ? 20 : 0) - 10 + (tableEvent ? 545 : 0), Cash(phone));
            Assert.DoesNotContain("[sound]", phone.Output.ToString());
        }
    }
}
