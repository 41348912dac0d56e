/*
 * Builds an animated highlight brush for a progress bar from a fill brush, a width and a height
 * supplied by a multi-binding. A rectangle of the fill brush, one width wide, is drawn just left
 * of a viewbox that spans minus width to plus width. A translate transform on the brush slides the
 * rectangle right by twice the width, so it crosses the visible area and leaves, and the cycle
 * repeats forever. Missing, mistyped or non-positive inputs yield null, and the conversion is
 * one-way.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Dorvolor.DataTypes.Converters {
    public class ProgressBarHighlightConverter:IMultiValueConverter {

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            var doubleType = typeof(double);
            
            // Exactly three values are expected, in the order brush, width, height, and width and
            // height must be boxed doubles.
            if (values == null || values.Length != 3 ||
                values[0] == null || values[1] == null || values[2] == null ||
                !typeof(Brush).IsAssignableFrom(values[0].GetType()) ||
                !doubleType.IsAssignableFrom(values[1].GetType()) ||
                !doubleType.IsAssignableFrom(values[2].GetType())
            ) return null;
            
            var brush = (System.Windows.Media.Brush)values[0];

            Double width = (Double)values[1];
            Double height = (Double)values[2];

            //invalid width or height case
            if ( width <= 0  || Double.IsInfinity(width) || Double.IsNaN(width) ||
                height <= 0 || Double.IsInfinity(height) || Double.IsNaN(height))
                    return null;

            DrawingBrush drawbrush = new DrawingBrush();
            double twiceWidth = width * 2;
            Rect absoluteViewbox = new Rect(-width, 0.0, twiceWidth, height);
            drawbrush.Viewport = drawbrush.Viewbox = absoluteViewbox;
            drawbrush.ViewboxUnits = drawbrush.ViewportUnits = BrushMappingMode.Absolute;
            drawbrush.TileMode = TileMode.None;
            drawbrush.Stretch = Stretch.None;

            DrawingGroup drawingGroup = new DrawingGroup();
            DrawingContext drawingContext = drawingGroup.Open();
            drawingContext.DrawRectangle(brush, null, new Rect(-width, 0, width, height));
            // The sweep moves at 200 units per second. Width 100 gives twiceWidth 200 and a
            // one-second sweep, followed by a one-second pause, because the total duration adds
            // the delay and the last key frame holds its value.
            TimeSpan animationDuration = TimeSpan.FromSeconds(twiceWidth / 200.0);
            TimeSpan animationDelay = TimeSpan.FromSeconds(1.0);
            DoubleAnimationUsingKeyFrames DoubleAnimation = new DoubleAnimationUsingKeyFrames() { BeginTime = new TimeSpan?(TimeSpan.Zero), Duration = new Duration(animationDuration + animationDelay), RepeatBehavior = RepeatBehavior.Forever };
            DoubleAnimation.KeyFrames.Add(new LinearDoubleKeyFrame(twiceWidth, KeyTime.FromTimeSpan(animationDuration)));
            TranslateTransform translateTransform = new TranslateTransform();
            translateTransform.BeginAnimation(TranslateTransform.XProperty, DoubleAnimation);
            drawbrush.Transform = translateTransform;
            // The DrawingGroup's content is committed only when the context is closed, so it is
            // closed before the group is assigned to the brush.
            drawingContext.Close();
            drawbrush.Drawing = drawingGroup;
            return drawbrush;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
            return null;
        }
    }
}
