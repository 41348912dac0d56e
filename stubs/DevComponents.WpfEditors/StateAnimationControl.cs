// Stand-in for the vendor's state transition animator (not served by any registry), written from
// its callers (ClientControls' ContractSummaryContainer): StartStateTransition takes a picture of
// the content, the caller changes the content, and AnimateStateTransition fades the picture out
// over the new state.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace DevComponents.WpfEditors
{
    public enum eStateAnimationType
    {
        None,
        All
    }

    public class StateAnimationControl : ContentControl
    {
        public static readonly DependencyProperty AnimationTypeProperty =
            DependencyProperty.Register("AnimationType", typeof(eStateAnimationType), typeof(StateAnimationControl), new FrameworkPropertyMetadata(eStateAnimationType.None));

        private readonly Image _Snapshot = new Image { Stretch = Stretch.None, IsHitTestVisible = false };

        public StateAnimationControl()
        {
            AddVisualChild(_Snapshot);
        }

        /// <summary>The kind of transition AnimateStateTransition plays; None shows the new state at once.</summary>
        public eStateAnimationType AnimationType
        {
            get { return (eStateAnimationType)GetValue(AnimationTypeProperty); }
            set { SetValue(AnimationTypeProperty, value); }
        }

        /// <summary>Takes the picture of the current state that the transition starts from.</summary>
        public void StartStateTransition()
        {
            _Snapshot.BeginAnimation(OpacityProperty, null);
            _Snapshot.Source = null;
            if (ActualWidth < 1 || ActualHeight < 1)
                return;
            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)Math.Ceiling(ActualWidth), (int)Math.Ceiling(ActualHeight), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(this);
            _Snapshot.Source = bitmap;
            _Snapshot.Opacity = 1;
        }

        /// <summary>Plays the transition from the picture to the current state.</summary>
        public void AnimateStateTransition()
        {
            if (_Snapshot.Source == null)
                return;
            if (AnimationType == eStateAnimationType.None)
            {
                _Snapshot.Source = null;
                return;
            }
            DoubleAnimation fade = new DoubleAnimation(1, 0, TimeSpan.FromMilliseconds(300));
            fade.Completed += (s, e) => _Snapshot.Source = null;
            _Snapshot.BeginAnimation(OpacityProperty, fade);
        }

        protected override int VisualChildrenCount
        {
            get { return base.VisualChildrenCount + 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return index == base.VisualChildrenCount ? _Snapshot : base.GetVisualChild(index);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _Snapshot.Measure(constraint);
            return base.MeasureOverride(constraint);
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            _Snapshot.Arrange(new Rect(arrangeBounds));
            return base.ArrangeOverride(arrangeBounds);
        }
    }
}
