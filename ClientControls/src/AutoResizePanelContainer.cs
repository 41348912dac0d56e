/*
 * Arranges AutoResizePanel children on a templated Canvas inside a ScrollViewer in one of two
 * modes. Normal mode is an evenly sized grid; Expanded mode shows one large panel beside a strip
 * of collapsed panels on the side chosen by CollaspedAlignment. Panels added before the template
 * is applied wait in ItemsContainer, and the first SetupContainer run after OnApplyTemplate moves
 * them onto the canvas. Property changes, scroll viewer size changes, panel additions and
 * removals, expand requests and finished drags all funnel into SetupContainer, which picks the
 * effective mode and hands off to a layout method that ends in PlacePanel calls. In Normal mode a
 * panel can be dragged: a translucent overlay follows the pointer, and on release FindPosition
 * renumbers the panels' Position values before the grid is rebuilt.
 */
using Dorvolor.DataTypes.Enumerations;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Dorvolor.Client.Controls.ClientControls
{
    /// <summary>
    /// Subclasses respond through the protected virtual On... hooks. The defaults for
    /// OnForceExpandedModeChanged, OnLayoutModeChanged and OnSuspendLayoutUpdateChanged call
    /// SetupContainer, so an override that skips the base call also stops the re-layout for that
    /// property.
    /// </summary>
    public abstract class AutoResizePanelContainer : Control
    {
        /// <summary>
        /// Template part names looked up in OnApplyTemplate. A missing scroll viewer throws there,
        /// and every layout method assumes the canvas was found as well.
        /// </summary>
        private const string CanvasName = "PART_Canvas";
        private const string ScrollName = "PART_Scroll";

        /// <summary>
        /// True from a successful DragStarted until DragFinished. While it is set, PlacePanel skips
        /// animation so panels snap into place.
        /// </summary>
        bool _isDragging;
        /// <summary>
        /// Set when a panel reports a press through its DragStarted event and cleared on left
        /// button up, so a drag can only begin between those two events.
        /// </summary>
        bool _isDown;
        /// <summary>
        /// Set in the constructor and cleared in OnApplyTemplate. While true, SetupContainer does
        /// nothing, since the canvas and scroll viewer are not yet known.
        /// </summary>
        bool _isInitializing;
        /// <summary>
        /// Panel pressed last; DragStarted, DragFinished and FindPosition all read it.
        /// </summary>
        AutoResizePanel _dragSource;

        private Canvas _canvas;
        /// <summary>
        /// Label painted with a VisualBrush of the drag source. It is in the canvas only while a
        /// drag is in progress.
        /// </summary>
        private Label _overlay;
        /// <summary>
        /// Pointer position relative to the canvas at the press, used to measure the minimum drag
        /// distance.
        /// </summary>
        private Point _startPoint;
        private ScrollViewer scroll;
        /// <summary>
        /// Width given up for a vertical scroll bar when the Left or Right collapsed column is
        /// taller than the viewport.
        /// </summary>
        private double _scrollBarSize = 20;
        /// <summary>
        /// Gap used around the outer edge and between every pair of panels in all layouts.
        /// </summary>
        private double _margin = 8;
        private Size _previousViewPointSize;
        /// <summary>
        /// Canvas.Top and Canvas.Left of the drag source when the drag began. A cancelled drop
        /// computes the new Position from these instead of from the pointer.
        /// </summary>
        private double _dragSourceOrigTop;
        private double _dragSourceOrigLeft;

        #region Dependency Properties

        /// <summary>
        /// Side of the expanded panel on which collapsed panels are lined up; defaults to Right.
        /// </summary>
        public static readonly DependencyProperty CollaspedAlignmentProperty =
            DependencyProperty.Register("CollaspedAlignment",
                                        typeof(CollaspedPatientPanelAlignment),
                                        typeof(AutoResizePanelContainer),
                                        new FrameworkPropertyMetadata(CollaspedPatientPanelAlignment.Right,
                                                                      OnCollaspedAlignmentChanged));
        public CollaspedPatientPanelAlignment CollaspedAlignment
        {
            get
            {
                return (CollaspedPatientPanelAlignment)GetValue(CollaspedAlignmentProperty);
            }
            set
            {
                SetValue(CollaspedAlignmentProperty, value);
            }
        }
        /// <summary>
        /// Layout is redone before the virtual hook runs, so an override already sees panels in
        /// their new places.
        /// </summary>
        private static void OnCollaspedAlignmentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AutoResizePanelContainer basePanelContainer = (AutoResizePanelContainer)d;
            basePanelContainer.SetupContainer();
            basePanelContainer.OnCollaspedAlignmentChanged(e);
        }
        /// <summary>
        /// Defaults to Normal. SetupCanvasNormal, SetupCanvasExpanded, Panel_Expand and AddPanel
        /// write it themselves, and a write that changes the value re-enters SetupContainer through
        /// OnLayoutModeChanged. WPF only raises the callback when the value differs, so the nested
        /// pass settles once the mode matches.
        /// </summary>
        public static readonly DependencyProperty LayoutModeProperty =
            DependencyProperty.Register("LayoutMode",
                                        typeof(AutoResizePanelContainerLayoutModes),
                                        typeof(AutoResizePanelContainer),
                                        new FrameworkPropertyMetadata(AutoResizePanelContainerLayoutModes.Normal,
                                                                      OnLayoutModeChanged));
        public AutoResizePanelContainerLayoutModes LayoutMode
        {
            get
            {
                return (AutoResizePanelContainerLayoutModes)GetValue(LayoutModeProperty);
            }
            set
            {
                SetValue(LayoutModeProperty, value);
            }
        }
        private static void OnLayoutModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AutoResizePanelContainer basePanelContainer = (AutoResizePanelContainer)d;

            basePanelContainer.OnLayoutModeChanged(e);
        }
        /// <summary>
        /// Copied onto each panel when it is added or transferred. Changing it re-runs the layout
        /// but does not copy the new value onto panels already on the canvas.
        /// </summary>
        public static readonly DependencyProperty PanelMinWidthProperty =
            DependencyProperty.Register("PanelMinWidth",
                                        typeof(double),
                                        typeof(AutoResizePanelContainer),
                                        new FrameworkPropertyMetadata(200d,
                                                                      OnPanelMinWidthChanged));
        public double PanelMinWidth
        {
            get
            {
                return (double)GetValue(PanelMinWidthProperty);
            }
            set
            {
                SetValue(PanelMinWidthProperty, value);
            }
        }
        private static void OnPanelMinWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AutoResizePanelContainer basePanelContainer = (AutoResizePanelContainer)d;

            basePanelContainer.SetupContainer();
            basePanelContainer.OnPanelMinWidthChanged(e);
        }
        /// <summary>
        /// Also copied onto panels when they are added. Unlike PanelMinWidth, its change callback
        /// only calls the hook, so the layout is redone only if an override or a later event
        /// triggers SetupContainer.
        /// </summary>
        public static readonly DependencyProperty PanelMinHeightProperty =
            DependencyProperty.Register("PanelMinHeight",
                                        typeof(double),
                                        typeof(AutoResizePanelContainer),
                                        new FrameworkPropertyMetadata(250d,
                                                                      OnPanelMinHeightChanged));
        public double PanelMinHeight
        {
            get
            {
                return (double)GetValue(PanelMinHeightProperty);
            }
            set
            {
                SetValue(PanelMinHeightProperty, value);
            }
        }
        private static void OnPanelMinHeightChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AutoResizePanelContainer basePanelContainer = (AutoResizePanelContainer)d;

            basePanelContainer.OnPanelMinHeightChanged(e);
        }
        /// <summary>
        /// Width of every collapsed panel and of each slot in the collapsed strip. A change only
        /// calls the hook and does not re-run the layout by itself.
        /// </summary>
        public static readonly DependencyProperty CollapsedPanelWidthProperty =
            DependencyProperty.Register("CollapsedPanelWidth",
                                        typeof(double),
                                        typeof(AutoResizePanelContainer),
                                        new FrameworkPropertyMetadata(150d, 
                                                                      OnCollapsedPanelWidthChanged));
        public double CollapsedPanelWidth
        {
            get
            {
                return (double)GetValue(CollapsedPanelWidthProperty);
            }
            set
            {
                SetValue(CollapsedPanelWidthProperty, value);
            }
        }
        private static void OnCollapsedPanelWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AutoResizePanelContainer basePanelContainer = (AutoResizePanelContainer)d;

            basePanelContainer.OnCollapsedPanelWidthChanged(e);
        }
        /// <summary>
        /// Read-only to callers and set through SetExpandedPanel. Panel_Expand,
        /// SetupCanvasExpanded, SetupCanvasExpandedFull and RemovePanel write it. It becomes null
        /// when a panel collapses back to Normal or the expanded panel is removed.
        /// </summary>
        private static readonly DependencyPropertyKey ExpandedPanelPropertyKey =
            DependencyProperty.RegisterReadOnly("ExpandedPanel", 
                                                typeof(AutoResizePanel), 
                                                typeof(AutoResizePanelContainer), 
                                                new FrameworkPropertyMetadata(null, OnExpandedPanelChanged));
        public static readonly DependencyProperty ExpandedPanelProperty = ExpandedPanelPropertyKey.DependencyProperty;
        public AutoResizePanel ExpandedPanel
        {
            get
            {
                return (AutoResizePanel)GetValue(ExpandedPanelProperty);
            }
        }
        private void SetExpandedPanel(AutoResizePanel value)
        {
            SetValue(ExpandedPanelPropertyKey, value);
        }
        private static void OnExpandedPanelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AutoResizePanelContainer basePanelContainer = (AutoResizePanelContainer)d;
            basePanelContainer.OnExpandedPanelChanged(e);
        }
        /// <summary>
        /// Holding area for panels added before the template exists. SetupContainer empties it into
        /// the canvas whenever it has items.
        /// </summary>
        public static readonly DependencyProperty ItemsContainerProperty =
            DependencyProperty.Register("ItemsContainer",
                                        typeof(ItemsControl),
                                        typeof(AutoResizePanelContainer),
                                        new FrameworkPropertyMetadata(default(ItemsControl)));
        public ItemsControl ItemsContainer
        {
            get
            {
                return (ItemsControl)GetValue(ItemsContainerProperty);
            }
            set
            {
                SetValue(ItemsContainerProperty, value);
            }
        }
        /// <summary>
        /// While true, SetupContainer returns immediately, so several changes can be made without a
        /// layout pass for each. Switching it back to false runs one SetupContainer through
        /// OnSuspendLayoutUpdateChanged.
        /// </summary>
        public static readonly DependencyProperty SuspendLayoutUpdateProperty =
            DependencyProperty.Register("SuspendLayoutUpdate",
                                        typeof(bool),
                                        typeof(AutoResizePanelContainer),
                                        new FrameworkPropertyMetadata(default(bool),
                                                                      OnSuspendLayoutUpdateChanged));
        public bool SuspendLayoutUpdate
        {
            get
            {
                return (bool)GetValue(SuspendLayoutUpdateProperty);
            }
            set
            {
                SetValue(SuspendLayoutUpdateProperty, value);
            }
        }
        private static void OnSuspendLayoutUpdateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AutoResizePanelContainer basePanelContainer = (AutoResizePanelContainer)d;

            basePanelContainer.OnSuspendLayoutUpdateChanged(e);
        }
        /// <summary>
        /// When true, SetupContainer uses Expanded for any non-empty canvas, panels get
        /// CanExpandAndCollapse false, and Panel_Expand never returns to Normal.
        /// </summary>
        public static readonly DependencyProperty ForceExpandedModeProperty =
            DependencyProperty.Register("ForceExpandedMode",
                                        typeof(bool),
                                        typeof(AutoResizePanelContainer),
                                        new FrameworkPropertyMetadata(default(bool),
                                                                      OnForceExpandedModeChanged));
        public bool ForceExpandedMode
        {
            get
            {
                return (bool)GetValue(ForceExpandedModeProperty);
            }
            set
            {
                SetValue(ForceExpandedModeProperty, value);
            }
        }
        private static void OnForceExpandedModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            AutoResizePanelContainer basePanelContainer = (AutoResizePanelContainer)d;

            basePanelContainer.OnForceExpandedModeChanged(e);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Rebuilt on every read: items from ItemsContainer first, then canvas children, keeping
        /// only visible AutoResizePanel instances and skipping repeats. Loops that index
        /// ChildPanels repeatedly rebuild it each time. Because non-visible panels are left out,
        /// its Count can be lower than _canvas.Children.Count, which SetupContainer and
        /// SetupCanvasExpanded use for their own mode choices.
        /// </summary>
        public ReadOnlyCollection<AutoResizePanel> ChildPanels
        {
            get
            {
                List<AutoResizePanel> children = new List<AutoResizePanel>();

                if (ItemsContainer != null)
                {
                    foreach (var item in ItemsContainer.Items)
                    {
                        if ((item is AutoResizePanel) && (!children.Contains(item as AutoResizePanel)) && ((item as AutoResizePanel).Visibility == Visibility.Visible))
                    {
                    		children.Add(item as AutoResizePanel);
                    	}
                    }
                }

                if (_canvas != null)
                {
                    foreach (var item in _canvas.Children)
                    {
                        if ((item is AutoResizePanel) && (!children.Contains(item as AutoResizePanel)) && ((item as AutoResizePanel).Visibility == Visibility.Visible))
                    {
                        	children.Add(item as AutoResizePanel);
                    	}
                    }
                }

                return children.AsReadOnly();
            }
        }
        /// <summary>
        /// When true, PlacePanel moves panels with a 200 ms animation of Canvas.Left and
        /// Canvas.Top, except during a drag. Sizes are always set directly.
        /// </summary>
        public bool IsPanelsAnimated { get; set; }

        #endregion

        #region Protected

        protected virtual void OnCollapsedPanelWidthChanged(DependencyPropertyChangedEventArgs e)
        {}
        protected virtual void OnCollaspedAlignmentChanged(DependencyPropertyChangedEventArgs e)
        {}
        protected virtual void OnExpandedPanelChanged(DependencyPropertyChangedEventArgs e)
        {}
        protected virtual void OnForceExpandedModeChanged(DependencyPropertyChangedEventArgs e)
        {
            SetupContainer();
        }
        protected virtual void OnLayoutModeChanged(DependencyPropertyChangedEventArgs e)
        {
            SetupContainer();
        }
        protected virtual void OnPanelAdded(AutoResizePanel addedPanel)
        {}
        protected virtual void OnPanelMinHeightChanged(DependencyPropertyChangedEventArgs e)
        {}
        protected virtual void OnPanelMinWidthChanged(DependencyPropertyChangedEventArgs e)
        {}
        protected virtual void OnPanelRemoved(AutoResizePanel removedPanel)
        {}
        protected virtual void OnSetupContainerFinished()
        {}
        /// <summary>
        /// Only the change to false re-runs the layout; turning suspension on needs nothing more.
        /// </summary>
        protected virtual void OnSuspendLayoutUpdateChanged(DependencyPropertyChangedEventArgs e)
        {
            if (!SuspendLayoutUpdate)
            {
                SetupContainer();
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// ItemsContainer is created here so AddPanel has somewhere to store panels before the
        /// template is applied.
        /// </summary>
        public AutoResizePanelContainer()
        {
            ItemsContainer = new ItemsControl();
            _isInitializing = true;

            // hook up preview mouse event for doing layout drag-drop adjustment
            PreviewMouseLeftButtonUp += AutoResizePanelContainer_PreviewMouseLeftButtonUp;
            // Preview events are hooked on the container, so it sees mouse moves and button
            // releases before the panels inside it handle them.
            PreviewMouseMove += AutoResizePanelContainer_PreviewMouseMove;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Handler for a panel's Expand event. Example: in Normal mode, expanding panel A sets
        /// ExpandedPanel to A and LayoutMode to Expanded, whose change callback re-runs the layout.
        /// Expanding A again restores Normal, and expanding B while A is expanded switches
        /// ExpandedPanel to B.
        /// </summary>
        private void Panel_Expand(object sender, EventArgs e)
        {
            AutoResizePanel panel = sender as AutoResizePanel;

            if (panel == null)
            {
                return;
            }

            AutoResizePanelContainerLayoutModes currentMode = LayoutMode;
            // With ForceExpandedMode the panel is treated as already in Expanded mode, even if
            // LayoutMode still says Normal.
            if (ForceExpandedMode)
            {
                currentMode = AutoResizePanelContainerLayoutModes.Expanded;
            }
            switch (currentMode)
            {
                case AutoResizePanelContainerLayoutModes.Normal:
                    {
                        SetExpandedPanel(panel);

                        LayoutMode = AutoResizePanelContainerLayoutModes.Expanded;
                    }
                    break;
                case AutoResizePanelContainerLayoutModes.Expanded:
                    {
                        // Collapsing back is refused while ForceExpandedMode is on, so the same
                        // panel stays expanded.
                        if (object.ReferenceEquals(panel, ExpandedPanel) && (!ForceExpandedMode))
                        {
                            SetExpandedPanel(null);
                            LayoutMode = AutoResizePanelContainerLayoutModes.Normal;
                        }
                        else
                        {
                            SetExpandedPanel(panel);
                            // LayoutMode is already Expanded here, so its callback would not fire.
                            // The layout has to be run explicitly to show the newly expanded
                            // panel.
                            SetupContainer();
                        }
                    }
                    break;
                default:
                    {
                        return;
                    }
            }
        }

        /// <summary>
        /// With exactly one canvas child, the canvas is kept at least as large as the viewport and
        /// the minimum panel size. Only a growing viewport re-runs the layout here; a shrinking one
        /// is handled by scroll_SizeChanged.
        /// </summary>
        private void scroll_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (_canvas.Children.Count == 1)
            {
                _canvas.Width = Math.Max(PanelMinWidth, scroll.ViewportWidth);
                _canvas.Height = Math.Max(PanelMinHeight, scroll.ViewportHeight);
            }
            if ((e.ViewportHeightChange > 0) || (e.ViewportWidthChange > 0))
            {
                SetupContainer();
            }
        }
        /// <summary>
        /// Every size change of the scroll viewer redoes the whole layout.
        /// </summary>
        private void scroll_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SetupContainer();
            SetScrollBarVisibility();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Binds the template parts and their events, then lifts the initialization block and runs
        /// the first layout, which also moves any panels waiting in ItemsContainer.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _canvas = (Canvas)Template.FindName(CanvasName, this);
            scroll = (ScrollViewer)Template.FindName(ScrollName, this);

            if (scroll == null)
            {
                throw new InvalidOperationException("PART_Scroll missing from control template");
            }

            scroll.SizeChanged += scroll_SizeChanged;
            scroll.ScrollChanged += scroll_ScrollChanged;

            // Must be cleared before SetupContainer, which would otherwise return without doing
            // anything.
            _isInitializing = false;

            SetupContainer();
        }
        /// <summary>
        /// Central layout entry, which picks the effective mode from the canvas child count. No
        /// children gives Normal; ForceExpandedMode or exactly one child gives Expanded; otherwise
        /// LayoutMode is used and panels may expand and collapse. Example: three panels with
        /// LayoutMode Expanded and no forcing lay out as Expanded with CanExpandAndCollapse true on
        /// each.
        /// </summary>
        protected void SetupContainer()
        {
            if (_isInitializing || SuspendLayoutUpdate)
            {
                return;
            }

            // The transfer comes before the count checks so that waiting panels are counted.
            if ((ItemsContainer != null) && (ItemsContainer.Items.Count > 0))
            {
                // move panels from Items Container to panel container.
                TransferItemsFromItemsControl();
            }

            bool canExpand = false;
            AutoResizePanelContainerLayoutModes currentLayoutMode;

            if (_canvas.Children.Count == 0)
            {
                currentLayoutMode = AutoResizePanelContainerLayoutModes.Normal;
            }
            else if (ForceExpandedMode || (_canvas.Children.Count == 1))
            {
                currentLayoutMode = AutoResizePanelContainerLayoutModes.Expanded;
            }
            else
            {
                currentLayoutMode = LayoutMode;
                canExpand = true;
            }

            // Panels only offer expand and collapse when the container holds more than one child
            // and is not forced to Expanded.
            foreach (var panel in ChildPanels)
            {
                panel.CanExpandAndCollapse = canExpand;
            }

            switch (currentLayoutMode)
            {
                case AutoResizePanelContainerLayoutModes.Normal:
                    {
                        SetupCanvasNormal();
                    }
                    break;
                case AutoResizePanelContainerLayoutModes.Expanded:
                    {
                        SetupCanvasExpanded();
                    }
                    break;
            }

            // The hook runs even when a layout method returned early, such as for a zero-sized
            // viewport.
            OnSetupContainerFinished();
        }

        #region Animation

        /// <summary>
        /// Animates Canvas.Left and Canvas.Top over 200 ms from their current values. A value never
        /// set reads as NaN and is started from 0, so a new panel slides in from the canvas's
        /// top-left corner. Once finished, the animation holds the target value, which is why
        /// PlacePanel clears these animations before setting positions directly.
        /// </summary>
        private void AnimatePositionChange(AutoResizePanel panel,
                                           double left, double top)
        {
            DoubleAnimation animationLeft = new DoubleAnimation();
            double currentLeft = (double)panel.GetValue(Canvas.LeftProperty);

            if (double.IsNaN(currentLeft))
            {
                currentLeft = 0;
            }

            animationLeft.From = currentLeft;
            animationLeft.To = left;
            animationLeft.Duration = new Duration(TimeSpan.FromMilliseconds(200));
            panel.BeginAnimation(Canvas.LeftProperty, animationLeft);

            DoubleAnimation animationTop = new DoubleAnimation();
            double currentTop = (double)panel.GetValue(Canvas.TopProperty);

            if (double.IsNaN(currentTop))
            {
                currentTop = 0;
            }

            animationTop.From = currentTop;
            animationTop.To = top;
            animationTop.Duration = new Duration(TimeSpan.FromMilliseconds(200));
            panel.BeginAnimation(Canvas.TopProperty, animationTop);
        }
        /// <summary>
        /// Same pattern as AnimatePositionChange for Width and Height, starting from 0 when a size
        /// was never set.
        /// </summary>
        private void AnimateSizeChanged(AutoResizePanel panel, 
                                        double panelWidth, double panelHeight)
        {
            DoubleAnimation animationWidth = new DoubleAnimation();
            double currentWidth = (double)panel.GetValue(FrameworkElement.WidthProperty);

            if (double.IsNaN(currentWidth))
            {
                currentWidth = 0;
            }

            animationWidth.From = currentWidth;
            animationWidth.To = panelWidth;
            animationWidth.Duration = new Duration(TimeSpan.FromMilliseconds(200));
            panel.BeginAnimation(FrameworkElement.WidthProperty, animationWidth);

            DoubleAnimation animationHeight = new DoubleAnimation();
            double currentHeight = (double)panel.GetValue(FrameworkElement.HeightProperty);

            if (double.IsNaN(currentHeight))
            {
                currentHeight = 0;
            }

            animationHeight.From = currentHeight;
            animationHeight.To = panelHeight;
            animationHeight.Duration = new Duration(TimeSpan.FromMilliseconds(200));
            panel.BeginAnimation(FrameworkElement.HeightProperty, animationHeight);
        }

        #endregion

        #region Normal Mode Layout

        /// <summary>
        /// Chooses the grid for Normal mode and the size of each cell. Worked example with 5
        /// panels, a 1000 by 600 viewport, minimum size 200 by 250 and margin 8: 3 columns are
        /// chosen, giving 2 rows. 3 columns at minimum width need 632, which fits, so each width is
        /// (1000 - 32) / 3 = 322.67. 2 rows need 524, so each height is (600 - 24) / 2 = 288.
        /// </summary>
        private void CalculatePanelSize(Size viewportSize,
                                        out int numberOfRows, out int numberOfColumns, out Size panelSize)
        {
            numberOfColumns = FindOptimalNumberOfColumns(ChildPanels.Count, viewportSize.Width, viewportSize.Height);
            // Rows are the ceiling of panels divided by columns; 5 panels in 3 columns give 1 plus
            // 1 for the remainder.
            numberOfRows = (ChildPanels.Count / numberOfColumns);
            numberOfRows += ( ((ChildPanels.Count % numberOfColumns) == 0) ? (0) : (1) );

            int oldClolumnCount = numberOfColumns;
            // While the grid has empty cells and one column fewer would still hold every panel,
            // try fewer columns and keep the count if it fills the grid better. Example: 4 panels
            // in 3 columns give 2 rows with 2 empty cells. 2 columns of 2 rows hold all 4 and
            // raise the fill ratio from 4/6 to 4/4, so 2 columns are kept and the loop stops since
            // 4 % 4 is 0.
            while ((((numberOfColumns * numberOfRows) % ChildPanels.Count) != 0) &&
                   (((oldClolumnCount - 1) * numberOfRows) >= ChildPanels.Count))
            {
                oldClolumnCount--;
                double originalRatio = ChildPanels.Count / (double)(numberOfRows * numberOfColumns);
                double newRatio = ChildPanels.Count / (double)(numberOfRows * oldClolumnCount);

                if (newRatio > originalRatio)
                {
                    numberOfColumns = oldClolumnCount;
                }
            }

            double panelWidth = 0;

            // If the columns at minimum width plus margins exceed the viewport, cells stay at
            // minimum width and the canvas becomes wider than the viewport, so it scrolls.
            // Otherwise the width left after columns + 1 margins is shared equally.
            if (((numberOfColumns * (PanelMinWidth + _margin)) + _margin) > viewportSize.Width)
            {
                panelWidth = PanelMinWidth;
            }
            else
            {
                panelWidth = ((viewportSize.Width - (_margin * (numberOfColumns + 1))) / numberOfColumns);
            }

            double panelHeight = 0;

            // Same rule for height: minimum height when the rows do not fit, otherwise an equal
            // share after rows + 1 margins.
            if ((numberOfRows * (PanelMinHeight + _margin)) + _margin > viewportSize.Height)
            {
                panelHeight = PanelMinHeight;
            }
            else
            {
                panelHeight = ((viewportSize.Height - (_margin * (numberOfRows + 1))) / numberOfRows);
            }

            panelSize = new Size(panelWidth, panelHeight);
        }
        /// <summary>
        /// Adds columns one at a time, starting at 2, while the minimum widths still fit across and
        /// the rows are still too tall, stopping at the first count where the rows fit vertically.
        /// Example with 5 panels, 1000 by 600, minimum 200 by 250, margin 8: 2 columns need 3 rows,
        /// 774 high, which is too tall; 3 columns need 2 rows, 516 high, which fits, so 3 is
        /// returned. With a finite width and a positive minimum width, each added column needs more
        /// room, so the width test ends the loop.
        /// </summary>
        private int FindOptimalNumberOfColumns(int childrenCount, double width, double height)
        {
            // first determine if there are only one or two panels.
            if ((childrenCount == 1) || (childrenCount == 2))
            {
                return childrenCount;
            }

            int numberOfColumns = 2; // we know that initially a 2 column rows setup is minimum size.
            bool panelWidthFits = false;
            bool PanelHeightFits = false;
            int numberOfRows;

            // try and find the most optional columns and rows setup based on the current size.
            // a single column of rows is where the image element width is at its maximum size and the height is at its minimum.
            while (true)
            {
                PanelHeightFits = false;
                panelWidthFits = false;
                // Ceiling of panels divided by columns.
                numberOfRows = childrenCount / numberOfColumns + (childrenCount % numberOfColumns == 0 ? 0 : 1);
                if ((PanelMinWidth + _margin) * numberOfColumns < width)
                    panelWidthFits = true; // we are done when there is no more room remaining for the current width.
                if ((PanelMinHeight + _margin) * numberOfRows < height)
                    PanelHeightFits = true;
                // Leave the loop once the width no longer fits or the height fits; keep adding
                // columns only while the width still fits and the height does not.
                if (!panelWidthFits || PanelHeightFits)
                    break;
                numberOfColumns++;
            }

            // this will occur if there is no option left for column setup
            if (!panelWidthFits || !PanelHeightFits)
            {
                // you cannot have a 0 column configuration so keep the minumum as 2
                numberOfColumns = ((numberOfColumns <= 2) ? (2) : ((numberOfColumns - 1)));
            }

            // Example of the fallback: 3 panels in a width of 300 fail the width test at 2
            // columns, and 2 is returned. A run that fails the width test at 4 columns returns 3.
            return numberOfColumns;
        }
        /// <summary>
        /// Sets width and height directly, clamping negatives to 0, as happens when the viewport is
        /// narrower than the margins and collapsed width. Position is animated only when
        /// IsPanelsAnimated is on and no drag is in progress.
        /// </summary>
        private void PlacePanel(AutoResizePanel panel,
                                double left, double top,
                                double width, double height)
        {
            panel.SetValue(FrameworkElement.WidthProperty, Math.Max(width, 0));
            panel.SetValue(FrameworkElement.HeightProperty, Math.Max(height, 0));

            if (IsPanelsAnimated && (!_isDragging))
            {
                AnimatePositionChange(panel, left, top);
            }
            else
            {
                // The animations are cleared first because an animation still holding Canvas.Left
                // or Canvas.Top would override the values set below.
                panel.BeginAnimation(Canvas.LeftProperty, null);
                panel.BeginAnimation(Canvas.TopProperty, null);

                panel.SetValue(Canvas.LeftProperty, left);
                panel.SetValue(Canvas.TopProperty, top);
            }
        }

        private void SetScrollBarVisibility()
        {
        }

        #endregion

        /// <summary>
        /// Lays out Expanded mode. If no panel is expanded yet, the first entry of ChildPanels
        /// (ItemsContainer items, then canvas order) is used. One canvas child fills the viewport;
        /// otherwise the alignment picks the strip layout, and each panel is then told whether it
        /// is the expanded one or collapsed.
        /// </summary>
        private void SetupCanvasExpanded()
        {
            if (ChildPanels.Count == 0)
            {
                return;
            }

            if (ExpandedPanel == null)
            {
                SetExpandedPanel(ChildPanels[0]);
            }

            // Writing LayoutMode may re-enter SetupContainer once when SetupContainer chose
            // Expanded on its own, for example with one child, or with ForceExpandedMode while
            // LayoutMode was Normal.
            LayoutMode = AutoResizePanelContainerLayoutModes.Expanded;

            if (_canvas.Children.Count == 1)
            {
                SetupCanvasExpandedFull();
            }
            else
            {
                if (ExpandedPanel == null)
                {
                    SetExpandedPanel(ChildPanels[0]);
                }

                switch (CollaspedAlignment)
                {
                    case CollaspedPatientPanelAlignment.Left:
                        {
                            SetupCanvasExpandedLeft();
                        }
                        break;
                    case CollaspedPatientPanelAlignment.Top:
                        {
                            SetupCanvasExpandedTop();
                        }
                        break;
                    case CollaspedPatientPanelAlignment.Right:
                        {
                            SetupCanvasExpandedRight();
                        }
                        break;
                    case CollaspedPatientPanelAlignment.Bottom:
                        {
                            SetupCanvasExpandedBottom();
                        }
                        break;
                }

                // A copy is taken so the loop works on a single snapshot instead of rebuilding
                // ChildPanels on each access.
                List<AutoResizePanel> basePanels = new List<AutoResizePanel>(ChildPanels);
                basePanels.ForEach(
                    (basePanel) =>
                    {
                        basePanel.LayoutMode = (object.ReferenceEquals(basePanel,
                                                                       ExpandedPanel) ? (OurBasePanelLayoutModes.Expanded) : (OurBasePanelLayoutModes.Collapsed));
                    });
            }
        }
        /// <summary>
        /// Expanded panel across the top at full width, with collapsed panels wrapped into rows
        /// underneath. Sizes come from the scroll viewer's ActualWidth and ActualHeight, and the
        /// canvas is set to exactly that size, so this layout never scrolls. Nothing is done while
        /// the scroll viewer has not been measured.
        /// </summary>
        private void SetupCanvasExpandedBottom()
        {
            Size viewportSize = new Size(scroll.ActualWidth,
                                         scroll.ActualHeight);

            if ((viewportSize.Width == 0) || (viewportSize.Height == 0))
            {
                return;
            }

            double currentTop;
            double currentLeft;
            double panelHeight;
            double panelWidth;

            List<AutoResizePanel> collapsedPanels = new List<AutoResizePanel>(ChildPanels);
            // The expanded panel is taken out so only collapsed panels go into the strip, ordered
            // by BasePanelPositionSorter.
            collapsedPanels.RemoveAll((panel) => { return (panel == ExpandedPanel); });
            collapsedPanels.Sort(new BasePanelPositionSorter());

            double collapsedHeights = _margin;
            int numberOfColumns;
            int numberOfRows;
            List<double> heights;

            // Columns in the collapsed strip are the number of CollapsedPanelWidth + margin slots
            // that fit. Example: width 800 and 150 wide panels gives (800 - 8) / 158 = 5. A width
            // below one slot still gives 1 column.
            numberOfColumns = Math.Max(1, (int)((viewportSize.Width - _margin) / (CollapsedPanelWidth + _margin)));
            // Ceiling of collapsed panels divided by strip columns.
            numberOfRows = (collapsedPanels.Count / numberOfColumns);
            numberOfRows += ( ((collapsedPanels.Count % numberOfColumns) == 0) ? (0) : (1) );
            heights = new List<double>(numberOfRows);

            // Each strip row is as tall as its tallest collapsed panel. Example: collapsed heights
            // 40, 60 and 50 in 2 columns give rows of 60 and 50.
            for (int i = 0; i < numberOfRows; i++)
            {
                double maxHeight = 0;

                for (int j = 0; j < numberOfColumns; j++)
                {
                    if (((i * numberOfColumns) + j) >= collapsedPanels.Count)
                    {
                        break;
                    }

                    if (collapsedPanels[(i * numberOfColumns) + j].CollapsedHeight > maxHeight)
                    {
                        maxHeight = collapsedPanels[(i * numberOfColumns) + j].CollapsedHeight;
                    }
                }

                heights.Add(maxHeight);
            }

            // Strip height with all gaps, starting at one margin: rows 60 and 50 with margin 8
            // give 8 + 68 + 58 = 134.
            heights.ForEach((height) =>
                            {
                                collapsedHeights += (height + _margin);
                            });

            _canvas.Width = viewportSize.Width;
            _canvas.Height = viewportSize.Height;

            currentTop = _margin;
            currentLeft = _margin;

            // Example: with a viewport height of 600 and a strip of 134, the expanded panel is 600
            // - 142 = 458 high, from 8 to 466. The first strip row then starts at 458 + 16 = 474
            // and the second at 474 + 68 = 542, ending at 592 and leaving the bottom margin.
            panelHeight = viewportSize.Height - (_margin + collapsedHeights);
            panelWidth = viewportSize.Width - (2 * _margin);

            PlacePanel(ExpandedPanel, currentLeft, currentTop, panelWidth, panelHeight);

            for (int i = 0; i < collapsedPanels.Count; i++)
            {
                AutoResizePanel panel = collapsedPanels[i];
                // Column slot i % numberOfColumns, each slot CollapsedPanelWidth + margin wide
                // after the left margin.
                currentLeft = ((i % numberOfColumns) * (CollapsedPanelWidth + _margin)) + _margin;
                int currentRow = (i / numberOfColumns);

                // Rows below the expanded panel start 2 margins after its height and add every
                // earlier row's height plus margin.
                currentTop = panelHeight + (2 * _margin);

                for (int j = 0; j < currentRow; j++)
                {
                    currentTop += heights[j] + _margin;
                }

                PlacePanel(panel, currentLeft, currentTop, CollapsedPanelWidth, panel.CollapsedHeight);
            }
        }
        /// <summary>
        /// Fills the viewport with the single visible panel, less a margin on each side. The canvas
        /// is kept at least the minimum panel size, so a smaller viewport scrolls. If ChildPanels
        /// does not hold exactly one panel, nothing happens.
        /// </summary>
        private void SetupCanvasExpandedFull()
        {
            if (ChildPanels.Count != 1)
            {
                return;
            }

            ChildPanels[0].LayoutMode = OurBasePanelLayoutModes.Expanded;
            SetExpandedPanel(ChildPanels[0]);

            double panelWidth = (Math.Max(PanelMinWidth, scroll.ViewportWidth) - (2 * _margin));
            double panelHeight = (Math.Max(PanelMinHeight, scroll.ViewportHeight) - (2 * _margin));
            _canvas.Width = Math.Max(PanelMinWidth, scroll.ViewportWidth);
            _canvas.Height = Math.Max(PanelMinHeight, scroll.ViewportHeight);

            // Animation is switched off for this placement so the single panel jumps to its place,
            // then the caller's setting is restored.
            bool resetAnimation = IsPanelsAnimated;
            IsPanelsAnimated = false;
            PlacePanel(ChildPanels[0], _margin, _margin, panelWidth, panelHeight);
            IsPanelsAnimated = resetAnimation;

            // Removing and re-adding moves the panel to the end of the canvas children, which
            // Canvas draws on top of the others.
            _canvas.Children.Remove(ExpandedPanel);
            _canvas.Children.Add(ExpandedPanel);
        }
        /// <summary>
        /// Collapsed panels form a column of CollapsedPanelWidth at the left, and the expanded
        /// panel fills the rest. Example: 4 panels with collapsed height 100, margin 8 and viewport
        /// 1000 by 300. The column estimate is max(3 * 108 + 8, 250 + 16) = 332, taller than 300,
        /// so 20 is kept for a scroll bar and the width becomes 980. The expanded panel then starts
        /// at 166, is 980 - 150 - 24 = 806 wide, and is 316 high on a canvas 332 high.
        /// </summary>
        private void SetupCanvasExpandedLeft()
        {
            Size viewportSize = new Size(scroll.ActualWidth,
                                         scroll.ActualHeight);

            if ((viewportSize.Width == 0) || (viewportSize.Height == 0))
            {
                return;
            }

            // The estimate uses the first panel's collapsed height for every collapsed panel and
            // is never below the minimum panel height plus margins.
            double collapsedHeight = ChildPanels[0].CollapsedHeight;
            double collapsedHeights = Math.Max((((ChildPanels.Count - 1) * (collapsedHeight + _margin)) + _margin),
                                               (PanelMinHeight + (2 * _margin)));

            if (collapsedHeights > viewportSize.Height)
            {
                // setup our vertical scroll bar.
                viewportSize.Width -= _scrollBarSize;
            }

            double expandedPanelWidth = viewportSize.Width - CollapsedPanelWidth;
            double expandedPanelHeight;
            double expandedPanelLeft;
            double expandedPanelTop;

            // With more than one visible panel, three margins separate the edges, the column and
            // the expanded panel; with one, the expanded panel starts at the left margin.
            if (ChildPanels.Count > 1)
            {
                expandedPanelWidth -= (3 * _margin);
                expandedPanelLeft = CollapsedPanelWidth + (2 * _margin);
            }
            else
            {
                expandedPanelWidth -= (2 * _margin);
                expandedPanelLeft = _margin;
            }

            expandedPanelTop = _margin;
            double currentTop = _margin;
            double collapsedLeft = _margin;
            List<AutoResizePanel> basePanels = new List<AutoResizePanel>(ChildPanels);
            basePanels.Sort(new BasePanelPositionSorter());

            // Collapsed panels stack downward in sorter order, each advancing by its own collapsed
            // height plus margin.
            for (int i = 0; i < basePanels.Count; i++)
            {
                AutoResizePanel panel = basePanels[i];

                if (!object.ReferenceEquals(panel, ExpandedPanel))
                {
                    PlacePanel(panel, collapsedLeft, currentTop, CollapsedPanelWidth, panel.CollapsedHeight);
                    currentTop += panel.CollapsedHeight + _margin;
                }
            }

            _canvas.Width = viewportSize.Width;

            // When the column is taller than the viewport, the canvas grows to the estimated
            // column height so the scroll viewer can scroll, and the expanded panel stretches to
            // match.
            if (collapsedHeights > viewportSize.Height)
            {
                expandedPanelHeight = collapsedHeights - (2 * _margin);
                _canvas.Height = collapsedHeights;
            }
            else
            {
                expandedPanelHeight = (viewportSize.Height - (2 * _margin));
                _canvas.Height = viewportSize.Height;
            }

            PlacePanel(ExpandedPanel, expandedPanelLeft, expandedPanelTop, expandedPanelWidth, expandedPanelHeight);
        }
        /// <summary>
        /// Mirror of SetupCanvasExpandedLeft with the column on the right. Example: 3 panels,
        /// viewport 1000 by 600, collapsed height 100, margin 8. The estimate max(224, 266) = 266
        /// fits, so no scroll bar room is taken. The expanded panel is 1000 - 150 - 24 = 826 wide
        /// at left 8, and the column starts at 826 + 16 = 842, ending at 992 before the right
        /// margin.
        /// </summary>
        private void SetupCanvasExpandedRight()
        {
            Size viewportSize = new Size(scroll.ActualWidth,
                                         scroll.ActualHeight);

            // Sizes are truncated before the test, so any width or height below 1 also skips the
            // layout.
            if ((((int)viewportSize.Width) == 0) || (((int)viewportSize.Height) == 0))
            {
                return;
            }

            double collapsedHeight = ChildPanels[0].CollapsedHeight;
            double collapsedHeights = Math.Max((((ChildPanels.Count - 1) * (collapsedHeight + _margin)) + _margin),
                                               (PanelMinHeight + (2 * _margin)));

            if (collapsedHeights > viewportSize.Height)
            {
                // setup our vertical scroll bar.
                viewportSize.Width -= _scrollBarSize;
            }

            double expandedPanelWidth = viewportSize.Width - CollapsedPanelWidth;
            double expandedPanelHeight;
            double expandedPanelLeft;
            double expandedPanelTop;

            if (ChildPanels.Count > 1)
            {
                expandedPanelWidth -= (3 * _margin);
            }
            else
            {
                expandedPanelWidth -= (2 * _margin);
            }

            expandedPanelLeft = _margin;
            expandedPanelTop = _margin;
            // The column sits one margin to the right of the expanded panel's right edge.
            double collapsedLeft = expandedPanelWidth + (2 * _margin);
            double currentTop = _margin;
            List<AutoResizePanel> basePanels = new List<AutoResizePanel>(ChildPanels);
            basePanels.Sort(new BasePanelPositionSorter());

            for (int i = 0; i < basePanels.Count; i++)
            {
                AutoResizePanel panel = basePanels[i];

                if (!object.ReferenceEquals(panel, ExpandedPanel))
                {
                    PlacePanel(panel, collapsedLeft, currentTop, CollapsedPanelWidth, panel.CollapsedHeight);
                    currentTop += panel.CollapsedHeight + _margin;
                }
            }

            _canvas.Width = viewportSize.Width;

            if (collapsedHeights > viewportSize.Height)
            {
                expandedPanelHeight = collapsedHeights - (2 * _margin);
                _canvas.Height = collapsedHeights;
            }
            else
            {
                expandedPanelHeight = (viewportSize.Height - (2 * _margin));
                _canvas.Height = viewportSize.Height;
            }

            PlacePanel(ExpandedPanel, expandedPanelLeft, expandedPanelTop, expandedPanelWidth, expandedPanelHeight);
        }
        /// <summary>
        /// Collapsed panels wrapped into rows across the top, with the expanded panel filling the
        /// space below at full width. Row heights work as in SetupCanvasExpandedBottom, and the
        /// canvas is exactly the scroll viewer's size.
        /// </summary>
        private void SetupCanvasExpandedTop()
        {
            Size viewportSize = new Size(scroll.ActualWidth,
                                         scroll.ActualHeight);

            if ((viewportSize.Width == 0) || (viewportSize.Height == 0))
            {
                return;
            }

            double currentTop;
            double currentLeft;
            double panelHeight;
            double panelWidth;

            currentTop = _margin;
            List<AutoResizePanel> collapsedPanels = new List<AutoResizePanel>(ChildPanels);
            collapsedPanels.RemoveAll((panel) => { return (panel == ExpandedPanel); });
            collapsedPanels.Sort(new BasePanelPositionSorter());

            double collapsedTop = _margin;
            int numberOfColumns;
            int numberOfRows;
            List<double> heights;

            // Same column count as the bottom strip: CollapsedPanelWidth + margin slots after the
            // left margin, at least 1.
            numberOfColumns = Math.Max(1, (int)((viewportSize.Width - _margin) / (CollapsedPanelWidth + _margin)));
            numberOfRows = (collapsedPanels.Count / numberOfColumns);
            numberOfRows += (((collapsedPanels.Count % numberOfColumns) == 0) ? (0) : (1));
            heights = new List<double>(numberOfRows);

            for (int i = 0; i < numberOfRows; i++)
            {
                double maxHeight = 0;

                for (int j = 0; j < numberOfColumns; j++)
                {
                    if (((i * numberOfColumns) + j) >= collapsedPanels.Count)
                    {
                        break;
                    }

                    if (collapsedPanels[(i * numberOfColumns) + j].CollapsedHeight > maxHeight)
                    {
                        maxHeight = collapsedPanels[(i * numberOfColumns) + j].CollapsedHeight;
                    }
                }

                heights.Add(maxHeight);
            }

            for (int i = 0; i < collapsedPanels.Count; i++)
            {
                AutoResizePanel panel = collapsedPanels[i];
                currentLeft = ((i % numberOfColumns) * (CollapsedPanelWidth + _margin)) + _margin;
                int currentRow = (i / numberOfColumns);

                // Each panel's top is recomputed from the margin plus all earlier rows and their
                // gaps.
                collapsedTop = _margin;

                for (int row = 0; row < currentRow; row++)
                {
                    collapsedTop += heights[row] + _margin;
                }

                PlacePanel(panel, currentLeft, collapsedTop, CollapsedPanelWidth, panel.CollapsedHeight);
            }

            // After the strip is placed, collapsedTop becomes the strip's bottom edge plus a
            // margin, where the expanded panel begins. Example: rows 60 and 50 with margin 8 give
            // 134, and in a 600 high viewport the expanded panel is 600 - 134 - 8 = 458 high.
            collapsedTop = _margin;
            heights.ForEach((height) =>
                            {
                                collapsedTop += (height + _margin);
                            });

            _canvas.Width = viewportSize.Width;
            _canvas.Height = viewportSize.Height;

            panelHeight = viewportSize.Height - collapsedTop - _margin;
            panelWidth = viewportSize.Width - (2 * _margin);
            currentLeft = _margin;

            PlacePanel(ExpandedPanel, currentLeft, collapsedTop, panelWidth, panelHeight);
        }

        /// <summary>
        /// Lays out Normal mode as a grid ordered by BasePanelPositionSorter: panel i goes to
        /// column i % columns and row i / columns. Unlike the Expanded strips, it sizes against the
        /// scroll viewer's viewport, which excludes visible scroll bars. A single visible panel is
        /// laid out full size instead.
        /// </summary>
        private void SetupCanvasNormal()
        {
            LayoutMode = AutoResizePanelContainerLayoutModes.Normal;

            if (ChildPanels.Count == 0)
            {
                return;
            }

            if (ChildPanels.Count == 1)
            {
                SetupCanvasExpandedFull();
                return;
            }

            Size viewportSize = new Size(scroll.ViewportWidth,
                                         scroll.ViewportHeight);

            // Truncated to int, so sizes below 1 skip the layout until the viewport is measured.
            if (((int)viewportSize.Width == 0) || ((int)viewportSize.Height == 0))
            {
                return;
            }

            int numberOfRows;
            int numberOfColumns;
            Size panelSize;

            CalculatePanelSize(viewportSize, out numberOfRows, out numberOfColumns, out panelSize);

            // sort list of base panels
            List<AutoResizePanel> basePanels = new List<AutoResizePanel>(ChildPanels);
            basePanels.Sort(new BasePanelPositionSorter());

            double panelLeft = 0d;
            double panelTop = 0d;

            for (int i = 0; i < basePanels.Count; i++)
            {
                AutoResizePanel panel = basePanels[i];
                int currentColumn = (i % numberOfColumns);
                // Example with cells 322.67 by 288, margin 8 and 3 columns: panel 4 goes to column
                // 1, row 1, at left 322.67 + 16 = 338.67 and top 288 + 16 = 304.
                panelLeft = (currentColumn * panelSize.Width) + ((currentColumn + 1) * _margin);
                int currentRow = (i / numberOfColumns);
                panelTop = (currentRow * panelSize.Height) + ((currentRow + 1) * _margin);
                panel.LayoutMode = OurBasePanelLayoutModes.Normal;

                PlacePanel(panel, panelLeft, panelTop, panelSize.Width, panelSize.Height);
            }

            // The canvas fits the grid exactly: 3 columns of 322.67 give 3 * 330.67 + 8 = 1000.
            // With minimum-size cells it exceeds the viewport and scrolls.
            _canvas.Width = ((panelSize.Width + _margin) * numberOfColumns) + _margin;
            _canvas.Height = ((panelSize.Height + _margin) * numberOfRows) + _margin;
        }
        /// <summary>
        /// Moves waiting panels from ItemsContainer onto the canvas and hooks their events, which
        /// AddPanel skips for panels added before the template. Items are gathered into a list
        /// first because removing them while enumerating Items would throw.
        /// </summary>
        private void TransferItemsFromItemsControl()
        {
            List<AutoResizePanel> transferItems = new List<AutoResizePanel>();

            foreach (var item in ItemsContainer.Items.Cast<AutoResizePanel>())
            {
                if (item is AutoResizePanel == false)
                {
                    continue;
                }

                transferItems.Add(item);
            }

            foreach (var item in transferItems)
            {
                // A WPF element can have only one logical parent, so it must leave the
                // ItemsControl before the canvas can take it.
                ItemsContainer.Items.Remove(item);
                item.PanelMinWidth = PanelMinWidth;
                item.PanelMinHeight = PanelMinHeight;
                item.DragStarted += Panel_DragStarted;
                item.Expand += Panel_Expand;

                _canvas.Children.Add(item);
            }
        }

        #endregion

        #region Panel Management

        /// <summary>
        /// Before the template exists, the panel only waits in ItemsContainer with no layout;
        /// afterwards it goes straight onto the canvas with its events hooked. Adding a panel
        /// resets the mode: the first panel on the canvas gives Expanded, and any further one
        /// returns to Normal even if a panel was expanded. OnPanelAdded is raised in both cases.
        /// </summary>
        public void AddPanel(AutoResizePanel panel)
        {
            panel.PanelMinWidth = PanelMinWidth;
            panel.PanelMinHeight = PanelMinHeight;

            if (_canvas == null)
            {
                ItemsContainer.Items.Add(panel);
            }
            else
            {
                _canvas.Children.Add(panel);
                panel.Expand += Panel_Expand;
                panel.DragStarted += Panel_DragStarted;
            }

            if (_canvas != null)
            {
                if (_canvas.Children.Count == 1)
                {
                    LayoutMode = AutoResizePanelContainerLayoutModes.Expanded;
                }
                else
                {
                    LayoutMode = AutoResizePanelContainerLayoutModes.Normal;
                }

                // Called explicitly because the LayoutMode write only triggers a layout when the
                // value changes.
                SetupContainer();
            }

            OnPanelAdded(panel);
        }
        /// <summary>
        /// Public way to force a layout pass. It still does nothing before the template is applied
        /// or while SuspendLayoutUpdate is set.
        /// </summary>
        public void Refresh()
        {
            SetupContainer();
        }
        /// <summary>
        /// Works from the end because each removal changes ChildPanels. Only visible panels are
        /// listed there, so hidden ones stay. Each removal runs its own layout pass unless
        /// SuspendLayoutUpdate is set.
        /// </summary>
        public void RemoveAllPanels()
        {
            for (int i = ChildPanels.Count - 1; i >= 0; i--)
            {
                RemovePanel(ChildPanels[i]);
            }
        }
        /// <summary>
        /// ExpandedPanel is cleared first so the following layout does not place a panel that is no
        /// longer a child. The panel is removed from wherever it currently lives and unhooked, then
        /// the layout and the OnPanelRemoved hook follow.
        /// </summary>
        public void RemovePanel(AutoResizePanel panel)
        {
            if (panel == ExpandedPanel)
            {
                SetExpandedPanel(null);
            }

            if (_canvas == null)
            {
                ItemsContainer.Items.Remove(panel);
            }
            else
            {
                _canvas.Children.Remove(panel);
            }

            panel.Expand -= Panel_Expand;
            panel.DragStarted -= Panel_DragStarted;
            SetupContainer();

            OnPanelRemoved(panel);
        }

        #endregion

        #region  Drag Handling

        /// <summary>
        /// Begins the visual part of a drag once the pointer has moved far enough. Dragging is
        /// allowed only in Normal mode with at least two canvas children; otherwise both flags are
        /// cleared so the rest of the gesture is ignored.
        /// </summary>
        private void DragStarted()
        {
            if ((LayoutMode != AutoResizePanelContainerLayoutModes.Normal) ||
                (_canvas.Children.Count < 2))
            {
                _isDown = false;
                _isDragging = false;
                return;
            }

            _dragSource.Opacity = 0.5;
            // A VisualBrush shows a live image of the source panel, so the overlay looks like the
            // panel while the half-transparent original stays in its cell.
            VisualBrush brush = new VisualBrush(_dragSource);

            _overlay = new Label();
            _overlay.Background = brush;

            _canvas.Children.Add(_overlay);

            _isDragging = true;
            // Capturing the mouse on the canvas keeps move and release events arriving when the
            // pointer leaves the container.
            _canvas.CaptureMouse();
            Cursor = Cursors.Hand;

            // Read from the values PlacePanel set during the last Normal layout. The overlay
            // starts exactly over the source at its current rendered size.
            _dragSourceOrigLeft = (double)_dragSource.GetValue(Canvas.LeftProperty);
            _dragSourceOrigTop = (double)_dragSource.GetValue(Canvas.TopProperty);

            _overlay.SetValue(Canvas.LeftProperty, _dragSourceOrigLeft);
            _overlay.SetValue(Canvas.TopProperty, _dragSourceOrigTop);
            _overlay.Height = _dragSource.ActualHeight;
            _overlay.Width = _dragSource.ActualWidth;
        }

        #region Event Handlers

        /// <summary>
        /// Only records the press; the drag itself starts in the mouse move handler once the
        /// pointer passes the system drag distance.
        /// </summary>
        private void Panel_DragStarted(object sender, MouseButtonEventArgs e)
        {
            AutoResizePanel panel = sender as AutoResizePanel;

            if (panel == null)
            {
                return;
            }

            _dragSource = panel;
            _isDown = true;
            _startPoint = e.GetPosition(_canvas);
        }
        /// <summary>
        /// Returns unless the pointer is beyond the system minimum drag distance on both axes, so a
        /// purely horizontal or vertical movement neither starts a drag nor moves the overlay.
        /// </summary>
        private void AutoResizePanelContainer_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            Point currentPosition = e.GetPosition(_canvas);

            if ((Math.Abs(currentPosition.X - _startPoint.X) <= SystemParameters.MinimumHorizontalDragDistance) ||
                (Math.Abs(e.GetPosition(_canvas).Y - _startPoint.Y) <= SystemParameters.MinimumVerticalDragDistance))
            {
                return;
            }

            if (_isDown)
            {
                if (!_isDragging)
                {
                    DragStarted();
                }

                if (_isDragging)
                {
                    DragMoved(e.GetPosition(_canvas));
                }
            }
        }

        /// <summary>
        /// A release without a started drag is a plain click, so only _isDown is cleared.
        /// </summary>
        private void AutoResizePanelContainer_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_isDown && _isDragging)
            {
                DragFinished(false, e.GetPosition(_canvas));
            }

            _isDown = false;
        }

        #endregion

        /// <summary>
        /// Ends a drag. A drop point outside 0..ActualWidth and 0..ActualHeight of this control
        /// counts as cancelled, and the new Position is then derived from the source's original
        /// corner instead of the drop point. The overlay is removed before FindPosition, which
        /// casts every canvas child to AutoResizePanel.
        /// </summary>
        private void DragFinished(bool cancelled, Point p)
        {
            _isDragging = false;
            _isDown = false;
            _canvas.Children.Remove(_overlay);

            if ((p.X < 0) || (p.X > ActualWidth) ||
                (p.Y < 0) || (ActualHeight < p.Y))
            {
                cancelled = true;
            }

            if (cancelled)
            {
                _dragSource.Position = FindPosition(_dragSourceOrigLeft, _dragSourceOrigTop);
            }
            else
            {
                _dragSource.Position = FindPosition(p.X, p.Y);
            }

            Cursor = null;
            _dragSource.Opacity = 1;
            _canvas.ReleaseMouseCapture();
            // The re-layout orders panels by their new Position values and clears the drag look.
            SetupContainer();
        }
        /// <summary>
        /// Maps a point to a grid slot and renumbers the other panels around it. The distinct tops
        /// and lefts of all panels, drag source included, mark the rows and columns. The row is the
        /// last top not below the point (0 if the point is above all), and the column is found the
        /// same way. Example: in a 2 by 2 grid with tops 8, 304 and lefts 8, 338.67, a drop at
        /// (100, 50) gives slot 0, so the other three get 1, 2 and 3.
        /// </summary>
        private int FindPosition(double left, double top)
        {
            List<AutoResizePanel> panels = new List<AutoResizePanel>(_canvas.Children.Cast<AutoResizePanel>());
            panels.Sort(new BasePanelPositionSorter());
            List<double> tops = new List<double>();
            List<double> lefts = new List<double>();

            panels.ForEach((panel) =>
                           {
                               if (!tops.Contains((double)panel.GetValue(Canvas.TopProperty)))
                               {
                                   tops.Add((double)panel.GetValue(Canvas.TopProperty));
                               }

                               if (!lefts.Contains((double)panel.GetValue(Canvas.LeftProperty)))
                               {
                                   lefts.Add((double)panel.GetValue(Canvas.LeftProperty));
                               }
                           });
            tops.Sort();
            lefts.Sort();

            if (panels.Contains(_dragSource))
            {
                panels.Remove(_dragSource);
            }

            if (panels.Count == 0)
            {
                // With no other panel, the source gets Position 1 and nothing else changes.
                return 1;
            }

            int divisorForRow = 0;

            for (int i = 0; i < tops.Count; i++)
            {
                if ((tops[i] > top) && (i > 0))
                {
                    divisorForRow = i - 1;
                    break;
                }
                else if (tops[i] > top)
                {
                    divisorForRow = 0;
                    break;
                }
                else
                {
                    if (i == (tops.Count - 1))
                    {
                        divisorForRow = i;
                    }
                }
            }

            int divisorForCol = 0;

            for (int i = 0; i < lefts.Count; i++)
            {
                if ((lefts[i] > left) && (i > 0))
                {
                    divisorForCol = i - 1;
                    break;
                }
                else if (lefts[i] > left)
                {
                    divisorForCol = 0;
                    break;
                }
                else
                {
                    if (i == (lefts.Count - 1))
                    {
                        divisorForCol = i;
                    }
                }
            }

            // Row-major slot index over the current column count.
            int index = Math.Abs((divisorForRow * lefts.Count) + divisorForCol);

            // A slot at or past the last other panel puts the source after it. Example: dropping
            // at (400, 320) in the 2 by 2 grid gives slot 3 with only 3 other panels, so the last
            // one's Position + 1 is returned and no panel is renumbered.
            if (index >= panels.Count)
            {
                return panels[panels.Count - 1].Position + 1;
            }

            // Panels before the slot are numbered 0 upward in sorter order, and the rest shift up
            // by one, leaving the slot's number free for the source.
            for (int i = 0; i < panels.Count; i++)
            {
                if (i == index)
                {
                    break;
                }

                panels[i].Position = i;
            }

            for (int i = index; i < panels.Count; i++)
            {
                panels[i].Position = i + 1;
            }

            return index;
        }

        /// <summary>
        /// Keeps the overlay's top-left corner on the pointer, clamped to this control's bounds.
        /// The overlay is not offset by where in the panel the press happened.
        /// </summary>
        private void DragMoved(Point p)
        {
            double left;

            if (p.X < 0)
            {
                left = 0;
            }
            else if (p.X > ActualWidth)
            {
                left = ActualWidth;
            }
            else
            {
                left = p.X;
            }

            double top;

            if (p.Y < 0)
            {
                top = 0;
            }
            else if (p.Y > ActualHeight)
            {
                top = ActualHeight;
            }
            else
            {
                top = p.Y;
            }

            _overlay.SetValue(Canvas.LeftProperty, left);
            _overlay.SetValue(Canvas.TopProperty, top);
        }

        #endregion
    }
}
