/*
 * Checks that a freshly installed app opens on the main page without a continue button, that each
 * menu button opens its own page, and that Back from the main page closes the app.
 */
using Xunit;

namespace RalvoRix.Tests
{
    public class StartTests
    {
        [Fact]
        public void The_app_starts_on_the_main_page_and_each_menu_button_opens_its_page()
        {
            var phone = new TestPhone();
            Assert.StartsWith("[MainPage]", phone.Screen);
            // Shows gives null only when no screen line names the element.
            Assert.Null(phone.Shows("ContinueButton"));

            phone.Device.Tap("HowToButton");
            Assert.StartsWith("[HowTo]", phone.Screen);
            phone.Device.Back();
            phone.Device.Tap("AboutButton");
            Assert.Equal("Version 1.3.0.0", phone.Shows("lblVersion"));
            phone.Device.Back();
            phone.Device.Tap("OptionsButton");
            Assert.Equal("settings", phone.Shows("settingsPivot"));
            phone.Device.Back();
            Assert.StartsWith("[MainPage]", phone.Screen);

            // Back from the main page ends the app.
            phone.Device.Back();
            Assert.True(phone.Device.IsClosed);
        }
    }
}
