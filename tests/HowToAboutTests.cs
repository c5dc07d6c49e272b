/*
 * Checks the how-to and about pages through TestPhone. On the how-to pivot, the text tab must show
 * the bet descriptions, and on the table tab each bet button must highlight only its own bet. On
 * the about page, the test checks the version, the link text and the output lines its buttons
 * write.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Xunit;

namespace RalvoRix.Tests
{
    public class HowToAboutTests
    {
        [Fact]
        public void How_to_shows_the_bet_texts_and_each_bet_button_highlights_its_bet()
        {
            var phone = new TestPhone();
            phone.Device.Tap("HowToButton");
            Assert.StartsWith("Straight-up: one coin", phone.Shows("StraightUp"));
            Assert.StartsWith("1-18 / 19-36:", phone.Shows("Block18"));

            // Pivot item 1 is the table, whose tag reads Select until a bet button is tapped.
            phone.Device.Select("howtoPivot", 1);
            Assert.Equal("Select", phone.Shows("LblNameTag"));
            // Each entry holds a bet's element prefix, its button and its label; the button for
            // 1-18 / 19-36 is named Block2, not Block182.
            var bets = new[] { ("StraightUp", "StraightUp2", "Straight-up"), ("Split", "Split2", "Split"), ("Street", "Street2", "Street"),
                ("Corner", "Corner2", "Corner"), ("SixLine", "SixLine2", "Six line"), ("Trio", "Trio2", "Trio"), ("Column", "Column2", "Column"),
                ("Dozen", "Dozen2", "Dozen"), ("OddEven", "OddEven2", "Odd / Even"), ("RedBlack", "RedBlack2", "Red / black"), ("Block18", "Block2", "1-18 / 19-36") };
            foreach (var (bet, button, label) in bets)
            {
                phone.Device.Tap(button);
                Assert.Equal(label, phone.Shows("LblNameTag"));
                Assert.StartsWith("[HowTo] states: ShowArrow", phone.Screen);
                // After each tap, only the tapped bet may have its Path on screen and both stacks
                // orange, so a highlight left over from the previous bet fails the test.
                foreach (var (other, _, _) in bets)
                {
                    Assert.Equal(other == bet, phone.Shows(other + "Path") != null);
                    Assert.Equal(other == bet, Equals(Colors.Orange, ((SolidColorBrush)phone.Device.Find<StackPanel>(other + "Stack").Background).Color));
                    Assert.Equal(other == bet, Equals(Colors.Orange, ((SolidColorBrush)phone.Device.Find<StackPanel>(other + "Stack1").Background).Color));
                }
            }

            // Returning to the text tab collapses both name tags.
            phone.Device.Select("howtoPivot", 0);
            Assert.Equal(Visibility.Collapsed, phone.Device.Find<TextBlock>("LblNameTag").Visibility);
            Assert.Equal(Visibility.Collapsed, phone.Device.Find<TextBlock>("LblNameTagBack").Visibility);
        }

        [Fact]
        public void About_shows_the_version_and_opens_mail_marketplace_and_browser_while_the_app_stays_in_trial()
        {
            var phone = new TestPhone();
            phone.Device.Tap("AboutButton");
            Assert.Equal("Version 1.3.0.0", phone.Shows("lblVersion"));
            Assert.Equal("https://roulette.example/", phone.Shows("hlbAppUrl"));
            Assert.Equal("buy", phone.Shows("BuyButton"));

            // Each of the four buttons writes a line to Output, and none of them ends the trial.
            foreach (var button in new[] { "MailButton", "BuyButton", "ReviewButton", "hlbAppUrl" })
                phone.Device.Tap(button);
            var output = phone.Output.ToString();
            Assert.Contains("[mail] to 'App Support' <support@roulette.example>, subject: Support", output);
            Assert.Contains("v1.3.0.0", output);
            Assert.Contains("[marketplace] details of Applications", output);
            Assert.Contains("[marketplace] review page", output);
            Assert.Contains("[browser] https://roulette.example/", output);
            Assert.True(App.IsTrialMode);
        }
    }
}
