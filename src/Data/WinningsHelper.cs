/*
 * Settles a roulette round and builds the list of recent results. GetWinnings walks every placed
 * bet, chooses a rule by the spot's CatName, and tests the spot's Name against the winning field's
 * number or color. It adds coinXdub for each match. The rules assume a table of twelve rows of
 * three numbers, where (n + 2) / 3 gives the row and n % 3 the position in it (1, 2, then 0).
 * GetLastTextblocks works on its own: it styles the newest result and puts it in front of at most
 * seven earlier TextBlocks.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;

using RalvoRix.Data;

namespace RalvoRix.Data
{
    /// <summary>
    /// Holds no state, and both methods depend only on their arguments, so one instance can serve
    /// any number of rounds.
    /// </summary>
    public class WinningsHelper
    {
        #region Constructor
        public WinningsHelper()
        {
        }
        #endregion


        /// <summary>
        /// Returns the total payout for all bets, or 0 for an empty list. Each spot is tested on
        /// its own, so several bets on the same field, or overlapping bets, all add up. Only the
        /// "nr" and "trio" rules can pay on 0; every other category needs _number != 0, so a bet on
        /// red or odd loses when 0 wins. A CatName that matches no branch pays nothing.
        /// </summary>
        public int GetWinnings(List<CoinSpots> coinSpots, WheelField winningField)
        {
            int totalWinnings = 0;

            foreach (CoinSpots spot in coinSpots)
            {
                string spotName = spot._Spot.Name;
                // PriceDuplicator is the payout multiple passed to coinXdub, which also returns
                // the stake on top of it.
                int duplicator = spot._Spot.PriceDuplicator;
                int coinVal = spot._CoinValue;

                //single numbers
                if (spot._Spot.CatName == "nr")
                {
                    // Compares text, so the spot name must be the plain decimal number, e.g. "17"
                    // for field 17. This branch has no zero check, so a spot named "0" pays on
                    // zero.
                    if (spotName == winningField._number.ToString())
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                }

                //trio numbers
                else if (spot._Spot.CatName == "trio" && winningField._number <= 3)
                {
                    // Reached only for 0 to 3. "012" pays on 0, 1 or 2 (anything here but 3) and
                    // "023" on 0, 2 or 3 (anything but 1). On 0 or 2, both trio spots pay, each in
                    // its own pass of the loop.
                    if (winningField._number != 3 && spot._Spot.Name == "012")
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);

                    else if (winningField._number != 1 && spot._Spot.Name == "023")
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                }

                //normal loose side
                else if (spot._Spot.CatName == "col" && winningField._number != 0)
                {
                    // n % 3 gives the column position: 1 for 1, 4, ... 34, 2 for 2, 5, ... 35, and
                    // 0 for 3, 6, ... 36, which is why 0 maps to col3. Example: 20 % 3 = 2, so
                    // only col2 pays.
                    int columnNumber = winningField._number % 3;
                    if (columnNumber == 1)
                    {
                        if (spotName == "col1")
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);

                    }
                    else if (columnNumber == 2)
                    {
                        if (spotName == "col2")
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                    }
                    else if (columnNumber == 0)
                    {
                        if (spotName == "col3")
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                    }
                }

                //12 block
                else if (spot._Spot.CatName == "12block" && winningField._number != 0)
                {
                    // Dozens by upper bound: 1–12, 13–24, and the rest. Zero is excluded by the
                    // check above, so the else branch only sees 25 to 36.
                    if (winningField._number <= 12)
                    {
                        if (spotName == "1st12")
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                    }
                    else if (winningField._number <= 24)
                    {
                        if (spotName == "2nd12")
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                    }
                    else
                    {
                        if (spotName == "3rd12")
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                    }
                }

                //18 block
                else if (spot._Spot.CatName == "18block" && winningField._number != 0)
                {
                    // Splits at 18: 18 pays 1to18 and 19 pays 19to36.
                    if (winningField._number <= 18)
                    {
                        if (spotName == "1to18")
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                    }
                    else
                    {
                        if (spotName == "19to36")
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                    }
                }

                //even odd
                else if (spot._Spot.CatName == "eo" && winningField._number != 0)
                {
                    // An odd n leaves remainder 1. Zero was ruled out, so the even branch covers 2
                    // to 36.
                    if ((winningField._number % 2) == 1)
                    {
                        if (spotName == "odd")
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                    }
                    else
                    {
                        if (spotName == "even")
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                    }
                }

                //black red
                else if (spot._Spot.CatName == "br" && winningField._number != 0)
                {
                    // Any color other than "red", including an unexpected value, pays the black
                    // spot.
                    if (winningField._color == "red")
                    {
                        if (spotName == "red")
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                    }
                    else
                    {
                        if (spotName == "black")
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                    }
                }

                //threeblocks
                else if (spot._Spot.CatName == "3block" && winningField._number != 0)
                {
                    // Row of the number by integer division, 1 to 12. For 7, (7 + 2) / 3 = 3, so
                    // "3.3" pays; 36 gives 38 / 3 = 12.
                    int block = (winningField._number + 2) / 3;

                    // Street spots are named "3." followed by the row number.
                    if (spotName == "3." + block)
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                }

                //six line
                else if (spot._Spot.CatName == "6block" && winningField._number != 0)
                {
                    // Same row computation. Spot "6.k" covers rows k and k + 1, so a number pays
                    // the six-lines on either side of its row: 8 is in row 3 and pays "6.2" and
                    // "6.3". Row 1 matches only "6.1" and row 12 only "6.11", because no six-line
                    // starts before row 1 or after row 11.
                    int block = (winningField._number + 2) / 3;

                    if ((block == 1) && (spotName == "6.1"))
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);

                    else if ((block == 2) && ((spotName == "6.1") || (spotName == "6.2")))
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);

                    else if ((block == 3) && ((spotName == "6.2") || (spotName == "6.3")))
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);

                    else if ((block == 4) && ((spotName == "6.3") || (spotName == "6.4")))
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);

                    else if ((block == 5) && ((spotName == "6.4") || (spotName == "6.5")))
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);

                    else if ((block == 6) && ((spotName == "6.5") || (spotName == "6.6")))
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);

                    else if ((block == 7) && ((spotName == "6.6") || (spotName == "6.7")))
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);

                    else if ((block == 8) && ((spotName == "6.7") || (spotName == "6.8")))
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);

                    else if ((block == 9) && ((spotName == "6.8") || (spotName == "6.9")))
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);

                    else if ((block == 10) && ((spotName == "6.9") || (spotName == "6.10")))
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);

                    else if ((block == 11) && ((spotName == "6.10") || (spotName == "6.11")))
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);

                    else if ((block == 12) && (spotName == "6.11"))
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);

                }

                //four block
                else if (spot._Spot.CatName == "4block" && winningField._number != 0)
                {
                    // blockX is the row (1 to 12) and blockY the position from n % 3: 1 left, 2
                    // middle, 0 right.
                    int blockX = (winningField._number + 2) / 3;
                    int blockY = winningField._number % 3;

                    // Odd corners "4.(2k-1)" cover rows k and k + 1 in the left and middle
                    // positions. Even corners "4.2k" cover the middle and right positions of the
                    // same rows. Example: 4.1 covers 1, 2, 4, 5 and 4.2 covers 2, 3, 5, 6. Number
                    // 5 (row 2, position 2) pays 4.1 to 4.4.
                    if (spotName == "4.1")
                    {
                        if ((blockX == 1 || blockX == 2)
                            && (blockY == 1 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }

                    else if (spotName == "4.2")
                    {
                        if ((blockX == 1 || blockX == 2)
                            && (blockY == 0 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }

                    else if (spotName == "4.3")
                    {
                        if ((blockX == 2 || blockX == 3)
                            && (blockY == 1 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }
                    else if (spotName == "4.4")
                    {
                        if ((blockX == 2 || blockX == 3)
                            && (blockY == 0 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }
                    else if (spotName == "4.5")
                    {
                        if ((blockX == 3 || blockX == 4)
                            && (blockY == 1 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }

                    else if (spotName == "4.6")
                    {
                        if ((blockX == 3 || blockX == 4)
                            && (blockY == 0 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }

                    else if (spotName == "4.7")
                    {
                        if ((blockX == 4 || blockX == 5)
                            && (blockY == 1 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }

                    else if (spotName == "4.8")
                    {
                        if ((blockX == 4 || blockX == 5)
                            && (blockY == 0 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }
                    else if (spotName == "4.9")
                    {
                        if ((blockX == 5 || blockX == 6)
                            && (blockY == 1 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }
                    else if (spotName == "4.10")
                    {
                        if ((blockX == 5 || blockX == 6)
                            && (blockY == 0 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }
                    else if (spotName == "4.11")
                    {
                        if ((blockX == 6 || blockX == 7)
                            && (blockY == 1 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }
                    else if (spotName == "4.12")
                    {
                        if ((blockX == 6 || blockX == 7)
                            && (blockY == 0 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }
                    else if (spotName == "4.13")
                    {
                        if ((blockX == 7 || blockX == 8)
                            && (blockY == 1 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }
                    else if (spotName == "4.14")
                    {
                        if ((blockX == 7 || blockX == 8)
                            && (blockY == 0 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }
                    else if (spotName == "4.15")
                    {
                        if ((blockX == 8 || blockX == 9)
                            && (blockY == 1 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }
                    else if (spotName == "4.16")
                    {
                        if ((blockX == 8 || blockX == 9)
                            && (blockY == 0 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }

                    else if (spotName == "4.17")
                    {
                        if ((blockX == 9 || blockX == 10)
                            && (blockY == 1 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }
                    else if (spotName == "4.18")
                    {
                        if ((blockX == 9 || blockX == 10)
                            && (blockY == 0 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }

                    else if (spotName == "4.19")
                    {
                        if ((blockX == 10 || blockX == 11)
                            && (blockY == 1 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }
                    else if (spotName == "4.20")
                    {
                        if ((blockX == 10 || blockX == 11)
                            && (blockY == 0 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }
                    else if (spotName == "4.21")
                    {
                        if ((blockX == 11 || blockX == 12)
                            && (blockY == 1 || blockY == 2))
                        {
                            totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                        }
                    }
                    else if (spotName == "4.22"
                        && (blockX == 11 || blockX == 12)
                        && (blockY == 0 || blockY == 2))
                    {
                        // The last corner covers 32, 33, 35 and 36. Here the name and the cell
                        // test sit in one condition, with the same result as the other branches.
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);
                    }

                }

                //2 block horizontal
                else if (spot._Spot.CatName == "2blockH" && winningField._number != 0)
                {
                    // The spot name is the lower number of the pair, parsed as an integer. A name
                    // that is not a plain integer makes int.Parse throw a FormatException, and
                    // GetWinnings then returns no total.
                    int spotNumber = int.Parse(spotName);
                    int afterNumber = spotNumber + 1;

                    // A horizontal split is two neighbours in a row: spot "4" pays on 4 or 5.
                    if (spotNumber == winningField._number || afterNumber == winningField._number)
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);

                }

                //2 block vertical
                else if (spot._Spot.CatName == "2blockV" && winningField._number != 0)
                {
                    int spotNumber = int.Parse(spotName);
                    // A vertical split is two numbers one row apart: spot "4" pays on 4 or 7.
                    int afterNumber = spotNumber + 3;

                    if (spotNumber == winningField._number || afterNumber == winningField._number)
                        totalWinnings = totalWinnings + coinXdub(coinVal, duplicator);

                }
            }

            return totalWinnings;
        }

        /// <summary>
        /// Payout for a winning stake is the coin back plus the coin times the multiple. Example:
        /// 10 with duplicator 35 gives 10 + 350 = 360; with duplicator 1 it gives 20.
        /// </summary>
        int coinXdub(int coinValue, int duplicator)
        {
            return coinValue + (coinValue * duplicator);
        }

        // Builds TextBlock List
        public List<TextBlock> GetLastTextblocks(string winningColor, string winningNumber, UIElementCollection oldWinningNumber)
        {
            // The returned list starts with a new TextBlock for the latest number, followed by
            // earlier entries in their old order, eight at most in all.
            List<TextBlock> tbList = new List<TextBlock>();
            // These defaults stay in effect if winningColor matches none of the three cases below.
            TextAlignment ta = TextAlignment.Center;
            SolidColorBrush sc = new SolidColorBrush();

            // Alignment and brush encode the color: black numbers sit right in gray, red ones left
            // in red, and green ones centered in green.
            switch (winningColor)
            {
                case "black":
                    ta = TextAlignment.Right;
                    sc = new SolidColorBrush(Colors.Gray);
                    break;
                case "red":
                    ta = TextAlignment.Left;
                    sc = new SolidColorBrush(Colors.Red);
                    break;
                case "green":
                    ta = TextAlignment.Center;
                    sc = new SolidColorBrush(Colors.Green);
                    break;
            }
        
            // The number is padded with a space on each side. Height 30, bold and wrapping are the
            // same for every entry.
            tbList.Add(new TextBlock { Text = " " + winningNumber + " ", FontWeight = FontWeights.Bold, Height = 30, TextAlignment = ta, Foreground = sc, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(1) });

            // Starts at 1 to count the new entry, so the loop adds at most seven old ones.
            int numberCount = 1;
            foreach (UIElement child in oldWinningNumber)
            {
                // Children that are not TextBlocks are skipped and don't count toward the limit.
                // Anything past the seventh TextBlock is dropped.
                if (child.GetType() == typeof(TextBlock) && numberCount < 8)
                {
                    // The existing element objects are reused, not copied, and still belong to
                    // oldWinningNumber. An element can have only one parent, so the caller must
                    // remove them from that collection before adding them elsewhere.
                    tbList.Add((TextBlock)child);
                    numberCount++;
                }
            }

            return tbList;
        }
        
    }
}
