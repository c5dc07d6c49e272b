/*
 * Base page that gives each derived page slide-and-fade navigation transitions and tilt feedback,
 * all set once in the constructor so subclasses need no per-page setup.
 */
using System.Windows;
using Microsoft.Phone.Controls;

namespace RalvoRix.Data
{
	public class BasePage : PhoneApplicationPage
	{
		public BasePage() : base()
		{
			// Backward navigation slides down and forward slides up, for both the entering and the
			// leaving page.
			TransitionService.SetNavigationInTransition(this, new NavigationInTransition
			{
				Backward = new SlideTransition { Mode = SlideTransitionMode.SlideDownFadeIn },
				Forward = new SlideTransition { Mode = SlideTransitionMode.SlideUpFadeIn }
			});

			TransitionService.SetNavigationOutTransition(this, new NavigationOutTransition
			{
				Backward = new SlideTransition { Mode = SlideTransitionMode.SlideDownFadeOut },
				Forward = new SlideTransition { Mode = SlideTransitionMode.SlideUpFadeOut }
			});

			this.SetValue(TiltEffect.IsTiltEnabledProperty, true);
		}
	}
}
