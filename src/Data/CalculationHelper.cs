/*
 * Stateless helpers for the game's maths: picking the spot with the smallest difference, drawing
 * random integers, placing and turning an element for a picked position, and parsing hex colours.
 * GetTranslate and getRotate scale the pick by the same factor, so a position and its rotation
 * stay in step for the same pick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Serialization;

namespace RalvoRix.Data
{
    public class CalculationHelper
    {
        public CalculationHelper()
        {
        }

        /// <summary>
        /// Sorts ascending by Difference and takes the first; ties keep list order because OrderBy
        /// is stable, and an empty list gives the default value.
        /// </summary>
        public Spot FindClosest(List<Spot> spots)
        {
            return spots.OrderBy(spot => spot.Difference).FirstOrDefault();
        }

        /// <summary>
        /// Function to create a random number within a range.
        /// </summary>
        /// <param name="min">Minimal value</param>
        /// <param name="max">Maximum value</param>
        /// <returns></returns>
        public double RandomNumber(int min, int max)
        {
            Random randomNumber = new Random();
            // The upper bound of Next is exclusive, so RandomNumber(0, 37) returns 0 to 36 as a
            // double.
            return randomNumber.Next(min, max);
        }

        public TranslateTransform GetTranslate(double randomPicked)
        {
            // The factor equals 360 / 37 and turns the pick into degrees; pick 10 becomes about
            // 97.3.
            randomPicked = randomPicked * 9.72972972972973;

            double a = 0.0, b = 116.0;

            // The added 2 is in radians, about 114.6 degrees; rad1 and rad2 are equal, so the
            // result lies on a circle of radius 116 around the origin.
            double rad1 = ((randomPicked * Math.PI) / 180) + 2;
            double rad2 = ((randomPicked * Math.PI) / 180) + 2;
            double x = a + b * (Math.Cos(rad1));
            double y = a + b * (Math.Sin(rad2));

            return new TranslateTransform() { X = Convert.ToInt32(x), Y = Convert.ToInt32(y) };
        }

        public double getRotate(double randomPicked)
        {
            double picked = randomPicked * 9.72972972972973;
            // Counts back from 170 degrees: pick 0 gives 170, and pick 10 gives about 72.7.
            double target = 180 - 10;

            double rotate = target - picked;
            return rotate;
        }

        /// <summary>
        /// Expects eight hex digits in alpha, red, green, blue order after any '#' is removed;
        /// "#FF102030" gives 255, 16, 32, 48, and fewer than eight digits make Substring throw.
        /// </summary>
        public Color GetColorFromHexString(string s)
        {
            s = s.Replace("#", "");

            byte a = Convert.ToByte(s.Substring(0, 2), 16);
            byte r = Convert.ToByte(s.Substring(2, 2), 16);
            byte g = Convert.ToByte(s.Substring(4, 2), 16);
            byte b = Convert.ToByte(s.Substring(6, 2), 16);

            return Color.FromArgb(a, r, g, b);
        }
    }
}
