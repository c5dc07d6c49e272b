/*
 * Builds the coin shapes placed on a canvas: an ellipse with a white two-pixel outline and the
 * given gradient fill, whose top-left corner sits 20 pixels up and left of the given point.
 */
using System;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;

namespace RalvoRix.Data
{
    public class UIElementHelper
    {
        public UIElementHelper()
        {
        }

        public Ellipse MakeCoinEllipse(int width, int height, double asX, double asY, GradientBrush fillBrush)
        {
            Ellipse newCoin;

            newCoin = new Ellipse()
            {
                Width = width,
                Height = height,
                Fill = fillBrush,
                StrokeThickness = 2,
                Stroke = new SolidColorBrush(Colors.White),
                Visibility = Visibility.Visible
            };

            // The fixed 20-pixel offset centres the coin on the point only when it is 40 by 40;
            // other sizes land off centre.
            Canvas.SetTop(newCoin, (Convert.ToInt32(asY) - 20));
            Canvas.SetLeft(newCoin, (Convert.ToInt32(asX) - 20));

            return newCoin;
        }
    }
}
