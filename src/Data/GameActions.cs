/*
 * Decides the game's event messages: a trial-cap check, a weighted draw for whether a random event
 * fires, and two selectors that return the first matching event. randomOccurrence walks a fixed
 * priority list of bonuses and penalties and records each fired key in the shared App.GameActions
 * list, so an event cannot fire again until that list is cleared after it grows past six entries.
 * It returns a title, text, navigation target, coin field and coin change, all as strings.
 * GeneralOccurence returns the same first four fields for navigation prompts; empty strings mean
 * no event.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalvoRix.Data
{
    class GameActions
    {
        public bool checkTrialLimits(int CurrentBet, PlayerData playerData, int currentNumberOfCoins)
        {
            // True as soon as any single cap is reached: a bet above 500, cash of 10000 or more,
            // played minus lost of 50 or more, 100 wins, or 20 or more coins as counted by the
            // caller.
            if (CurrentBet > 500 || playerData.Cash >= 10000 || (playerData.Played - playerData.Lost) >= 50 || playerData.Won >= 100 || currentNumberOfCoins >= 20)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Check if a random message has to be generated
        /// Short overview: 
        ///     currentWin below 0, 50% chance
        ///     cash below 5000, 40% chance
        ///     otherwise, 30% chance
        /// </summary>
        /// <returns>boolean state if a message should be generated</returns>
        public bool doRandomAction(int currentWin, int cash)
        {
            Random RandomInt = new Random();

            // The value is 0 to 99. Each later test only sees numbers below the earlier threshold,
            // so a losing round gets exactly 50 percent and never more.
            int randomNumber = RandomInt.Next(0, 100);

            if (currentWin < 0 && randomNumber >= 50)
            {
                return true;
            }
            else if (cash < 5000 && randomNumber >= 60)
            {
                return true;
            }
            else if (randomNumber >= 70)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public List<String> EmptyGameActions()
        {
            return new List<string>();
        }

        public String[] randomOccurrence(int currentWin, PlayerData playerData)
        {
            // Cleared when missing or once it holds seven or more keys, after which events that
            // already fired become eligible again.
            if (App.GameActions == null || App.GameActions.Count() > 6)
            {
                App.GameActions = this.EmptyGameActions();
            }

            String TitleEvent = "";
            String TextEvent = "";
            String URLEvent = "";
            String CoinsEvent = "";

            // Stays 0 when no branch matches, and every text field is then empty.
            Int32 deltaCoinsEvent = 0;

            // Branches are tried in this order and only the first eligible one fires, adding its
            // key so it is skipped on later calls until the list is cleared.
            if (!App.GameActions.Contains("Random-1") && playerData.Cash < 1500)
            {
                App.GameActions.Add("Random-1");
                TitleEvent = "Here you go";
                TextEvent = "The player next to you just felt sick and gave you his coins!\n+" + (int)(300 + (playerData.Cash * 0.5));
                URLEvent = "";
                CoinsEvent = "";

                // Adds half the cash to 300 and truncates; cash 1000 gives 800.
                deltaCoinsEvent = (int)(300 + (playerData.Cash * 0.5));
            }
            else if (!App.GameActions.Contains("Random-2") && playerData.Name.ToLower().Contains("valmeno") && playerData.Cash < 10000)
            {
                // The name test ignores case because the name is lowered before Contains.
                App.GameActions.Add("Random-2");
                TitleEvent = "VALMENO = ok";
                TextEvent = "Ow your friends with the boss... ehm... looks like you dropped some coins, here take them. \n+" + 1500;
                URLEvent = "";
                CoinsEvent = "";

                deltaCoinsEvent = 1500;
            }
            else if (!App.GameActions.Contains("Random-3") && playerData.Played >= 10 && playerData.Cash < 500 && playerData.Played < 25)
            {
                App.GameActions.Add("Random-3");
                TitleEvent = "Keep it going";
                TextEvent = "Let's give you some more coins to play with!\n+" + 500;
                URLEvent = "";
                CoinsEvent = "";

                deltaCoinsEvent = 500;
            }
            else if (!App.GameActions.Contains("Random-4") && playerData.Restarts >= 5 && playerData.Cash < 10000)
            {
                App.GameActions.Add("Random-4");
                TitleEvent = "Loyalty";
                TextEvent = "Welcome back sir. Here is your favorite chair... your drink. And a small bonus for comming back \n+" + 1500;
                URLEvent = "";
                CoinsEvent = "";

                deltaCoinsEvent = 1500;
            }
            else if (!App.GameActions.Contains("Random-5") && playerData.Lost > (playerData.Played / 2) && playerData.Played > 8 && currentWin < 0)
            {
                // Integer division halves Played: with 9 played, half is 4, so 5 losses qualify.
                App.GameActions.Add("Random-5");
                TitleEvent = "Bad start";
                TextEvent ="Are You on a losing trip? Let's try getting you back on track right! \n+" + 500;
                URLEvent = "";
                CoinsEvent = "";

                deltaCoinsEvent = 500;
            }
            else if (!App.GameActions.Contains("Random-6") && playerData.Won >= (playerData.Played * 0.6) && playerData.Played > 5 && currentWin > 10)
            {
                // Wins must reach 60 percent of the rounds played; with 10 played, 6 wins qualify.
                App.GameActions.Add("Random-6");
                TitleEvent = "Lucky you!";
                TextEvent ="I just noticed you've won lots of rounds... I'll give you a small token of my appreciation! Keep it going...\n+" + 1000;
                URLEvent = "";
                CoinsEvent = "";

                deltaCoinsEvent = 1000;
            }
            else if (!App.GameActions.Contains("Random-7") && playerData.BiggestLoss >= 5000 & playerData.Cash < 15000 && currentWin < 0)
            {
                App.GameActions.Add("Random-7");
                TitleEvent = "Ow ow...";
                TextEvent ="Looks like you had some bad luck on the way. Lets give you a small present. \n+" + 1000;
                URLEvent = "";
                CoinsEvent = "";

                deltaCoinsEvent = 1000;
            }
            else if (!App.GameActions.Contains("Random-8") && playerData.BiggestWin >= 5000 & playerData.Cash < 10000 && currentWin > 0)
            {
                App.GameActions.Add("Random-8");
                TitleEvent = "Lucky one";
                TextEvent ="Seems you've made some nice money in here. How about some extra? Just for you! \n+" + 1000;
                URLEvent = "";
                CoinsEvent = "";

                deltaCoinsEvent = 1000;
            }
            else if (!App.GameActions.Contains("Random-9") && playerData.Cash > 10000)
            {
                App.GameActions.Add("Random-9");
                TitleEvent = "Wealthy man";
                TextEvent ="Nice amount of money you got their. Looks like you must pay extra tax for that. \n" + (-(int)(playerData.Cash * 0.1));
                URLEvent = "";
                CoinsEvent = "";

                // The tax is 10 percent of cash, truncated and negated; cash 12345 costs 1234.
                deltaCoinsEvent = -(int)(playerData.Cash * 0.1);
            }
            else if (!App.GameActions.Contains("Random-10") && currentWin < 0 && playerData.Played % 2 == 1)
            {
                App.GameActions.Add("Random-10");
                TitleEvent = "Refund";
                TextEvent ="You lost... But for this time I'll give you a refund \n+" + (-currentWin);
                URLEvent = "";
                CoinsEvent = "";

                // Refunds the whole loss, but only when Played is odd.
                deltaCoinsEvent = -currentWin;
            }
            else if (!App.GameActions.Contains("Random-11") && (currentWin > 200 || (playerData.Cash > 10000 && currentWin > 0  )))
            {
                App.GameActions.Add("Random-11");
                deltaCoinsEvent = - (currentWin * 3);

                // The loss is three times the win, or cash / 3 (integer division) when three
                // times the win would leave less than half the cash.
                if ((playerData.Cash + deltaCoinsEvent) < (playerData.Cash / 2))
                {
                    // Example: cash 1000 and a win of 300 give -900, which would leave 100, below
                    // 500, so the loss becomes -333.
                    deltaCoinsEvent = -(playerData.Cash / 3);
                }

                TitleEvent = "You got robbed";
                TextEvent = "While celebrating your last win, some of your coins got 'lost'!\n" + deltaCoinsEvent;
                URLEvent = "";
                CoinsEvent = "";
            }
            else if (!App.GameActions.Contains("Random-12") && currentWin > 200)
            {
                // Reachable only once Random-11 has fired, because any win above 200 also meets
                // that branch's condition.
                App.GameActions.Add("Random-12");
                TitleEvent = "Party";
                TextEvent = "You bought champagne for the whole table, costs: \n" + currentWin;
                URLEvent = "";
                CoinsEvent = "";

                deltaCoinsEvent = -currentWin;
            }
            else if (!App.GameActions.Contains("Random-13") && currentWin < -200)
            {
                App.GameActions.Add("Random-13");
                TitleEvent = "Mistake...";
                TextEvent = "You lost, but the bank made a mistake. You got back:\n+" + (-currentWin);
                URLEvent = "";
                CoinsEvent = "";

                // Random-10 also refunds losses, so this branch covers losses above 200 on even
                // Played counts, or losses after Random-10 has fired.
                deltaCoinsEvent = -currentWin;
            }
            // The coin change travels as text in the fifth element, and the message text shows the
            // same amount.
            return new String[] { TitleEvent, TextEvent, URLEvent, CoinsEvent, deltaCoinsEvent.ToString() };
        }

        /// <summary>
        /// Unlike randomOccurrence, this records nothing, so a prompt comes back whenever its
        /// condition holds again.
        /// </summary>
        public String[] GeneralOccurence(int CurrentBet, PlayerData playerData)
        {
            String TitleEvent = "";
            String TextEvent = "";
            String URLEvent = "";
            String CoinsEvent = "";

            // Every 50 turns, With some using playtime.
        if (playerData.Played % 50 == 5 && DateTime.Compare(playerData.LastPlayed + TimeSpan.FromMinutes(4), DateTime.Now) == -1)
            {
                // Matches Played 5, 55, 105 and so on, when LastPlayed plus four minutes is
                // earlier than now.
                TitleEvent = "Did you know";
                TextEvent = "That I've got a number of options to adjust gameplay? (like disabling this kind of messages...). Would you like to go there now? Your coins will be saved!";
                URLEvent = "/OptionsPage.xaml?NewGame=False";
                CoinsEvent = "";
            }
            
            // Each 3d restart, with at least playtime;
            else if (playerData.Restarts % 3 == 0 &&playerData.PlayedSinceRestart < 1  && DateTime.Compare(playerData.LastPlayed + TimeSpan.FromMinutes(15), DateTime.Now) == -1)
            {
                // Restart counts divisible by 3, including 0, before any round since that restart
                // and at least 15 minutes after LastPlayed.
                TitleEvent = "Welcome back!";
                TextEvent = "I hope you enjoy the game! Would you like to put a rating and review in the marketplace?";
                URLEvent = "/AboutPage.xaml";
                CoinsEvent = "";
            }

            //Keep it going non conditional
            else if (playerData.PlayedSinceRestart == 10 && playerData.Cash > 1000)
            {
                // Matches only when exactly ten rounds have been played since the restart and cash
                // is above 1000.
                TitleEvent = "Sweet";
                TextEvent = "Your making some money. I hope you enjoy the game! Would you like to put a rating and review in the marketplace?";
                URLEvent = "/AboutPage.xaml";
                CoinsEvent = "";
            }

            // Trail check at every 20th round.
            else if (playerData.Played % 20 == 15 && App.IsTrialMode)
            {
                // Trial players see this at Played 15, 35, 55 and so on.
                TitleEvent = "Like the game?";
                TextEvent = "Would you like to enjoy the full game? Please upgrade to the full version! VALMENO will like it!";
                URLEvent = "/AboutPage.xaml";
                CoinsEvent = "";
            }
            else if (playerData.Played % 50 == 30 && App.IsTrialMode)
            {
                // Trial players see this at Played 30, 80, 130 and so on; these counts never
                // overlap with the previous branch.
                TitleEvent = "Any ideas?";
                TextEvent = "If you have any ideas or tips to make this game even better feel free to contact me via the aboutpage!";
                URLEvent = "/AboutPage.xaml";
                CoinsEvent = "";
            }

            // An empty title means no prompt; this array has four elements, one fewer than
            // randomOccurrence returns.
            return new String[] { TitleEvent, TextEvent, URLEvent, CoinsEvent }; 
        }

    }
}
