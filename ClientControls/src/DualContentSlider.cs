using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Shows two contents side by side with a splitter between them that slides the border.
    /// </summary>
    public class DualContentSlider : Grid
    {
        public static readonly DependencyProperty ContentLeftProperty = DependencyProperty.Register("ContentLeft", typeof(object), typeof(DualContentSlider), new FrameworkPropertyMetadata(null, OnContentChanged));
        public static readonly DependencyProperty ContentRightProperty = DependencyProperty.Register("ContentRight", typeof(object), typeof(DualContentSlider), new FrameworkPropertyMetadata(null, OnContentChanged));

        private readonly ContentPresenter _left = new ContentPresenter();
        private readonly ContentPresenter _right = new ContentPresenter();

        public DualContentSlider()
        {
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            ColumnDefinitions.Add(new ColumnDefinition());

            var splitter = new GridSplitter { Width = 4, HorizontalAlignment = HorizontalAlignment.Stretch, ResizeBehavior = GridResizeBehavior.PreviousAndNext };
            SetColumn(splitter, 1);
            SetColumn(_right, 2);
            Children.Add(_left);
            Children.Add(splitter);
            Children.Add(_right);
        }

        public object ContentLeft
        {
            get { return GetValue(ContentLeftProperty); }
            set { SetValue(ContentLeftProperty, value); }
        }

        public object ContentRight
        {
            get { return GetValue(ContentRightProperty); }
            set { SetValue(ContentRightProperty, value); }
        }

        private static void OnContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var slider = (DualContentSlider)d;
            slider._left.Content = slider.ContentLeft;
            slider._right.Content = slider.ContentRight;
        }
    }
}
