using System.Collections.Generic;
using System.Linq;
using System.Windows.Shapes;
using RalvoRix.Data;
using Xunit;

namespace RalvoRix.Tests
{
    public class PayoutTests
    {
        private static readonly List<Spot> Spots = new Spot().Spotlist;
        private static readonly List<WheelField> Wheel = new WheelField().Wheelfields;

        /// <summary>What a coin of 10 on the spot (category, name) brings back when the ball lands on the pocket.</summary>
        private static int Pays(string category, string name, int pocket) =>
            new WinningsHelper().GetWinnings(new List<CoinSpots> { new CoinSpots(Spots.Single(s => s.CatName == category && s.Name == name), new Ellipse(), 10) }, Wheel[pocket]);

        [Fact]
        public void A_coin_brings_back_its_stake_and_the_win_of_its_spot_kind()
        {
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
            Assert.Equal(360 + 100, new WinningsHelper().GetWinnings(table, Wheel[5]));
        }
    }
}
