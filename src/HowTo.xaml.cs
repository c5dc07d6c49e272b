/*
 * Drives a guide page whose buttons each highlight one bet type. At construction it loads
 * description text from an embedded resource set into text blocks keyed by their control names.
 * Each bet handler first clears every highlight through ResetStacks, then colors its own pair of
 * stacks orange, shows its path, sets the name label and enters the ShowArrow visual state.
 * Changing pivot items toggles that label, which is shown only on the item at index 1.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Resources;
using System.Reflection;

namespace RalvoRix
{
	public partial class HowTo : Microsoft.Phone.Controls.PhoneApplicationPage
	{
		/// <summary>
		/// Assigned in the constructor before fillContent runs, which dereferences it for every
		/// lookup.
		/// </summary>
		private ResourceManager rm;

		public HowTo()
		{
			InitializeComponent();
			// Culture name in language-region form, for example en-US; the exact string comparison
			// sends en-GB or a bare en to the else branch.
			String currentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture.ToString();

			if (currentCulture == "en-US")
			{
				// The base name is namespace-qualified; the manager locates the embedded
				// .resources of that name lazily, on the first GetString call, and throws
				// MissingManifestResourceException there if it is absent.
				rm = new ResourceManager("RalvoRix.Includes.Resources.Howto_en-US", Assembly.GetExecutingAssembly());
			}
			else
			{
				rm = new ResourceManager("RalvoRix.Includes.Resources.Howto_en-US", Assembly.GetExecutingAssembly());
			}

			// Fill text in program according to culture setting
			if (rm != null)
			{
				// Must come after InitializeComponent, because it writes to the named text blocks
				// that call creates.
				fillContent();
			}
		}

		private void fillContent()
		{
			// General
			StraightUp.Text = rm.GetString(StraightUp.Name);
			Split.Text = rm.GetString(Split.Name);
			Street.Text = rm.GetString(Street.Name);
			Corner.Text = rm.GetString(Corner.Name);
			SixLine.Text = rm.GetString(SixLine.Name);
			Trio.Text = rm.GetString(Trio.Name);
			Column.Text = rm.GetString(Column.Name);
			Dozen.Text = rm.GetString(Dozen.Name);
			OddEven.Text = rm.GetString(OddEven.Name);
			RedBlack.Text = rm.GetString(RedBlack.Name);
			Block18.Text = rm.GetString(Block18.Name);
		}

		/// <summary>
		/// Returns the page to its unselected look; every bet handler calls it first, so only the
		/// tapped bet stays orange afterwards.
		/// </summary>
		private void ResetStacks()
		{
			// Trio, corner, dozen, split and red/black fall back to the PhoneInactiveBrush
			// resource, cast to SolidColorBrush, which throws if that resource is another brush
			// type; the remaining six get a new brush with no color set.
			TrioStack.Background = (System.Windows.Media.SolidColorBrush)this.Resources["PhoneInactiveBrush"];
			CornerStack.Background = (System.Windows.Media.SolidColorBrush)this.Resources["PhoneInactiveBrush"];
			DozenStack.Background = (System.Windows.Media.SolidColorBrush)this.Resources["PhoneInactiveBrush"];
			SplitStack.Background = (System.Windows.Media.SolidColorBrush)this.Resources["PhoneInactiveBrush"];
			RedBlackStack.Background = (System.Windows.Media.SolidColorBrush)this.Resources["PhoneInactiveBrush"];
			OddEvenStack.Background = new System.Windows.Media.SolidColorBrush();
			StraightUpStack.Background = new System.Windows.Media.SolidColorBrush();
			SixLineStack.Background = new System.Windows.Media.SolidColorBrush();
			StreetStack.Background = new System.Windows.Media.SolidColorBrush();
			Block18Stack.Background = new System.Windows.Media.SolidColorBrush();
			ColumnStack.Background = new System.Windows.Media.SolidColorBrush();

			// The 1-suffixed stacks mirror the first set and are reset the same way, so both
			// copies of each bet stay in step.
			TrioStack1.Background = (System.Windows.Media.SolidColorBrush)this.Resources["PhoneInactiveBrush"];
			CornerStack1.Background = (System.Windows.Media.SolidColorBrush)this.Resources["PhoneInactiveBrush"];
			DozenStack1.Background = (System.Windows.Media.SolidColorBrush)this.Resources["PhoneInactiveBrush"];
			SplitStack1.Background = (System.Windows.Media.SolidColorBrush)this.Resources["PhoneInactiveBrush"];
			RedBlackStack1.Background = (System.Windows.Media.SolidColorBrush)this.Resources["PhoneInactiveBrush"];
			OddEvenStack1.Background = new System.Windows.Media.SolidColorBrush();
			StraightUpStack1.Background = new System.Windows.Media.SolidColorBrush();
			SixLineStack1.Background = new System.Windows.Media.SolidColorBrush();
			StreetStack1.Background = new System.Windows.Media.SolidColorBrush();
			Block18Stack1.Background = new System.Windows.Media.SolidColorBrush();
			ColumnStack1.Background = new System.Windows.Media.SolidColorBrush();

			// Every highlight path is hidden, leaving at most one visible once a handler shows its
			// own.
			TrioPath.Visibility = System.Windows.Visibility.Collapsed;
			CornerPath.Visibility = System.Windows.Visibility.Collapsed;
			DozenPath.Visibility = System.Windows.Visibility.Collapsed;
			SplitPath.Visibility = System.Windows.Visibility.Collapsed;
			RedBlackPath.Visibility = System.Windows.Visibility.Collapsed;
			StraightUpPath.Visibility = System.Windows.Visibility.Collapsed;
			OddEvenPath.Visibility = System.Windows.Visibility.Collapsed;
			SixLinePath.Visibility = System.Windows.Visibility.Collapsed;
			StreetPath.Visibility = System.Windows.Visibility.Collapsed;
			Block18Path.Visibility = System.Windows.Visibility.Collapsed;
			ColumnPath.Visibility = System.Windows.Visibility.Collapsed;

			// Hide arrow and getback to base state
			System.Windows.VisualStateManager.GoToState(this, "Base", true);
		}

		/// <summary>
		/// Pattern shared by all bet handlers: reset, color both stacks for this bet, reveal its
		/// path, name it on the label, then enter ShowArrow. Because ResetStacks has just entered
		/// Base, the ShowArrow transition replays even when ShowArrow was already the current
		/// state.
		/// </summary>
		private void Trio2_Click(object sender, RoutedEventArgs e)
		{
			ResetStacks();

			TrioStack.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			TrioStack1.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			TrioPath.Visibility = System.Windows.Visibility.Visible;
			// Label text is fixed English here, unlike the resource-backed descriptions.
			LblNameTag.Text = "Trio";
			System.Windows.VisualStateManager.GoToState(this, "ShowArrow", true);
		}

		private void Corner2_Click(object sender, RoutedEventArgs e)
		{
			ResetStacks();

			CornerStack.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			CornerStack1.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			CornerPath.Visibility = System.Windows.Visibility.Visible;
			LblNameTag.Text = "Corner";
			System.Windows.VisualStateManager.GoToState(this, "ShowArrow", true);
		}

		private void Dozen2_Click(object sender, RoutedEventArgs e)
		{
			ResetStacks();

			DozenStack.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			DozenStack1.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			DozenPath.Visibility = System.Windows.Visibility.Visible;
			LblNameTag.Text = "Dozen";
			System.Windows.VisualStateManager.GoToState(this, "ShowArrow", true);
		}

		private void OddEven2_Click(object sender, RoutedEventArgs e)
		{
			ResetStacks();

			OddEvenStack.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			OddEvenStack1.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			OddEvenPath.Visibility = System.Windows.Visibility.Visible;
			LblNameTag.Text = "Odd / Even";
			System.Windows.VisualStateManager.GoToState(this, "ShowArrow", true);
		}

		private void StraightUp2_Click(object sender, RoutedEventArgs e)
		{
			ResetStacks();

			StraightUpStack.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			StraightUpStack1.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			StraightUpPath.Visibility = System.Windows.Visibility.Visible;
			LblNameTag.Text = "Straight-up";
			System.Windows.VisualStateManager.GoToState(this, "ShowArrow", true);
		}

		private void SixLine2_Click(object sender, RoutedEventArgs e)
		{
			ResetStacks();

			SixLineStack.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			SixLineStack1.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			SixLinePath.Visibility = System.Windows.Visibility.Visible;
			LblNameTag.Text = "Six line";
			System.Windows.VisualStateManager.GoToState(this, "ShowArrow", true);
		}

		private void Street2_Click(object sender, RoutedEventArgs e)
		{
			ResetStacks();

			StreetStack.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			StreetStack1.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			StreetPath.Visibility = System.Windows.Visibility.Visible;
			LblNameTag.Text = "Street";
			System.Windows.VisualStateManager.GoToState(this, "ShowArrow", true);
		}

		private void Split2_Click(object sender, RoutedEventArgs e)
		{
			ResetStacks();

			SplitStack.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			SplitStack1.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			SplitPath.Visibility = System.Windows.Visibility.Visible;
			LblNameTag.Text = "Split";
			System.Windows.VisualStateManager.GoToState(this, "ShowArrow", true);
		}

		private void RedBlack2_Click(object sender, RoutedEventArgs e)
		{
			ResetStacks();

			RedBlackStack.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			RedBlackStack1.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			RedBlackPath.Visibility = System.Windows.Visibility.Visible;
			LblNameTag.Text = "Red / black";
			// Forces a synchronous layout pass on the label so its size reflects the new text when
			// ShowArrow starts; no other handler does this.
			LblNameTag.UpdateLayout();
			System.Windows.VisualStateManager.GoToState(this, "ShowArrow", true);
		}

		private void Block2_Click(object sender, RoutedEventArgs e)
		{
			ResetStacks();

			Block18Stack.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			Block18Stack1.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			Block18Path.Visibility = System.Windows.Visibility.Visible;
			// The label shows the two number ranges rather than a bet name.
			LblNameTag.Text = "1-18 / 19-36";
			System.Windows.VisualStateManager.GoToState(this, "ShowArrow", true);
		}

		private void Column2_Click(object sender, RoutedEventArgs e)
		{
			ResetStacks();

			ColumnStack.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			ColumnStack1.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Orange);
			ColumnPath.Visibility = System.Windows.Visibility.Visible;
			LblNameTag.Text = "Column";
			System.Windows.VisualStateManager.GoToState(this, "ShowArrow", true);
		}

		private void howtoPivot_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Only index 1 shows the label; any other index, including -1 when nothing is
			// selected, hides the label and its backing.
			if (howtoPivot.SelectedIndex != 1)
			{
				LblNameTag.Visibility = System.Windows.Visibility.Collapsed;
				LblNameTagBack.Visibility = System.Windows.Visibility.Collapsed;
			}
			else
			{
				// The label is reset to the Select prompt, but highlights from an earlier tap are
				// not cleared here.
				System.Windows.VisualStateManager.GoToState(this, "showLbl", true);
				LblNameTag.Text = "Select";
				LblNameTag.Visibility = System.Windows.Visibility.Visible;
				LblNameTagBack.Visibility = System.Windows.Visibility.Visible;
			}
			// Runs for every index, so the arrow state replays on each pivot change; GoToState
			// returns false rather than throwing if a state name is not defined in the XAML.
			System.Windows.VisualStateManager.GoToState(this, "Base", true);
			System.Windows.VisualStateManager.GoToState(this, "ShowArrow", true);
		}
	}
}
