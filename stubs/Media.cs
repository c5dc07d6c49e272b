// Stand-in for Silverlight for Windows Phone 7.1: brushes, transforms, shapes and storyboards that
// the app and its views name. Nothing is drawn or animated: a storyboard completes as it begins.
using System;
using System.Collections.Generic;

namespace System.Windows.Media
{
    public struct Color
    {
        /// <summary>
        /// A, R, G and B are public fields here, while Silverlight's Color exposes them as
        /// properties.
        /// </summary>
        public byte A, R, G, B;
        public static Color FromArgb(byte a, byte r, byte g, byte b) => new Color { A = a, R = r, G = g, B = b };
    }

    public static class Colors
    {
        public static Color White => Color.FromArgb(255, 255, 255, 255);
        public static Color Gray => Color.FromArgb(255, 128, 128, 128);
        public static Color Red => Color.FromArgb(255, 255, 0, 0);
        public static Color Green => Color.FromArgb(255, 0, 128, 0);
        public static Color Orange => Color.FromArgb(255, 255, 165, 0);
    }

    public class Brush : DependencyObject { }
    public class GradientBrush : Brush { }
    public class LinearGradientBrush : GradientBrush { }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush() { }
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
    }

    public class Transform : DependencyObject { }
    public class CompositeTransform : Transform { }

    public class TranslateTransform : Transform
    {
        public double X { get; set; }
        public double Y { get; set; }
    }
}

namespace System.Windows.Media.Animation
{
    public class Timeline : DependencyObject
    {
        public TimeSpan Duration { get; set; }
    }

    public class DoubleAnimation : Timeline { public double? To { get; set; } }
    public class PointAnimation : Timeline { public Point? To { get; set; } }

    public class Storyboard : Timeline
    {
        public List<Timeline> Children { get; } = new List<Timeline>();
        public event EventHandler Completed;

        public void Begin() { Completed?.Invoke(this, EventArgs.Empty); }

        /// <summary>
        /// SetTarget and SetTargetProperty drop their arguments in this stub, while Silverlight
        /// records the target and property on the timeline so that Begin can animate them.
        /// </summary>
        public static void SetTarget(Timeline timeline, DependencyObject target) { }
        public static void SetTargetProperty(Timeline timeline, PropertyPath path) { }
    }
}

namespace System.Windows.Shapes
{
    using System.Windows.Media;

    public class Shape : FrameworkElement
    {
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
    }

    public class Ellipse : Shape { }
    public class Rectangle : Shape { }
    public class Path : Shape { }
}
