/*
 * A content control that can report zero desired width, height or both to its parent, yet still
 * measures its content against the full arranged size. The content can then fill space the parent
 * never reserved for it. Two bool dependency properties, both false by default, choose which
 * dimensions are hidden.
 */
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
  public class NonMeasuredContentControl : ContentControl
  {
    public static readonly DependencyProperty MeasureIgnoresDesiredHeightProperty = DependencyProperty.Register(
      "MeasureIgnoresDesiredHeight",
      typeof (bool),
      typeof (NonMeasuredContentControl),
      new FrameworkPropertyMetadata(false, OnMeasureIgnoresDesiredHeightChanged));

    public static readonly DependencyProperty MeasureIgnoresDesiredWidthProperty = DependencyProperty.Register(
      "MeasureIgnoresDesiredWidth",
      typeof (bool),
      typeof (NonMeasuredContentControl),
      new FrameworkPropertyMetadata(false, OnMeasureIgnoresDesiredWidthChanged));

    public bool MeasureIgnoresDesiredHeight
    {
      get { return (bool) GetValue(MeasureIgnoresDesiredHeightProperty); }
      set { SetValue(MeasureIgnoresDesiredHeightProperty, value); }
    }


    private static void OnMeasureIgnoresDesiredHeightChanged(DependencyObject d,
                                                             DependencyPropertyChangedEventArgs
                                                               e)
    {
      ((NonMeasuredContentControl) d).OnMeasureIgnoresDesiredHeightChanged(e);
    }


    protected virtual void OnMeasureIgnoresDesiredHeightChanged(DependencyPropertyChangedEventArgs e)
    {
      InvalidateVisual();
    }


    public bool MeasureIgnoresDesiredWidth
    {
      get { return (bool) GetValue(MeasureIgnoresDesiredWidthProperty); }
      set { SetValue(MeasureIgnoresDesiredWidthProperty, value); }
    }


    private static void OnMeasureIgnoresDesiredWidthChanged(DependencyObject d,
                                                            DependencyPropertyChangedEventArgs
                                                              e)
    {
      ((NonMeasuredContentControl) d).OnMeasureIgnoresDesiredWidthChanged(e);
    }


    protected virtual void OnMeasureIgnoresDesiredWidthChanged(DependencyPropertyChangedEventArgs e)
    {
      InvalidateVisual();
    }

    protected override Size ArrangeOverride(Size arrangeBounds)
    {
      var contentElement = Content as FrameworkElement;
      if (contentElement != null)
      {
        // Remeasures the content against the final arranged size, because its desired size was
        // computed under the measure constraint while this control may have reported zero. The
        // content can then size itself to the space it is actually given before the base arrange
        // runs.
        contentElement.Measure(arrangeBounds);
      }
      return base.ArrangeOverride(arrangeBounds);
    }

    protected override Size MeasureOverride(Size constraint)
    {
      // The base measure always runs first, so the content is measured even when its size is then
      // discarded.
      Size actual = base.MeasureOverride(constraint);
      // Example: content wanting 200x50 yields 0x0 with both flags set, 0x50 with only width
      // ignored, 200x0 with only height ignored, and 200x50 with neither.
      if (MeasureIgnoresDesiredHeight && MeasureIgnoresDesiredWidth)
        return new Size();
      if (MeasureIgnoresDesiredWidth)
        return new Size(0, actual.Height);
      if (MeasureIgnoresDesiredHeight)
        return new Size(actual.Width, 0);
      return actual;
    }
  }
}
