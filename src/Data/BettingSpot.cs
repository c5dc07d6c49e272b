/*
 * Builds a fixed catalog of named betting positions on a board, each with screen coordinates, a
 * category and an integer shared by its category, and pairs placed coins with the position they
 * sit on. A Spot made with the parameterless constructor acts as the catalog: it fills Spotlist
 * with 153 entries, and each entry is itself a Spot made with the five-argument constructor that
 * has no list of its own. Callers measure the distance from a point to an entry with
 * CalcDifference and fetch single-number entries with ReturnSpotByNumber. CoinSpots ties an
 * Ellipse and an integer coin value to one Spot.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Shapes;

namespace RalvoRix.Data
{
    /// <summary>
    /// One coin placed on the board: the Spot it belongs to, the Ellipse that draws it and its
    /// value. All three fields are public and can be replaced at any time.
    /// </summary>
    public class CoinSpots
    {
        public int _CoinValue = 0;
        public Spot _Spot = new Spot();
        public Ellipse _Coin = new Ellipse();

        /// <summary>
        /// Stores the given references as they are; nothing here checks spot or coin for null.
        /// </summary>
        public CoinSpots(Spot spot, Ellipse coin, int coinvalue)
        {
            _Spot = spot;
            _Coin = coin;
            _CoinValue = coinvalue;
        }
    }

    /// <summary>
    /// Plays two roles: a single board entry with category, name and coordinates, or, when built
    /// with the parameterless constructor, the holder of the full catalog in Spotlist.
    /// </summary>
    public class Spot
    {
        public string Name;
        public string CatName;
        public double XCoord = 0;
        public double YCoord = 0;
        /// <summary>
        /// Same value for every entry of one category: 35 for nr, 17 for 2blockH and 2blockV, 11
        /// for trio and 3block, 8 for 4block, 5 for 6block, 2 for col and 12block, and 1 for
        /// 18block, eo and br.
        /// </summary>
        public int PriceDuplicator;
        /// <summary>
        /// Set only by CalcDifference and overwritten on each call; it stays 0 until the first
        /// call.
        /// </summary>
        public double Difference;
        /// <summary>
        /// Filled only on a catalog Spot; it is null on every entry built with the five-argument
        /// constructor.
        /// </summary>
        public List<Spot> Spotlist;

        /// <summary>
        /// Each call builds a new list, so two catalog Spots never share entries.
        /// </summary>
        public Spot(){
            CreateSpots();
        }

		/// <summary>
		/// Does not call CreateSpots. This is what stops each catalog entry from building a catalog
		/// of its own, which would recurse without end.
		/// </summary>
		public Spot(string categorie, string name, double xCoord, double yCoord, int priceDuplicator) {
			CatName = categorie;
			Name = name;
			YCoord = yCoord;
			XCoord = xCoord;
			PriceDuplicator = priceDuplicator;
		}

        /// <summary>
        /// City-block distance, the sum of the horizontal and vertical gaps, stored in Difference
        /// rather than returned. For entry 0 at (212, 54) and a point (200, 60): |212-200| +
        /// |54-60| = 12 + 6 = 18.
        /// </summary>
        public void CalcDifference(double x, double y){ Difference = Math.Abs(XCoord - x) + Math.Abs(YCoord - y);}
    
        /// <summary>
        /// Replaces Spotlist with a new list in this order: nr 0 to 36 at indices 0 to 36, then 3
        /// col, 3 12block, 2 18block, 2 eo, 2 br, 12 3block, 11 6block, 2 trio, 22 4block, 24
        /// 2blockH and 33 2blockV, 153 in all. Names repeat across categories ("1" appears in nr,
        /// 2blockH and 2blockV), so any lookup must match CatName as well as Name.
        /// </summary>
        public void CreateSpots()
        {
            Spotlist = new List<Spot>();
            // Zero sits alone above the grid, centred on the middle column at x 212.
            Spotlist.Add(new Spot("nr", "0", 212.0, 54.0, 35)); //0
            
            // Numbers 1 to 36 form three columns at x 124, 212 and 300, with rows about 46 apart
            // from y 116 to 621. Number n sits in column (n-1) mod 3 and row (n-1)/3. For 17: 16
            // mod 3 = 1 gives x 212, and 16/3 = 5 gives the sixth row at y 345.
            Spotlist.Add(new Spot("nr", "1", 124.0, 116.0, 35));
            Spotlist.Add(new Spot("nr", "2", 212.0, 116.0, 35));
            Spotlist.Add(new Spot("nr", "3", 300.0, 116.0, 35));

            Spotlist.Add(new Spot("nr", "4", 124.0, 162.0, 35));
            Spotlist.Add(new Spot("nr", "5", 212.0, 162.0, 35));
            Spotlist.Add(new Spot("nr", "6", 300.0, 162.0, 35));

            Spotlist.Add(new Spot("nr", "7", 124.0, 207.0, 35));
            Spotlist.Add(new Spot("nr", "8", 212.0, 207.0, 35));
            Spotlist.Add(new Spot("nr", "9", 300.0, 207.0, 35));

            Spotlist.Add(new Spot("nr", "10", 124.0, 253.0, 35));
            Spotlist.Add(new Spot("nr", "11", 212.0, 253.0, 35));
            Spotlist.Add(new Spot("nr", "12", 300.0, 253.0, 35));

            Spotlist.Add(new Spot("nr", "13", 124.0, 299.0, 35));
            Spotlist.Add(new Spot("nr", "14", 212.0, 299.0, 35));
            Spotlist.Add(new Spot("nr", "15", 300.0, 299.0, 35));

            Spotlist.Add(new Spot("nr", "16", 124.0, 345.0, 35));
            Spotlist.Add(new Spot("nr", "17", 212.0, 345.0, 35));
            Spotlist.Add(new Spot("nr", "18", 300.0, 345.0, 35));

            Spotlist.Add(new Spot("nr", "19", 124.0, 391.0, 35));
            Spotlist.Add(new Spot("nr", "20", 212.0, 391.0, 35));
            Spotlist.Add(new Spot("nr", "21", 300.0, 391.0, 35));

            Spotlist.Add(new Spot("nr", "22", 124.0, 437.0, 35));
            Spotlist.Add(new Spot("nr", "23", 212.0, 437.0, 35));
            Spotlist.Add(new Spot("nr", "24", 300.0, 437.0, 35));

            Spotlist.Add(new Spot("nr", "25", 124.0, 483.0, 35));
            Spotlist.Add(new Spot("nr", "26", 212.0, 483.0, 35));
            Spotlist.Add(new Spot("nr", "27", 300.0, 483.0, 35));

            Spotlist.Add(new Spot("nr", "28", 124.0, 528.0, 35));
            Spotlist.Add(new Spot("nr", "29", 212.0, 528.0, 35));
            Spotlist.Add(new Spot("nr", "30", 300.0, 528.0, 35));

            Spotlist.Add(new Spot("nr", "31", 124.0, 574.0, 35));
            Spotlist.Add(new Spot("nr", "32", 212.0, 574.0, 35));
            Spotlist.Add(new Spot("nr", "33", 300.0, 574.0, 35));

            Spotlist.Add(new Spot("nr", "34", 124.0, 621.0, 35));
            Spotlist.Add(new Spot("nr", "35", 212.0, 621.0, 35));
            Spotlist.Add(new Spot("nr", "36", 300.0, 621.0, 35)); //36
            
            // Column entries sit below the last row at y 666, one under each number column.
            Spotlist.Add(new Spot("col", "col1", 124.0, 666.0, 2));
            Spotlist.Add(new Spot("col", "col2", 212.0, 666.0, 2));
            Spotlist.Add(new Spot("col", "col3", 300.0, 666.0, 2));
            
            // The 12block, 18block, eo and br entries share x values left of the grid (60 and 22)
            // and are spread down its height.
            Spotlist.Add(new Spot("12block", "1st12", 60.0, 184.0, 2));
            Spotlist.Add(new Spot("12block", "2nd12", 60.0, 368.0, 2));
            Spotlist.Add(new Spot("12block", "3rd12", 60.0, 552.0, 2));
            
            Spotlist.Add(new Spot("18block", "1to18", 22.0, 137.0, 1));
            Spotlist.Add(new Spot("18block", "19to36", 22.0, 598.0, 1));

            Spotlist.Add(new Spot("eo", "even", 22.0, 230.0, 1));
            Spotlist.Add(new Spot("eo", "odd", 22.0, 506.0, 1));

            Spotlist.Add(new Spot("br", "red", 22.0, 323.0, 1));
            Spotlist.Add(new Spot("br", "black", 22.0, 414.0, 1));

            //Here we move to the next block and go from left oben to left unten. Same name as nr cause it's calculated nr
            Spotlist.Add(new Spot("3block", "3.1", 84.0, 116.0, 11));
            // The 3block entries run down x 84, left of the first number column, one per row and
            // at the same y as that row's numbers. The part after the dot counts rows, not
            // numbers.
            Spotlist.Add(new Spot("3block", "3.2", 84.0, 162.0, 11));
            Spotlist.Add(new Spot("3block", "3.3", 84.0, 207.0, 11));
            Spotlist.Add(new Spot("3block", "3.4", 84.0, 253.0, 11));
            Spotlist.Add(new Spot("3block", "3.5", 84.0, 299.0, 11));
            Spotlist.Add(new Spot("3block", "3.6", 84.0, 345.0, 11));
            Spotlist.Add(new Spot("3block", "3.7", 84.0, 391.0, 11));
            Spotlist.Add(new Spot("3block", "3.8", 84.0, 437.0, 11));
            Spotlist.Add(new Spot("3block", "3.9", 84.0, 483.0, 11));
            Spotlist.Add(new Spot("3block", "3.10", 84.0, 528.0, 11));
            Spotlist.Add(new Spot("3block", "3.11", 84.0, 574.0, 11));
            Spotlist.Add(new Spot("3block", "3.12", 84.0, 621.0, 11));
            
            //from oben to unten
            Spotlist.Add(new Spot("6block", "6.1", 340.0, 139.0, 5));
            // The 6block entries sit at x 340, right of the last column, at y values between two
            // rows (139 lies between the rows at 116 and 162). The part after the dot counts these
            // gaps from the top, 11 gaps for 12 rows.
            Spotlist.Add(new Spot("6block", "6.2", 340.0, 185.0, 5));
            Spotlist.Add(new Spot("6block", "6.3", 340.0, 231.0, 5));
            Spotlist.Add(new Spot("6block", "6.4", 340.0, 277.0, 5));
            Spotlist.Add(new Spot("6block", "6.5", 340.0, 322.0, 5));
            Spotlist.Add(new Spot("6block", "6.6", 340.0, 368.0, 5));
            Spotlist.Add(new Spot("6block", "6.7", 340.0, 414.0, 5));
            Spotlist.Add(new Spot("6block", "6.8", 340.0, 460.0, 5));
            Spotlist.Add(new Spot("6block", "6.9", 340.0, 505.0, 5));
            Spotlist.Add(new Spot("6block", "6.10", 340.0, 551.0, 5));
            Spotlist.Add(new Spot("6block", "6.11", 340.0, 597.0, 5));
            

            // Trio entries sit at y 93, between zero (y 54) and the first row (y 116), on the
            // borders between the first and second and between the second and third columns (x 168
            // and 256).
            Spotlist.Add(new Spot("trio", "012", 168.0, 93.0, 11));
            Spotlist.Add(new Spot("trio", "023", 256.0, 93.0, 11));

            //here we go back up and left starting at xcord x=168.0 and y=139.0 going unten
            Spotlist.Add(new Spot("4block", "4.1",  168.0, 139.0, 8));
            // The 4block entries lie on grid corners, with x 168 or 256 between two columns and y
            // between two rows. Odd suffixes lie on the left border and even ones on the right, so
            // 4.1 and 4.2 share y 139.
            Spotlist.Add(new Spot("4block", "4.3",  168.0, 185.0, 8));
            Spotlist.Add(new Spot("4block", "4.5",  168.0, 231.0, 8));
            Spotlist.Add(new Spot("4block", "4.7",  168.0, 277.0, 8));
            Spotlist.Add(new Spot("4block", "4.9",  168.0, 323.0, 8));
            Spotlist.Add(new Spot("4block", "4.11", 168.0, 369.0, 8));
            Spotlist.Add(new Spot("4block", "4.13", 168.0, 415.0, 8));
            Spotlist.Add(new Spot("4block", "4.15", 168.0, 461.0, 8));
            Spotlist.Add(new Spot("4block", "4.17", 168.0, 507.0, 8));
            Spotlist.Add(new Spot("4block", "4.19", 168.0, 553.0, 8));
            Spotlist.Add(new Spot("4block", "4.21", 168.0, 599.0, 8));
            //xstart coord 256.0 y start 139
            Spotlist.Add(new Spot("4block", "4.2",  256.0, 139.0, 8));
            Spotlist.Add(new Spot("4block", "4.4",  256.0, 185.0, 8));
            Spotlist.Add(new Spot("4block", "4.6",  256.0, 231.0, 8));
            Spotlist.Add(new Spot("4block", "4.8",  256.0, 277.0, 8));
            Spotlist.Add(new Spot("4block", "4.10", 256.0, 323.0, 8));
            Spotlist.Add(new Spot("4block", "4.12", 256.0, 369.0, 8));
            Spotlist.Add(new Spot("4block", "4.14", 256.0, 415.0, 8));
            Spotlist.Add(new Spot("4block", "4.16", 256.0, 461.0, 8));
            Spotlist.Add(new Spot("4block", "4.18", 256.0, 507.0, 8));
            Spotlist.Add(new Spot("4block", "4.20", 256.0, 553.0, 8));
            Spotlist.Add(new Spot("4block", "4.22", 256.0, 599.0, 8));

            //here the horizontal 2blocks are calculated starting blockname 1x coord x168 y116 go unten++ 
            Spotlist.Add(new Spot("2blockH", "1",  168.0, 116.0, 17));
            // The 2blockH entries sit at about a row's y, on a column border, and are named after
            // the number to their left. Entry 1 at x 168 lies between number 1 (x 124) and number
            // 2 (x 212).
            Spotlist.Add(new Spot("2blockH", "4",  168.0, 162.0, 17));
            Spotlist.Add(new Spot("2blockH", "7",  168.0, 208.0, 17));
            Spotlist.Add(new Spot("2blockH", "10", 168.0, 254.0, 17));
            Spotlist.Add(new Spot("2blockH", "13", 168.0, 300.0, 17));
            Spotlist.Add(new Spot("2blockH", "16", 168.0, 346.0, 17));
            Spotlist.Add(new Spot("2blockH", "19", 168.0, 392.0, 17));
            Spotlist.Add(new Spot("2blockH", "22", 168.0, 438.0, 17));
            Spotlist.Add(new Spot("2blockH", "25", 168.0, 484.0, 17));
            Spotlist.Add(new Spot("2blockH", "28", 168.0, 530.0, 17));
            Spotlist.Add(new Spot("2blockH", "31", 168.0, 576.0, 17));
            Spotlist.Add(new Spot("2blockH", "34", 168.0, 622.0, 17));
            //start x256 y116
            Spotlist.Add(new Spot("2blockH", "2",  256.0, 116.0, 17));
            Spotlist.Add(new Spot("2blockH", "5",  256.0, 162.0, 17));
            Spotlist.Add(new Spot("2blockH", "8",  256.0, 208.0, 17));
            Spotlist.Add(new Spot("2blockH", "11", 256.0, 254.0, 17));
            Spotlist.Add(new Spot("2blockH", "14", 256.0, 300.0, 17));
            Spotlist.Add(new Spot("2blockH", "17", 256.0, 346.0, 17));
            Spotlist.Add(new Spot("2blockH", "20", 256.0, 392.0, 17));
            Spotlist.Add(new Spot("2blockH", "23", 256.0, 438.0, 17));
            Spotlist.Add(new Spot("2blockH", "26", 256.0, 484.0, 17));
            Spotlist.Add(new Spot("2blockH", "29", 256.0, 530.0, 17));
            Spotlist.Add(new Spot("2blockH", "32", 256.0, 576.0, 17));
            Spotlist.Add(new Spot("2blockH", "35", 256.0, 622.0, 17));
            
            //here the vertical 2blocks are calculated xcoord 124 y 139 +46 downwards til 599 is arrived
            Spotlist.Add(new Spot("2blockV", "1",  124.0, 139.0, 17));
            // The 2blockV entries keep a column's x and sit between two rows, named after the
            // upper number. Entry 1 at y 139 lies between number 1 (y 116) and number 4 (y 162).
            Spotlist.Add(new Spot("2blockV", "4",  124.0, 185.0, 17));
            Spotlist.Add(new Spot("2blockV", "7",  124.0, 231.0, 17));
            Spotlist.Add(new Spot("2blockV", "10", 124.0, 277.0, 17));
            Spotlist.Add(new Spot("2blockV", "13", 124.0, 323.0, 17));
            Spotlist.Add(new Spot("2blockV", "16", 124.0, 369.0, 17));
            Spotlist.Add(new Spot("2blockV", "19", 124.0, 415.0, 17));
            Spotlist.Add(new Spot("2blockV", "22", 124.0, 461.0, 17));
            Spotlist.Add(new Spot("2blockV", "25", 124.0, 507.0, 17));
            Spotlist.Add(new Spot("2blockV", "28", 124.0, 553.0, 17));
            Spotlist.Add(new Spot("2blockV", "31", 124.0, 599.0, 17));
            Spotlist.Add(new Spot("2blockV", "2",  212.0, 139.0, 17));
            Spotlist.Add(new Spot("2blockV", "5",  212.0, 185.0, 17));
            Spotlist.Add(new Spot("2blockV", "8",  212.0, 231.0, 17));
            Spotlist.Add(new Spot("2blockV", "11", 212.0, 277.0, 17));
            Spotlist.Add(new Spot("2blockV", "14", 212.0, 323.0, 17));
            Spotlist.Add(new Spot("2blockV", "17", 212.0, 369.0, 17));
            Spotlist.Add(new Spot("2blockV", "20", 212.0, 415.0, 17));
            Spotlist.Add(new Spot("2blockV", "23", 212.0, 461.0, 17));
            Spotlist.Add(new Spot("2blockV", "26", 212.0, 507.0, 17));
            Spotlist.Add(new Spot("2blockV", "29", 212.0, 553.0, 17));
            Spotlist.Add(new Spot("2blockV", "32", 212.0, 599.0, 17));
            Spotlist.Add(new Spot("2blockV", "3",  300.0, 139.0, 17));
            Spotlist.Add(new Spot("2blockV", "6",  300.0, 185.0, 17));
            Spotlist.Add(new Spot("2blockV", "9",  300.0, 231.0, 17));
            Spotlist.Add(new Spot("2blockV", "12", 300.0, 277.0, 17));
            Spotlist.Add(new Spot("2blockV", "15", 300.0, 323.0, 17));
            Spotlist.Add(new Spot("2blockV", "18", 300.0, 369.0, 17));
            Spotlist.Add(new Spot("2blockV", "21", 300.0, 415.0, 17));
            Spotlist.Add(new Spot("2blockV", "24", 300.0, 461.0, 17));
            Spotlist.Add(new Spot("2blockV", "27", 300.0, 507.0, 17));
            Spotlist.Add(new Spot("2blockV", "30", 300.0, 553.0, 17));
            Spotlist.Add(new Spot("2blockV", "33", 300.0, 599.0, 17));
        }

        /// <summary>
        /// Searches only the nr category, so "1" yields the single number at (124, 116) and not the
        /// 2blockH or 2blockV entries also named "1". A name with no match, such as "37" or "col1",
        /// gives null through FirstOrDefault.
        /// </summary>
        public Spot ReturnSpotByNumber(string numberToSearch)
        {
            try
            {
                // The catch also turns a failure into null, for example when Spotlist is null on
                // an entry Spot and Where throws.
                return Spotlist.Where(spot => (spot.CatName == "nr") && (spot.Name == numberToSearch)).FirstOrDefault();
            }
            catch (Exception)
            {return null;}

        }
    }

}
