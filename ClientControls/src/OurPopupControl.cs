/*
 * Extends the WPF Popup so that it always hosts a PopupContainer as its Child and exposes its own
 * dependency properties for content, placement, animation, open/close behaviour and container
 * look. The constructor builds the container and ties its Content, Opacity and PopupDisplayStyle
 * to this control in both directions, and pushes the background one way into it. Property-changed
 * callbacks map the custom Mode, PopupPlacement and PopupAnimation values onto the base Popup's
 * StaysOpen, Placement and PopupAnimation. On opening, the control may ask the container to
 * compute its placement and may play a bounce animation. In Hover mode a one-shot timer closes the
 * popup once the mouse has left.
 */
using System;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Data;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.Client.Controls.ClientControls.Helpers;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Both the hiding of base members with new and the callbacks depend on every placement,
    /// animation and mode change going through this class's own properties.
    /// </summary>
    public class OurPopupControl: Popup
    {
        /// <summary>
        /// Created once in the constructor and kept as Child. SetAnchorPosition and the Opened
        /// handler call into it.
        /// </summary>
        private PopupContainer _container;
        /// <summary>
        /// Exists only while a Hover-mode popup is open. A new timer is made on each open and
        /// released when AutoClose actually closes the popup.
        /// </summary>
        private System.Timers.Timer _closeTimer;
               
        /// <summary>
        /// Hides the base PopupAnimation so a Bounce value can exist. Its callback does not run for
        /// the default, so UpdateAnimation is reached only after an explicit change.
        /// </summary>
        public static readonly new DependencyProperty PopupAnimationProperty
            = DependencyProperty.Register("PopupAnimation"
                                , typeof(PopupAnimationType)
                                , typeof(OurPopupControl)
                                , new FrameworkPropertyMetadata(PopupAnimationType.Bounce, new PropertyChangedCallback(OnPopupAnimationChanged)));

        public new PopupAnimationType PopupAnimation
        {
            get { return (PopupAnimationType)GetValue(PopupAnimationProperty); }
            set { SetValue(PopupAnimationProperty, value); }
        }       

        private static void OnPopupAnimationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurPopupControl)d).OnPopupAnimationChanged(e);
        }

        protected virtual void OnPopupAnimationChanged(DependencyPropertyChangedEventArgs e)
        {
            UpdateAnimation();
        }

        /// <summary>
        /// Interval in milliseconds for the hover auto-close timer. It is read once at each open,
        /// so a change takes effect on the next open.
        /// </summary>
        public static readonly DependencyProperty PopupAutoCloseIntervalProperty
            = DependencyProperty.Register("PopupAutoCloseInterval"
                                , typeof(double)
                                , typeof(OurPopupControl)
                                , new FrameworkPropertyMetadata(750.0));
        
        public double PopupAutoCloseInterval
        {
            get { return (double)GetValue(PopupAutoCloseIntervalProperty); }
            set { SetValue(PopupAutoCloseIntervalProperty, value); }
        }

        public static readonly DependencyProperty PopupContainerBackgroundProperty
            = DependencyProperty.Register("PopupContainerBackground"
                                , typeof(System.Windows.Media.Brush)
                                , typeof(OurPopupControl)
                                , new FrameworkPropertyMetadata(Brushes.Black));

        public Brush PopupContainerBackground
        {
            get { return (Brush)GetValue(PopupContainerBackgroundProperty); }
            set { SetValue(PopupContainerBackgroundProperty, value); }
        }

        private static RoutedCommand _ShowPopupCommand = null;
        
        /// <summary>
        /// Created and bound at class level by the static constructor, so any OurPopupControl
        /// handles it without per-instance bindings.
        /// </summary>
        public static RoutedCommand ShowPopupCommand
        {
            get { return _ShowPopupCommand; }
        }

        /// <summary>
        /// Enables the command only when the routed target is an OurPopupControl. For other targets
        /// CanExecute is left unset.
        /// </summary>
        private static void OnQueryShowPopupCommand(object target, CanExecuteRoutedEventArgs args)
        {
            OurPopupControl popup = target as OurPopupControl;
            if (popup == null)
                return;

            args.CanExecute = true;
        }

        /// <summary>
        /// Routes execution to the virtual OnShowPopupCommandExecute, which toggles IsOpen.
        /// </summary>
        private static void OnExecuteShowPopupCommand(object target, ExecutedRoutedEventArgs args)
        {
            OurPopupControl popup = target as OurPopupControl;
            if (popup == null)
                return;

            popup.OnShowPopupCommandExecute(target, args);
        }

        /// <summary>
        /// Opens the popup only when it is closed and has no effect on an already open popup.
        /// </summary>
        protected virtual void OnShowPopupCommandCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            if (!IsOpen)
                IsOpen = true;
        }

        public static readonly DependencyProperty PopupContentProperty
            = DependencyProperty.Register("PopupContent"
                                , typeof(UIElement)
                                , typeof(OurPopupControl)
                                , new FrameworkPropertyMetadata(null));

        public UIElement PopupContent
        {
            get { return (UIElement)GetValue(PopupContentProperty); }
            set { SetValue(PopupContentProperty, value); }
        }

        /// <summary>
        /// The default Manual value does not fire OnModeChanged, so the constructor calls
        /// SetupManualMode itself.
        /// </summary>
        public static readonly DependencyProperty ModeProperty
            = DependencyProperty.Register("Mode"
                                , typeof(PopupMode)
                                , typeof(OurPopupControl)
                                , new FrameworkPropertyMetadata(PopupMode.Manual, new PropertyChangedCallback(OnModeChanged)));
        
        public PopupMode Mode
        {
            get { return (PopupMode)GetValue(ModeProperty); }
            set { SetValue(ModeProperty, value); }
        }
        
        private static void OnModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurPopupControl)d).OnModeChanged(e);
        }
        
        /// <summary>
        /// Reads the new Mode from the property rather than from e.NewValue. Any enum value without
        /// a case throws NotImplementedException.
        /// </summary>
        protected virtual void OnModeChanged(DependencyPropertyChangedEventArgs e)
        {
            switch (Mode)
            {
                case PopupMode.Manual:
                    SetupManualMode();
                    break;
                case PopupMode.Hover:
                    SetupHoverMode();
                    break;
                case PopupMode.StayOpen:
                    SetupStayOpenMode();
                    break;
                default:
                    throw new NotImplementedException();
            }
        }
                
        /// <summary>
        /// Auto falls back to Top in SetAnchorPosition. The real position is then worked out by the
        /// container when the popup opens.
        /// </summary>
        public static readonly DependencyProperty PopupPlacementProperty
            = DependencyProperty.Register("PopupPlacement"
                                , typeof(PopupPlacementPosition)
                                , typeof(OurPopupControl)
                                , new FrameworkPropertyMetadata(PopupPlacementPosition.Top, new PropertyChangedCallback(OnPopupPlacementChanged)));

        public PopupPlacementPosition PopupPlacement
        {
            get { return (PopupPlacementPosition)GetValue(PopupPlacementProperty); }
            set { SetValue(PopupPlacementProperty, value); }
        }
        
        private static void OnPopupPlacementChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurPopupControl)d).OnPopupPlacementChanged(e);
        }

        protected virtual void OnPopupPlacementChanged(DependencyPropertyChangedEventArgs e)
        {
            SetAnchorPosition(PopupPlacement);
        }
        
        /// <summary>
        /// Forwards the new value to the base PlacementTarget. A value that is not a UIElement
        /// would fail the cast in SetPlacementTarget.
        /// </summary>
        public static readonly DependencyProperty PopupPlacementTargetProperty
            = DependencyProperty.Register("PopupPlacementTarget"
                                , typeof(UIElement)
                                , typeof(OurPopupControl)
                                , new FrameworkPropertyMetadata(null, new PropertyChangedCallback(PopupPlacementTargetChanged)));

        public UIElement PopupPlacementTarget
        {
            get { return (UIElement)GetValue(PopupPlacementTargetProperty); }
            set { SetValue(PopupPlacementTargetProperty, value); }
        }

        private static void PopupPlacementTargetChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((OurPopupControl)d).OnPopupPlacementTargetChanged(e);
        }

        protected virtual void OnPopupPlacementTargetChanged(DependencyPropertyChangedEventArgs e)
        {
            SetPlacementTarget(e.NewValue);
        }

        /// <summary>
        /// Hides the base Placement from the editor. This auto-property stores its own value and
        /// never reaches base.Placement, which only SetAnchorPosition writes.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public new PlacementMode Placement
        { get; set; }

        /// <summary>
        /// When false, AutoClose keeps restarting the timer instead of closing.
        /// </summary>
        public static readonly DependencyProperty CanCloseProperty
           = DependencyProperty.Register("CanClose"
                               , typeof(bool)
                               , typeof(OurPopupControl)
                               , new FrameworkPropertyMetadata(true));
        
        public bool CanClose
        {
            get { return (bool)GetValue(CanCloseProperty); }
            set { SetValue(CanCloseProperty, value); }
        }
        
        /// <summary>
        /// Bound two-way to the container's PopupDisplayStyle in CreateAndBindPopupContainer.
        /// </summary>
        public static readonly DependencyProperty PopupContainerStyleProperty
           = DependencyProperty.Register("PopupContainerStyle"
                               , typeof(PopupDisplayStyle)
                               , typeof(OurPopupControl)
                               , new FrameworkPropertyMetadata(PopupDisplayStyle.Standard));

        public PopupDisplayStyle PopupContainerStyle
        {
            get { return (PopupDisplayStyle)GetValue(PopupContainerStyleProperty); }
            set { SetValue(PopupContainerStyleProperty, value); }
        }      
        
        /// <summary>
        /// Runs once per type, before any instance exists, so ShowPopupCommand is never null for
        /// callers after the class is loaded.
        /// </summary>
        static OurPopupControl()
        {
            _ShowPopupCommand = new RoutedCommand("ShowPopup", typeof(OurPopupControl));
            CommandManager.RegisterClassCommandBinding(typeof(OurPopupControl), new CommandBinding(ShowPopupCommand, new ExecutedRoutedEventHandler(OnExecuteShowPopupCommand), new CanExecuteRoutedEventHandler(OnQueryShowPopupCommand)));
        }
        
        /// <summary>
        /// Flips IsOpen, so running the command on an open popup closes it.
        /// </summary>
        protected virtual void OnShowPopupCommandExecute(object target, ExecutedRoutedEventArgs args)
        {
            IsOpen = !IsOpen;
        }
        
        /// <summary>
        /// The order matters: the container must be Child before SetAnchorPosition, so that its
        /// SetDefaultBasePlacement is called for the initial Top placement.
        /// </summary>
        public OurPopupControl()
        {
            CreateAndBindPopupContainer();
            Opened += new EventHandler(OurPopupControl_Opened);
            SetupManualMode();
            SetAnchorPosition(PopupPlacement);
        }

        ~OurPopupControl()
        {
            
        }
      
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread. Dispatcher.Invoke moves
        /// AutoClose onto the UI thread, because IsOpen, CanClose and IsMouseOver belong to the
        /// dispatcher's thread.
        /// </summary>
        private void CloseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(new Action(() => 
            {
                AutoClose();
            }));
        }

        /// <summary>
        /// Runs when the base class raises Opened. This happens inside OnOpened before the hover
        /// timer starts.
        /// </summary>
        private void OurPopupControl_Opened(object sender, EventArgs e)
        {
            // Only Auto placement asks the container to compute its position. Fixed placements
            // were already applied by SetAnchorPosition.
            if(this.PopupPlacement == PopupPlacementPosition.Auto)
                _container.CalculatePopupBasePlacement();
            
            // Bounce has no base Popup equivalent (UpdateAnimation sets None for it), so it is
            // played here on the Child instead.
            if (this.PopupAnimation == PopupAnimationType.Bounce)
                BounceAnimation.Play(this.Child);
        }

        protected override void OnOpened(EventArgs e)
        {
            base.OnOpened(e);

            // Manual and StayOpen popups never get a timer. They close through StaysOpen or
            // explicit IsOpen changes.
            if (Mode == PopupMode.Hover)
            {
                _closeTimer = new System.Timers.Timer(PopupAutoCloseInterval);
                // One-shot timer: AutoClose restarts it when the popup must stay open, which gives
                // a check every interval. With 750 ms, the mouse over the popup at 750 ms restarts
                // it, and the mouse gone at 1500 ms closes it.
                _closeTimer.AutoReset = false;
                _closeTimer.Elapsed += new ElapsedEventHandler(CloseTimer_Elapsed);
                _closeTimer.Start();
            }
        }

        private void AutoClose()
        {
            // Closes only if closing is allowed and the pointer is not over the popup. Otherwise
            // it waits one more interval.
            if (CanClose && !IsMouseOver)
            {
                IsOpen = false;
                // Detaching the handler and dropping the reference lets the next open create a new
                // timer without a leftover subscription.
                if (_closeTimer != null)
                {
                    _closeTimer.Elapsed -= new ElapsedEventHandler(CloseTimer_Elapsed);
                    _closeTimer = null;
                }
            }
            else
            {
                _closeTimer.Start();
            }
        }

        private void CreateAndBindPopupContainer()
        {
            _container = new PopupContainer();

            // Two-way binding, so setting PopupContent on this control writes the container's
            // Content and the reverse.
            Binding contentBinding = new Binding("Content");
            contentBinding.Source = _container;
            contentBinding.Mode = BindingMode.TwoWay;
            SetBinding(PopupContentProperty, contentBinding);

            // Ties this control's Opacity to the container's in both directions.
            Binding opacityBinding = new Binding("Opacity");
            opacityBinding.Source = _container;
            opacityBinding.Mode = BindingMode.TwoWay;
            SetBinding(OpacityProperty, opacityBinding);

            Binding containerStyleBinding = new Binding("PopupDisplayStyle");
            containerStyleBinding.Source = _container;
            containerStyleBinding.Mode = BindingMode.TwoWay;
            SetBinding(PopupContainerStyleProperty, containerStyleBinding);
            
            // One-way from this control to the container, so the container's Background follows
            // PopupContainerBackground and is not written back.
            Binding popupContainerBackgroundBinding = new Binding("PopupContainerBackground");
            popupContainerBackgroundBinding.Source = this;
            popupContainerBackgroundBinding.Mode = BindingMode.OneWay;
            _container.SetBinding(PopupContainer.BackgroundProperty, popupContainerBackgroundBinding);

            // *** NOTE:  Child stuff comes AFTER bindings!!! ***
            Child = _container;
        }
        
        /// <summary>
        /// StaysOpen true stops the base Popup closing on an outside click. The timer in OnOpened
        /// handles closing instead.
        /// </summary>
        private void SetupHoverMode()
        {
            AllowsTransparency = true;
            StaysOpen = true;
        }
        
        /// <summary>
        /// StaysOpen false lets the base Popup close itself when focus or a mouse click goes
        /// elsewhere.
        /// </summary>
        private void SetupManualMode()
        {
            AllowsTransparency = true;
            StaysOpen = false;
        }
        
        /// <summary>
        /// Same settings as hover mode but without any timer, so the popup closes only when IsOpen
        /// is set false.
        /// </summary>
        private void SetupStayOpenMode()
        {
            AllowsTransparency = true;
            StaysOpen = true;
        }
               
        private void UpdateAnimation()
        {
            // Fade, Scroll and Slide map one to one onto the base animation. Bounce and any other
            // value turn the base animation off.
            PopupAnimationType animation = PopupAnimation;
            if (animation == PopupAnimationType.Fade)
                base.PopupAnimation = System.Windows.Controls.Primitives.PopupAnimation.Fade;
            else if (animation == PopupAnimationType.Scroll)
                base.PopupAnimation = System.Windows.Controls.Primitives.PopupAnimation.Scroll;
            else if (animation == PopupAnimationType.Slide)
                base.PopupAnimation = System.Windows.Controls.Primitives.PopupAnimation.Slide;
            else
                base.PopupAnimation = System.Windows.Controls.Primitives.PopupAnimation.None;
        }

        internal void SetPlacementTarget(object element)
        {
            // A null value passes the cast and clears the base PlacementTarget.
            this.PlacementTarget = (UIElement)element;
        }
        /// <summary>
        /// Maps the custom placement onto the base PlacementMode. Auto and any unlisted value use
        /// Top.
        /// </summary>
        internal void SetAnchorPosition(PopupPlacementPosition placement)
        {
            switch (placement)
            {
                case PopupPlacementPosition.Left:
                    base.Placement = PlacementMode.Left;
                    break;
                case PopupPlacementPosition.Top:
                    base.Placement = PlacementMode.Top;
                    break;
                case PopupPlacementPosition.Right:
                    base.Placement = PlacementMode.Right;
                    break;
                case PopupPlacementPosition.Bottom:
                    base.Placement = PlacementMode.Bottom;
                    break;               
                default:
                    base.Placement = PlacementMode.Top;
                    break;
            }

            // Resets the container's own base placement after each anchor change. This is skipped
            // only if Child has been replaced by something other than a PopupContainer.
            if (this.Child != null && this.Child is PopupContainer)
            {
                ((this.Child as PopupContainer)).SetDefaultBasePlacement();
            }
        }

    }
}
