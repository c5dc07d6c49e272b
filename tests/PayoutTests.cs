/*
 * Checks WinningsHelper.GetWinnings spot by spot. Pays puts a single 10 coin on the spot found by
 * category and name in Spot's list and asks what it brings back for a pocket's wheel field.
 * Payouts include the stake, so 10 on a winning spot returns 10 × (odds + 1) and a losing spot
 * returns 0.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Shapes;
using RalvoRix.Data;
using Xunit;

namespace RalvoRix.Tests
{
    public class PayoutTests
    {
        /// <summary>
        /// Single throws unless exactly one spot matches, so a misspelt or duplicated category and
        /// name fails at once.
        /// </summary>
        private static readonly List<Spot> Spots = new Spot().Spotlist;
        /// <summary>
        /// Indexed by pocket number, as Wheel[pocket] in Pays assumes.
        /// </summary>
        private static readonly List<WheelField> Wheel = new WheelField().Wheelfields;

        /// <summary>What a coin of 10 on the spot (category, name) brings back when the ball lands on the pocket.</summary>
        private static int Pays(string category, string name, int pocket) =>
            new WinningsHelper().GetWinnings(new List<CoinSpots> { new CoinSpots(Spots.Single(s => s.CatName == category && s.Name == name), new Ellipse(), 10) }, Wheel[pocket]);

        [Fact]
        public void A_coin_brings_back_its_stake_and_the_win_of_its_spot_kind()
        {
            // Straight 10 × 36 = 360, column 10 × 3 = 30 and colour 10 × 2 = 20, so 17 counts as
            // column 2 and black.
            Assert.Equal(360, Pays("nr", "17", 17));
            Assert.Equal(0, Pays("nr", "17", 18));
            Assert.Equal(30, Pays("col", "col2", 17));
            Assert.Equal(20, Pays("br", "black", 17));
            Assert.Equal(0, Pays("br", "red", 17));
            var table = new List<CoinSpots>
            {
                new CoinSpots(Spots.Single(s => s.CatName == "nr" && s.Name == "5"), new Ellipse(), 10),
                new CoinSpots(Spots.Single(s => s.CatName == "eo" && s.Name == "odd"), new Ellipse(), 50),
            };
            // Coins add up: 10 on 5 returns 360 and 50 on odd returns 100, so pocket 5 gives 460.
            Assert.Equal(360 + 100, new WinningsHelper().GetWinnings(table, Wheel[5]));
        }
    

        [Fact]
        public void Straight_numbers_and_trios_pay_on_zero_and_the_first_row()
        {
            Assert.Equal(360, Pays("nr", "0", 0));
            Assert.Equal(0, Pays("nr", "1", 0));
            // Trio 012 covers 0, 1 and 2, and trio 023 covers 0, 2 and 3, each paying 10 × 12 =
            // 120.
            Assert.Equal(new[] { 120, 120, 120, 0 }, new[] { 0, 1, 2, 3 }.Select(n => Pays("trio", "012", n)));
            Assert.Equal(new[] { 120, 0, 120, 120 }, new[] { 0, 1, 2, 3 }.Select(n => Pays("trio", "023", n)));
            Assert.Equal(0, Pays("trio", "012", 4));
        }

        [Fact]
        public void Columns_dozens_halves_even_odd_and_colours_pay_by_their_numbers_and_never_on_zero()
        {
            // col1 pays on 1 and 34 but not on 2 or 3, and col3 pays on 36; dozens pay 30 and
            // halves 20 on their ranges, and zero pays none of these outside bets.
            Assert.Equal(new[] { 30, 0, 0, 30 }, new[] { 1, 2, 3, 34 }.Select(n => Pays("col", "col1", n)));
            Assert.Equal(30, Pays("col", "col3", 36));
            Assert.Equal(new[] { 30, 0, 30, 0 }, new[] { 12, 13, 1, 36 }.Select(n => Pays("12block", "1st12", n)));
            Assert.Equal(new[] { 30, 30, 0 }, new[] { 13, 24, 25 }.Select(n => Pays("12block", "2nd12", n)));
            Assert.Equal(30, Pays("12block", "3rd12", 36));
            Assert.Equal(new[] { 20, 0 }, new[] { 18, 19 }.Select(n => Pays("18block", "1to18", n)));
            Assert.Equal(20, Pays("18block", "19to36", 19));
            Assert.Equal(new[] { 20, 0 }, new[] { 7, 8 }.Select(n => Pays("eo", "odd", n)));
            Assert.Equal(20, Pays("eo", "even", 8));
            Assert.Equal(new[] { 20, 0 }, new[] { 1, 2 }.Select(n => Pays("br", "red", n)));
            foreach (var (category, name) in new[] { ("col", "col3"), ("12block", "1st12"), ("18block", "1to18"), ("eo", "even"), ("br", "black"), ("br", "red") })
                Assert.Equal(0, Pays(category, name, 0));
        }

        [Fact]
        public void Streets_and_six_lines_pay_on_their_rows()
        {
            Assert.Equal(new[] { 120, 120, 120, 0 }, new[] { 7, 8, 9, 10 }.Select(n => Pays("3block", "3.3", n)));
            Assert.Equal(120, Pays("3block", "3.12", 36));
            Assert.Equal(new[] { 60, 60, 0 }, new[] { 1, 6, 7 }.Select(n => Pays("6block", "6.1", n)));
            Assert.Equal(new[] { 60, 60, 0 }, new[] { 31, 36, 30 }.Select(n => Pays("6block", "6.11", n)));
            Assert.Equal(new[] { 60, 60, 0 }, new[] { 13, 18, 19 }.Select(n => Pays("6block", "6.5", n)));
            Assert.Equal(0, Pays("6block", "6.1", 0));
        }

        [Fact]
        public void Corners_pay_on_their_four_numbers_in_either_column_pair()
        {
            // Corner 4.n sits on the double row (n+1)/2, with odd n taking the left two columns
            // and even n the right two. So 4.21 is 31, 32, 34, 35 and 4.22 is 32, 33, 35, 36, each
            // paying 90.
            Assert.Equal(new[] { 90, 90, 90, 90, 0, 0 }, new[] { 1, 2, 4, 5, 3, 7 }.Select(n => Pays("4block", "4.1", n)));
            Assert.Equal(new[] { 90, 90, 90, 90, 0, 0 }, new[] { 2, 3, 5, 6, 1, 4 }.Select(n => Pays("4block", "4.2", n)));
            Assert.Equal(new[] { 90, 90, 0 }, new[] { 31, 35, 36 }.Select(n => Pays("4block", "4.21", n)));
            Assert.Equal(new[] { 90, 90, 0 }, new[] { 32, 36, 34 }.Select(n => Pays("4block", "4.22", n)));
        }

        [Fact]
        public void Splits_pay_on_the_two_numbers_beside_or_below_each_other()
        {
            // 2blockH n pairs n with n + 1, and 2blockV n pairs n with n + 3, each paying 10 × 18
            // = 180.
            Assert.Equal(new[] { 180, 180, 0, 0 }, new[] { 4, 5, 6, 0 }.Select(n => Pays("2blockH", "4", n)));
            Assert.Equal(new[] { 180, 180, 0 }, new[] { 35, 36, 34 }.Select(n => Pays("2blockH", "35", n)));
            Assert.Equal(new[] { 180, 180, 0, 0 }, new[] { 4, 7, 5, 0 }.Select(n => Pays("2blockV", "4", n)));
            Assert.Equal(new[] { 180, 180 }, new[] { 33, 36 }.Select(n => Pays("2blockV", "33", n)));
        }
    }
}
