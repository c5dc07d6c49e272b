/*
 * Backs the about page, which offers buy, review, mail and web link buttons. On construction it
 * shows or hides the purchase panel by trial mode, then fills the version label and link text from
 * resource strings. The click handlers read the same resource manager again and open the phone's
 * mail composer, a store page or the browser. A resource lookup that returns null or empty leaves
 * the XAML defaults in place, or makes the mail handler use its fixed recipient and subject.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using System.Resources;
using System.Reflection;
using System.ComponentModel;

namespace RalvoRix
{
    public partial class AboutPage : PhoneApplicationPage
    {
        /// <summary>
        /// Collapsed only when the app is fully licensed and not running in the designer, so the
        /// designer always shows the panel.
        /// </summary>
        public Visibility BuyPanelVisible
        {
            get
            {
                if (!App.IsTrialMode && !DesignerProperties.IsInDesignTool)
                {
                    return Visibility.Collapsed;
                }
                
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Looks up strings in the embedded resource at this path in the running assembly;
        /// GetString with only a key reads the value for the current UI culture.
        /// </summary>
        private ResourceManager rm = new ResourceManager("RalvoRix.Includes.Resources.AppResource", Assembly.GetExecutingAssembly());
        public AboutPage()
        {
            InitializeComponent();
            // The panel's visibility is set from the property only here, at construction.
            BuyPanel.Visibility = BuyPanelVisible;
            fillFromResource();
        }

        /// <summary>
        /// Replaces XAML text only for keys that resolve to a non-empty string; for example, an
        /// AppVersion of "1.2" makes the label "Version 1.2".
        /// </summary>
        private void fillFromResource()
        {
            if (rm != null)
            {
                string tmp = rm.GetString("AppVersion");
                if (!string.IsNullOrEmpty(tmp))
                {
                    lblVersion.Text = string.Format("Version {0}", tmp);
                }

                tmp = rm.GetString("AppUrl");
                if (!string.IsNullOrEmpty(tmp))
                {
                    hlbAppUrl.Content = tmp;
                }
            }
        }

        /// <summary>
        /// The recipient is a quoted display name followed by the address in angle brackets, and
        /// the version goes into the subject; if any of the three resource strings is null or
        /// empty, the fixed recipient and subject below are used instead.
        /// </summary>
        private void MailButton_Click(object sender, RoutedEventArgs e)
        {
            if (rm != null)
            {
                string appVersion = rm.GetString("AppVersion");
                string mailAccount = rm.GetString("SupportMailAccount");
                string mailName = rm.GetString("SupportMailName");

                if (!string.IsNullOrEmpty(mailAccount) && !string.IsNullOrEmpty(mailName) && !string.IsNullOrEmpty(appVersion))
                {
                    EmailComposeTask emailComposeTask = new EmailComposeTask();
                    emailComposeTask.To = string.Format("'{0}' <{1}>", mailName, mailAccount);
                    emailComposeTask.Subject = string.Format("Support VALMENO's Roulette v{0}", appVersion);
                    emailComposeTask.Show();
                }
                else
                {
                    EmailComposeTask emailComposeTask = new EmailComposeTask();
                    emailComposeTask.To = string.Format("'App Support' <support@roulette.example>");
                    emailComposeTask.Subject = string.Format("Support VALMENO's Roulette v.1.1");
                    emailComposeTask.Show();
                }
            }
        }

        private void BuyButton_Click(object sender, RoutedEventArgs e)
        {
            // Shows the store detail page of the application with this content identifier, listed
            // under the Applications content type.
            MarketplaceDetailTask marketplaceDetailTask = new MarketplaceDetailTask();
            marketplaceDetailTask.ContentIdentifier = "00000000-0000-0000-0000-000000000000";
            marketplaceDetailTask.ContentType = MarketplaceContentType.Applications;
            marketplaceDetailTask.Show();
        }

        private void ReviewButton_Click(object sender, RoutedEventArgs e)
        {
            // MarketplaceReviewTask takes no target and opens the review page of the current app.
            MarketplaceReviewTask marketplaceReviewTask = new MarketplaceReviewTask();
            marketplaceReviewTask.Show();
        }

        private void HyperlinkButton_Click(object sender, RoutedEventArgs e)
        {
            // Reads the address again from resources rather than from the button content; the
            // string must be an absolute URI, or the Uri constructor throws UriFormatException.
            string tmp = rm.GetString("AppUrl");
            if (!string.IsNullOrEmpty(tmp))
            {
                WebBrowserTask wbTask = new WebBrowserTask();
                wbTask.Uri = new Uri(tmp, UriKind.Absolute);
                wbTask.Show();
            }
        }
        
    }
}
