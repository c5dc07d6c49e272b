/*
 * Runs one roulette table page. A tap on the field places a coin of the selected value at the
 * nearest betting spot and moves its value from the cash text to the bet text. A spin draws a
 * wheel field, saves the player and starts a wheel animation. When the animation finishes,
 * StoryboardCompleted settles winnings, updates the stats and re-enables the buttons. Cash is kept
 * as text in CacheTxt and parsed on each use; _playerData[0] is written back to isolated storage
 * at several points.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;
using System.Collections.Generic;
using System.Windows.Input;
using System.Linq;
using System.Windows.Controls;
using RalvoRix.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Xna.Framework.Media;
using System.Windows.Navigation;
using System.ComponentModel;

namespace RalvoRix
{
	public partial class GamePage : PhoneApplicationPage
	{
		private readonly IsolatedStorageHelper _isoStorageHelper = new IsolatedStorageHelper();
		/// <summary>
		/// Coins on the board in placement order; undo takes the last one, and clearing replaces
		/// the list with a fresh one.
		/// </summary>
		private List<CoinSpots> _coinSpotList = new List<CoinSpots>();
		private readonly WheelField _wheelfield = new WheelField();
		private readonly CalculationHelper _calcHelper = new CalculationHelper();
		/// <summary>
		/// Set by SpinButtonClick and read by StoryboardCompleted once the animation ends, so a
		/// spin must come before settling.
		/// </summary>
		private WheelField _winningNumber;
		private readonly UIElementHelper _uiHelper = new UIElementHelper();
		private GameActions gameAction = new GameActions();
		private List<PlayerData> _playerData;
		/// <summary>
		/// True only while StoryboardCompleted clears the board, so the stakes already paid at
		/// placement are not refunded.
		/// </summary>
		private bool _isClearAfterPlaying;
		/// <summary>
		/// Set while the message window is up; the back key then closes the window instead of
		/// leaving the page.
		/// </summary>
		private bool _messagePopuped;
		/// <summary>
		/// Limits the help message to one per round; StoryboardCompleted resets it.
		/// </summary>
		private bool helpMessageShowed;

		/// <summary>
		/// Constructor
		/// </summary>
		public GamePage()
		{
			this.InitializeComponent();
			// The same option test picks "basis" and the qTurn animation, or "Small" and the
			// Turning animation, in SpinButtonClick and StoryboardCompleted.
			if (App.StrArrOptions[2].ToLower().Contains("yes"))
				VisualStateManager.GoToState(this, "basis", true);
			else
				VisualStateManager.GoToState(this, "Small", true);

			ReloadPlayerData();
			// Counts page creations and saves the count, as OnNavigatedTo reloads the player. With
			// no data the page goes to the main page once it is navigated to.
			if (_playerData.Count > 0)
			{
				_playerData[0].Restarts++;
				_isoStorageHelper.WritePlayerData(_playerData);
			}
		}

		/// <summary>
		/// Reloads the player list from storage and shows the first player's name and cash. With no
		/// player it goes to the main page, but only once a NavigationService exists, so a call
		/// from the constructor does not navigate.
		/// </summary>
		private void ReloadPlayerData()
		{
			_playerData = _isoStorageHelper.ReadPlayerData();
			if (_playerData != null && _playerData.Count > 0)
			{
				PlayerNameTxtBlock.Text = "Player: " + _playerData.ElementAt(0).Name;
				CacheTxt.Text = _playerData[0].Cash + "";
			}
			else if (NavigationService != null)
				NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
		}

		protected override void OnNavigatedTo(NavigationEventArgs e)
		{
			base.OnNavigatedTo(e);
            App.StrLastPage = "GamePage";
            ReloadPlayerData();
		}

		/// <summary>
		/// An open message takes the back key for itself. Otherwise, during a spin or with coins on
		/// the board, the user must confirm leaving with OK.
		/// </summary>
		protected override void OnBackKeyPress(CancelEventArgs e)
		{
			if (_messagePopuped)
			{
				msgCloseButton_Click(this, new RoutedEventArgs());
				e.Cancel = true;
				return;
			}

			if ((!(SpinButton.IsEnabled)) || (_coinSpotList.Count > 0))
			{
				var result = MessageBox.Show("Leaving the table might get your coins stolen...", "Are you sure?", MessageBoxButton.OKCancel);
				if (result == MessageBoxResult.Cancel)
				{
					e.Cancel = true; //cancels the back button press - that the app does not stop
				}
			}
		}

		/// <summary>
		/// Outside a spin, clearing the board refunds every placed coin to the cash text before it
		/// is saved. Any failure in the save block, such as an empty player list or non-numeric
		/// cash text, is ignored and nothing is saved.
		/// </summary>
		protected override void OnNavigatedFrom(NavigationEventArgs e)
		{
			if (SpinButton.IsEnabled)
				ClearBordButtonClick(this, new RoutedEventArgs());

			try
			{
				_playerData[0].Cash = Convert.ToInt32(CacheTxt.Text);
				_playerData[0].LastPlayed = DateTime.Now;
				_isoStorageHelper.WritePlayerData(_playerData);
			}
			catch (Exception) { }
		}

        /// <summary>
        /// Taps count only between spins. Checks run in order: trial limits, the cash ceiling, then
        /// affordability; only the last case places a coin.
        /// </summary>
        private void FieldCanvasMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (SpinButton.IsEnabled)
            {
                var coinValue = Convert.ToInt32(((ListBoxItem)CoinSelectionListBox.SelectedItem).Content);

                // In trial mode, 20 or more coins already placed gives a buy message; other limit
                // hits send the user to the options page.
                if (App.IsTrialMode && gameAction.checkTrialLimits(coinValue, _playerData[0], _coinSpotList.Count))
                {
                    PlaySound("lost");
                    if (_coinSpotList.Count >= 20)
                        showMessageWindow("Free version", "Looks like you need a licence for that! This version limits a maximum 20 coins a spin \nWant to buy the game?", "/AboutPage.xaml", "");
                    else
                        showMessageWindow("Free version", "High roler right? looks like you need a licence for that! \nWant to buy the game?", "/AboutPage.xaml", "/OptionsPage.xaml");
                }
				else if (Convert.ToInt32(CacheTxt.Text) >= 2000000000)
				{
					PlaySound("win");
					showMessageWindow("You won", "I don't know how you did it, but your phone is out of virtual money. Hope you liked it!", "/MainPage.xaml", "");
				}
                else if (Convert.ToInt32(CacheTxt.Text) >= coinValue)
                {
                    // With the help option on, at most one general message is shown per round, and
                    // only when it returns exactly four strings with a non-empty title.
                    if (App.StrArrOptions[4].ToLower().Contains("yes") && !helpMessageShowed)
                    {
                        var generalMsg = gameAction.GeneralOccurence(coinValue, _playerData[0]);
                        if (generalMsg != null && !string.IsNullOrEmpty(generalMsg[0]) && generalMsg.Length == 4)
                        {
                            helpMessageShowed = true;
                            showMessageWindow(generalMsg[0], generalMsg[1], generalMsg[2], generalMsg[3]);
                        }
                    }

                    // The stake leaves the cash at once, so StoryboardCompleted treats the cash
                    // text as already net of the bet. Example: 1000 cash and a 50 coin leave 950.
                    CacheTxt.Text = "" + (Convert.ToInt32(CacheTxt.Text) - coinValue);

                    // Determine coin location.
                    var mousePosition = e.GetPosition(FieldCanvas);
                    var spotList = new Spot();

                    // Each spot stores its distance to the tap, and FindClosest picks the nearest
                    // one; beyond 100 the first spot is used instead.
                    foreach (var a in spotList.Spotlist)
                        a.CalcDifference(mousePosition.X, mousePosition.Y);

                    var closestSpotByMouse = _calcHelper.FindClosest(spotList.Spotlist);
                    if (closestSpotByMouse.Difference > 100) // to far away
                        closestSpotByMouse = spotList.Spotlist[0];

                    // Offsets from -3 to 2 make stacked coins look scattered, since Random.Next
                    // excludes its upper bound.
                    var ran = new Random();
                    var randomTop = closestSpotByMouse.XCoord + ran.Next(-3, 3);
                    var randomLeft = closestSpotByMouse.YCoord + ran.Next(-3, 3);

                    // Make coin.
                    var bordercolor = ((ListBoxItem)CoinSelectionListBox.SelectedItem).BorderBrush as GradientBrush;
                    var coinElipse = _uiHelper.MakeCoinEllipse(40, 40, randomTop, randomLeft, bordercolor);
                    // The coin keeps its spot, ellipse and value so undo and clear can remove the
                    // ellipse and refund the value.
                    var coinSpot = new CoinSpots(closestSpotByMouse, coinElipse, coinValue);
                    _coinSpotList.Add(coinSpot);

                    FieldCanvas.Children.Add(coinElipse);

                    BedTxt.Text = "" + (Convert.ToInt32(BedTxt.Text) + coinValue);
                }
                else
                {
                    PlaySound("lost");
                    showMessageWindow("Out of money..", "Easy there cowboy, seems you want to bet more than you have. \nHow about you pawn me your house first?", "", "");
                }
            }
        }

		/// <summary>
		/// Refunds each coin to the cash, unless it runs after a round, then removes the ellipses.
		/// An empty board plays the "lost" sound, the flag is reset either way, and the bet text
		/// becomes "0".
		/// </summary>
		private void ClearBordButtonClick(object sender, RoutedEventArgs e)
		{
			if (_coinSpotList.Count() != 0)
			{
				foreach (var a in _coinSpotList)
				{
					if (!_isClearAfterPlaying)
						CacheTxt.Text = "" + (Convert.ToInt32(CacheTxt.Text) + a._CoinValue);
					FieldCanvas.Children.Remove(a._Coin);
				}
			}
			else
				PlaySound("lost");

			_isClearAfterPlaying = false;
			_coinSpotList = new List<CoinSpots>();
			BedTxt.Text = _coinSpotList.Count.ToString();
		}

		/// <summary>
		/// Initialisation for roulette turn
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public void SpinButtonClick(object sender, RoutedEventArgs e)
		{
			// Buttons stay disabled until StoryboardCompleted re-enables them, and the tap, undo
			// and clear handlers check SpinButton.IsEnabled to block changes mid-spin.
			LastNumberHighlight.Visibility = Visibility.Collapsed;
			SpinButton.IsEnabled = false;
			ClearBordButton.IsEnabled = false;
			UndoLastButton.IsEnabled = false;
			CoinSelectionListBox.ScrollIntoView(CoinSelectionListBox.SelectedItem);
			// The wheel field whose _randomNr matches the draw becomes the winning one; if several
			// match, the last one wins.
			var randNrInt = _calcHelper.RandomNumber(1, 38);
			foreach (var a in _wheelfield.Wheelfields)
			{
				if (a._randomNr == randNrInt)
					_winningNumber = a;
			}

			// Cash, already net of the placed stakes, is saved before the animation starts.
			_playerData[0].Cash = Convert.ToInt32(CacheTxt.Text);
			_isoStorageHelper.WritePlayerData(_playerData);

			PlaySound("ball");

			if (App.StrArrOptions[2].ToLower().Contains("yes"))
			{
				// The same drawn number drives the ball transform and, in this mode, the wheel
				// rotation set by PreTurnQGrid.
				BallEllipse1.RenderTransform = _calcHelper.GetTranslate(randNrInt);

				PreTurnQGrid(randNrInt);

                VisualStateManager.GoToState(this, "qTurn", true);
			}
			else
			{
				BallEllipse.RenderTransform = _calcHelper.GetTranslate(randNrInt);
				VisualStateManager.GoToState(this, "Turning", true);
			}
		}

		/// <summary>
		/// Sound plays only with the sound option on and MediaPlayer.GameHasControl true. An
		/// unknown type leaves the previous source in place and replays it.
		/// </summary>
		private void PlaySound(string soundType)
		{
			if (App.StrArrOptions[1].ToLower().Contains("yes") && (MediaPlayer.GameHasControl) && (!String.IsNullOrEmpty(soundType)))
			{
				rouletteMediaElem.Stop();
				if (soundType == "ball")
					rouletteMediaElem.Source = new Uri("/Includes/Music/Roulette_ball.mp3", UriKind.Relative);
				else if (soundType == "win")
					rouletteMediaElem.Source = new Uri("/Includes/Music/Roulette_win.mp3", UriKind.Relative);
				else if (soundType == "lost")
					rouletteMediaElem.Source = new Uri("/Includes/Music/Roulette_negativebeep.mp3", UriKind.Relative);
				else if (soundType == "game over")
					rouletteMediaElem.Source = new Uri("/Includes/Music/Roulette_lost.mp3", UriKind.Relative);
				rouletteMediaElem.Play();
			}
		}

		/// <summary>
		/// Undo works only between spins and reverses exactly the last placement: it refunds the
		/// coin, removes its ellipse and lowers the bet text.
		/// </summary>
		private void UndoLastButtonClick(object sender, RoutedEventArgs e)
		{
			if (SpinButton.IsEnabled)
			{
				if (_coinSpotList.Count >= 1)
				{
					var lastCoinSpot = _coinSpotList[_coinSpotList.Count - 1];
					CacheTxt.Text = "" + (Convert.ToInt32(CacheTxt.Text) + lastCoinSpot._CoinValue);
					FieldCanvas.Children.Remove(lastCoinSpot._Coin);
					_coinSpotList.Remove(lastCoinSpot);
					BedTxt.Text = "" + (Convert.ToInt32(BedTxt.Text) - lastCoinSpot._CoinValue);
				}
				else
				{
					PlaySound("lost");
				}
			}
		}

		/// <summary>
		/// When winning ball movement complete - calculate winnings.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void StoryboardCompleted(object sender, EventArgs e)
		{
			var winUtil = new WinningsHelper();
			// The history blocks are built from the current panel children before the panel is
			// cleared, then added back after the winning marker is placed.
			var newLastRoundTextblocks = winUtil.GetLastTextblocks(_winningNumber._color, _winningNumber._number.ToString(), LastRoundsPanel.Children);
			LastRoundsPanel.Children.Clear();
			
			var closestSpot = new Spot();
			var wheelNumber = _winningNumber._number;
			closestSpot = closestSpot.ReturnSpotByNumber(Convert.ToString(wheelNumber));
			if (closestSpot != null)
			{
				double fixedX = closestSpot.XCoord + 109 - 46;  // 109 = basic ball (board35)
				double fixedY = closestSpot.YCoord + 6 - 29;		 // 29 = basic ball (board35)
				WinningElipse.Margin = new System.Windows.Thickness(fixedX, fixedY, 0, 0);
				WinningElipse.Visibility = System.Windows.Visibility.Visible;
				fadeWinningElipse.Begin();
			}


			foreach (var a in newLastRoundTextblocks)
			{
				LastRoundsPanel.Children.Add(a);
			}

			LastNumberHighlight.Visibility = Visibility.Visible;
			if (App.StrArrOptions[2].ToLower().Contains("yes"))
				VisualStateManager.GoToState(this, "basis", true);
			else
				VisualStateManager.GoToState(this, "Small", true);

			// Worked example: 1000 cash and a 100 bet leave 900 shown. With winnings of 360 and
			// the clear option on, the cash becomes 1260 and the board is cleared. With it off,
			// the cash becomes 900 + 360 - 100 = 1160 and the coins stay, already paid for the
			// next spin. If keeping them would push the cash below zero, the board is cleared
			// instead.
			var totalWinnings = winUtil.GetWinnings(_coinSpotList, _winningNumber);
			var totalBet = Convert.ToInt32(BedTxt.Text);
			var totalCash = Convert.ToInt32(CacheTxt.Text);
			
			// Logic of money
			if (App.StrArrOptions[3].ToLower().Contains("yes") || (totalCash + totalWinnings) - totalBet < 0)
			{
				CacheTxt.Text = "" + (Convert.ToInt32(CacheTxt.Text) + totalWinnings);
				_isClearAfterPlaying = true;
				ClearBordButtonClick(sender, e as RoutedEventArgs);
			}
			else
				CacheTxt.Text = "" + ((Convert.ToInt32(CacheTxt.Text) + totalWinnings) - totalBet);

			// Display winnings
			var gameresult = -totalBet + totalWinnings;
			if (gameresult > 0)
			{
				LastRoundTxt.Text = "+" + gameresult;
				LastRoundTxt.Foreground = new SolidColorBrush(Colors.Green);
				PlaySound("win");

				try
				{
					// Stats updates are guarded, so a missing player record skips them without
					// stopping the settlement.
					_playerData[0].Won++;
					_playerData[0].Played++;
					_playerData[0].PlayedSinceRestart++;
					_playerData[0].BiggestWin = Math.Max(_playerData[0].BiggestWin, gameresult);
				}
				catch (Exception) { }
			}
			else
			{
				LastRoundTxt.Text = "" + gameresult;
				LastRoundTxt.Foreground = new SolidColorBrush(Colors.Red);
				PlaySound("lost");

				try
				{
					// A result of zero counts as a draw and still goes through the losing display,
					// red text and "lost" sound.
					if (gameresult == 0)
						_playerData[0].Draw++;
					else
						_playerData[0].Lost++;
					_playerData[0].Played++;
					_playerData[0].PlayedSinceRestart++;
					_playerData[0].BiggestLoss = Math.Min(_playerData[0].BiggestLoss, gameresult);
				}
				catch (Exception) { }
			}

			// A table event may follow the round: its coin change (index 4) goes to the cash shown.
			if (gameAction.doRandomAction(gameresult, Convert.ToInt32(CacheTxt.Text)))
			{
				// The event's strings are title, text, two navigation targets and, at index 4, a
				// signed coin amount parsed as an integer.
				var tableEvent = gameAction.randomOccurrence(gameresult, _playerData[0]);
				if (!string.IsNullOrEmpty(tableEvent[0]))
				{
					CacheTxt.Text = "" + (Convert.ToInt32(CacheTxt.Text) + Convert.ToInt32(tableEvent[4]));
					showMessageWindow(tableEvent[0], tableEvent[1], tableEvent[2], tableEvent[3]);
				}
			}

			// Cash is saved after any table event, so the event's coin change is stored with the
			// round.
			_playerData[0].Cash = Convert.ToInt32(CacheTxt.Text);
			_isoStorageHelper.WritePlayerData(_playerData);

			helpMessageShowed = false;
			CoinSelectionListBox.ScrollIntoView(CoinSelectionListBox.SelectedItem);

			// Zero or negative cash after the round offers a loan through the options page or a
			// return to the main page.
			if (_playerData[0].Cash <= 0)
			{
				PlaySound("game over");
				showMessageWindow("Ow no....", "You lost all your money! You could always get an other loan and try again?", "/OptionsPage.xaml", "/MainPage.xaml");
			}

			SpinButton.IsEnabled = true;
			ClearBordButton.IsEnabled = true;
			UndoLastButton.IsEnabled = true;
		}

		/// <summary>
		/// A tap on the play grid works like the spin button, but only between spins.
		/// </summary>
		private void PlayGridMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (SpinButton.IsEnabled)
				SpinButtonClick(sender, e);
		}

		/// <summary>
		/// Zero-length animations snap subgrid1 to the rotation for the drawn number around its
		/// centre before the qTurn state runs.
		/// </summary>
		private void PreTurnQGrid(double randomPickedNumber)
		{
			double wheelRotate = _calcHelper.getRotate(randomPickedNumber);
			var doubleAnimation = new DoubleAnimation { To = wheelRotate, Duration = TimeSpan.FromMilliseconds(0) };
			var pointAnimation = new PointAnimation { To = new Point(0.5, 0.5), Duration = TimeSpan.FromMilliseconds(0) };
			var storyboard = new Storyboard();
			Storyboard.SetTarget(doubleAnimation, subgrid1);
			Storyboard.SetTarget(pointAnimation, subgrid1);
			Storyboard.SetTargetProperty(doubleAnimation,new PropertyPath("(UIElement.RenderTransform).(CompositeTransform.Rotation)"));
			Storyboard.SetTargetProperty(pointAnimation, new PropertyPath("(UIElement.RenderTransformOrigin)"));
			storyboard.Children.Add(doubleAnimation);
			storyboard.Children.Add(pointAnimation);

			// Write to windows resources so we can remove it later. (To preven error CS1619)
			if (Resources.Contains("QPreTurnEffect"))
				Resources.Remove("QPreTurnEffect");
			// Only one pre-turn storyboard is kept under this key; the old one is removed first so
			// the add does not fail on a duplicate key.
			Resources.Add("QPreTurnEffect", storyboard);

			storyboard.Begin();

		}

		private void StatsButtonClick(object sender, RoutedEventArgs e)
		{
			// Each press with a name containing "cheat" adds 5000 to the shown cash, which is
			// stored at the next save.
			if (_playerData.ElementAt(0).Name.ToLower().Contains("cheat"))
				CacheTxt.Text = "" + (Convert.ToInt32(CacheTxt.Text) + 5000);

			showMessageWindow("Statistics:", "Spins: " + _playerData[0].Played + "\nwon: " + _playerData[0].Won
				+ "\nlost: " + _playerData[0].Lost + "\ndraw: " + _playerData[0].Draw
				+ "\n\nHighest win: " + _playerData[0].BiggestWin + "\nHighest loss: " + _playerData[0].BiggestLoss, "", "");
		}

		/// <summary>
		/// An empty target hides its button; otherwise the button's Tag holds the relative page
		/// address that its click handler navigates to.
		/// </summary>
		private void showMessageWindow(string msgTitle, string msgContent, string buttonOk, string buttonCancel)
		{
			_messagePopuped = true;
			// Set message window values
			if (String.IsNullOrEmpty(buttonOk))
				msgOkButton.Visibility = Visibility.Collapsed;
			else
			{
				msgOkButton.Visibility = Visibility.Visible;
				msgOkButton.Tag = buttonOk;
			}
			if (String.IsNullOrEmpty(buttonCancel))
				msgCancelButton.Visibility = Visibility.Collapsed;
			else
			{
				msgCancelButton.Visibility = Visibility.Visible;
				msgCancelButton.Tag = buttonCancel;
			}
			msgTitleTextblock.Text = msgTitle;
			msgContentTextblock.Text = msgContent;

			VisualStateManager.GoToState(this, "MessageOnScreen", true);
		}

		/// <summary>
		/// Closing only hides the window; no navigation happens.
		/// </summary>
		private void msgCloseButton_Click(object sender, RoutedEventArgs e)
		{
			VisualStateManager.GoToState(this, "MessageOffScreen", true);
			_messagePopuped = false;
		}

		private void msgOkButton_Click(object sender, RoutedEventArgs e)
		{
			NavigationService.Navigate(new Uri(msgOkButton.Tag.ToString(), UriKind.Relative));
			_messagePopuped = false;
		}

		private void msgCancelButton_Click(object sender, RoutedEventArgs e)
		{
			NavigationService.Navigate(new Uri(msgCancelButton.Tag.ToString(), UriKind.Relative));
			_messagePopuped = false;
		}

		/// <summary>
		/// Builds name/value pairs from the first player's record and the trial state, with every
		/// number turned into a string.
		/// </summary>
		private IDictionary<string, string> GameOverStatistics()
		{
			//Prepare parameters for game over events
			IDictionary<string, string> parameters = new Dictionary<string, string>();
			parameters.Add("Nick", _playerData[0].Name);
			parameters.Add("Trial", App.IsTrialMode ? "Trial" : "Bought");
			parameters.Add("Game Plays", _playerData[0].Restarts.ToString());
			parameters.Add("Cash", _playerData[0].Cash.ToString());
			parameters.Add("Wheel Spins", _playerData[0].Played.ToString());
			parameters.Add("Won", _playerData[0].Won.ToString());
			parameters.Add("Draw", _playerData[0].Draw.ToString());
			parameters.Add("Lost", _playerData[0].Lost.ToString());
			parameters.Add("HighestWin", _playerData[0].BiggestWin.ToString());
			parameters.Add("HighestLost", _playerData[0].BiggestLoss.ToString());
			//Return
			return parameters;
		}
	}
}
