/*
 * Drives a WPF mouse drag-and-drop through two attached properties: setting a drag source advisor
 * on an element hooks its mouse events, and setting a drop target advisor hooks its preview drag
 * events and turns on AllowDrop. A left-button press records the dragged element, its top
 * container and the grab offsets, and a later mouse move past the system drag distance calls
 * DragDrop.DoDragDrop with the source advisor's data object. While the drag is over a target, the
 * handlers find the element under the cursor, move a preview adorner, show either an insertion
 * adorner or the IsUnderDragCursor flag, and auto-scroll the enclosing ScrollViewer with an
 * accelerating timer. All state lives in static fields, so one drag at a time is tracked, and the
 * drop handler, Cleanup and the end of DragStarted reset it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Dorvolor.DataTypes.Helpers.DragDropManager
{
    /// <summary>
    /// Manages all of the attached properties and events required for doing a Drag and Drop operation.
    /// </summary>
    public static class DragDropManager
    {
        /// <summary>
        /// Timer period in milliseconds; it also multiplies the velocity, so each tick moves
        /// velocity × 10 pixels.
        /// </summary>
        private static readonly double _dragInterval = 10;
        /// <summary>
        /// Added per millisecond of tick, so each scroll step raises the velocity by 0.0005 × 10 =
        /// 0.005 pixels per millisecond.
        /// </summary>
        private static readonly double _dragAcceleration = 0.0005;
        /// <summary>
        /// Upper bound on the velocity: starting at 0.025 and gaining 0.005 per step, it reaches
        /// 0.75 after 145 steps, so a step grows from 0.25 to 7.5 pixels.
        /// </summary>
        private static readonly double _dragMaxVelocity = 0.75;
        /// <summary>
        /// Velocity that StartDragScroll sets each time it creates a new timer.
        /// </summary>
        private static readonly double _dragInitialVelocity = 0.025;
        /// <summary>
        /// The same margin applies to the left and right edges, where it triggers horizontal
        /// scrolling.
        /// </summary>
        private static double _dragMargin = 25;  // The amount of space between the top of the scrollviewer and the dragged item before it starts to scroll like crazy.

        /// <summary>
        /// Set by a press that passes IsDraggable and cleared by any mouse-up, by DragStarted and
        /// by Cleanup; mouse moves start a drag only while it is true.
        /// </summary>
        public static bool IsMouseDown
        {
            get;
            set;
        }

        // The source of the drag event.
        private static VisualBrush _draggedVisual;
        /// <summary>
        /// The enclosing Page, or else the Content of the enclosing Window; the preview adorner is
        /// added to and removed from this element's adorner layer.
        /// </summary>
        private static UIElement _topContainer;

        /// <summary>
        /// Routed source of the press that passed IsDraggable; it is passed to GetDataObject,
        /// DoDragDrop and FinishDrag.
        /// </summary>
        private static UIElement _draggedElement;
        /// <summary>
        /// Element of the advisor's target type under the cursor, looked up from the drop target on
        /// enter and on every drag over.
        /// </summary>
        private static FrameworkElement _targetElement;

        // Reference to the scroll viewer in which the targetElt is contained.
        private static ScrollViewer _parentScrollViewer;
        /// <summary>
        /// Non-null while auto-scrolling runs; StartDragScroll checks it so repeated drag-over
        /// events never create a second timer.
        /// </summary>
        private static DispatcherTimer _dragScrollTimer = null;

        /// <summary>
        /// Section of the target the cursor was last found in by GetDropTargetLocation; it is what
        /// OnDropCompleted receives.
        /// </summary>
        private static DropTargetLocation _dropTargetLocation;
        // The dropTargetInsertionType of the TargetElt.
        private static DropTargetInsertionType _dropTargetInsertionType;
        // If true, adorner will be a horizontal seperator. If false, it will be a vertical seperator (only used in some DropInsertionTypes)
        private static bool _dropTargetAdornerIsSeperatorHorizontal;

        // The position of the mouse when a drag starts
        private static Point _dragStartPoint;

        // The offset of the mouse position from the top-left corner of the dragged element
        private static Point _offsetPoint;

        // The adorner that is dragged along with the mouse cursor.
        private static DropPreviewAdorner _previewAdorner;
        // The adorner that shows where the dragged element will be dropped to
        private static InsertionAdorner _insertionAdorner;

        // A value representing the amount of pixels to move per millisecond.
        private static double _dragVelocity; 

        #region Attached Properties

        /// <summary>
        /// Its change callback subscribes or unsubscribes the element's mouse handlers.
        /// </summary>
        public static readonly DependencyProperty DragSourceAdvisorProperty =
            DependencyProperty.RegisterAttached(
                "DragSourceAdvisor",
                typeof(IDragSourceAdvisor),
                typeof(DragDropManager),
                new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDragSourceAdvisorChanged))
            );

        /// <summary>
        /// Its change callback subscribes or unsubscribes the element's preview drag handlers and
        /// sets AllowDrop.
        /// </summary>
        public static readonly DependencyProperty DropTargetAdvisorProperty =
           DependencyProperty.RegisterAttached(
               "DropTargetAdvisor",
               typeof(IDropTargetAdvisor),
               typeof(DragDropManager),
               new FrameworkPropertyMetadata(new PropertyChangedCallback(OnDropTargetAdvisorChanged))
           );

        public static void SetDragSourceAdvisor(DependencyObject depObj, IDragSourceAdvisor value)
        {
            depObj.SetValue(DragSourceAdvisorProperty, value);
        }

        public static void SetDropTargetAdvisor(DependencyObject depObj, IDropTargetAdvisor value)
        {
            depObj.SetValue(DropTargetAdvisorProperty, value);
        }

        public static IDragSourceAdvisor GetDragSourceAdvisor(DependencyObject depObj)
        {
            return depObj.GetValue(DragSourceAdvisorProperty) as IDragSourceAdvisor;
        }

        public static IDropTargetAdvisor GetDropTargetAdvisor(DependencyObject depObj)
        {
            return depObj.GetValue(DropTargetAdvisorProperty) as IDropTargetAdvisor;
        }
        
        /// <summary>
        /// Subscribes only when the value goes from null to non-null and unsubscribes only when it
        /// goes back to null; replacing one advisor with another leaves the handlers as they are
        /// and does not set SourceUI on the new advisor.
        /// </summary>
        private static void OnDragSourceAdvisorChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            UIElement dragSourceUI = depObj as UIElement;

            if (args.NewValue != null && args.OldValue == null)
            {
                dragSourceUI.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(DragSource_PreviewMouseLeftButtonDown);
                dragSourceUI.PreviewMouseMove += new MouseEventHandler(DragSource_PreviewMouseMove);
                dragSourceUI.PreviewMouseUp += new MouseButtonEventHandler(DragSource_PreviewMouseUp);

                var newValue = args.NewValue as IDragSourceAdvisor;

                newValue.SourceUI = dragSourceUI;
            }
            else if (args.NewValue == null && args.OldValue != null)
            {
                // The new delegates match the subscribed ones because both wrap the same static
                // method, so removal works.
                dragSourceUI.PreviewMouseLeftButtonDown -= new MouseButtonEventHandler(DragSource_PreviewMouseLeftButtonDown);
                dragSourceUI.PreviewMouseMove -= new MouseEventHandler(DragSource_PreviewMouseMove);
                dragSourceUI.PreviewMouseUp -= new MouseButtonEventHandler(DragSource_PreviewMouseUp);
            }
        }

        /// <summary>
        /// Any button release before the drag gesture disarms the pending drag.
        /// </summary>
        private static void DragSource_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            IsMouseDown = false;
        }

        /// <summary>
        /// Stops scrolling and forgets the target, scroll viewer and dragged element; adorners and
        /// the top container are not touched here.
        /// </summary>
        public static void Cleanup()
        {
            StopDragScroll();
            IsMouseDown = false;
            _targetElement = null;
            _parentScrollViewer = null;
            _draggedElement = null;
            // Clearing Visual makes the brush stop referring to the dragged element before the
            // brush itself is dropped.
            if (_draggedVisual != null) _draggedVisual.Visual = null;
            _draggedVisual = null;
        }

        /// <summary>
        /// Same null-to-non-null rule as the drag source callback, so replacing one target advisor
        /// with another keeps the existing handlers.
        /// </summary>
        private static void OnDropTargetAdvisorChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs args)
        {
            UIElement dropTargetUI = depObj as UIElement;

            if (args.NewValue != null && args.OldValue == null)
            {
                dropTargetUI.PreviewDragEnter += new DragEventHandler(DropTarget_PreviewDragEnter);
                dropTargetUI.PreviewDragOver += new DragEventHandler(DropTarget_PreviewDragOver);
                dropTargetUI.PreviewDragLeave += new DragEventHandler(DropTarget_PreviewDragLeave);
                dropTargetUI.PreviewDrop += new DragEventHandler(DropTarget_PreviewDrop);
                // WPF raises the drag events on this element only while AllowDrop is true.
                dropTargetUI.AllowDrop = true;
            }
            else if (args.NewValue == null && args.OldValue != null)
            {
                dropTargetUI.PreviewDragEnter -= new DragEventHandler(DropTarget_PreviewDragEnter);
                dropTargetUI.PreviewDragOver -= new DragEventHandler(DropTarget_PreviewDragOver);
                dropTargetUI.PreviewDragLeave -= new DragEventHandler(DropTarget_PreviewDragLeave);
                dropTargetUI.PreviewDrop -= new DragEventHandler(DropTarget_PreviewDrop);
                dropTargetUI.AllowDrop = false;
            }
        }

        private static void targetElt_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Hands the data to the target advisor with the current target element, or with the drop
        /// target itself when none was found, and the last computed location, then removes both
        /// adorners and resets state.
        /// </summary>
        private static void DropTarget_PreviewDrop(object sender, DragEventArgs e)
        {
            StopDragScroll();
            // Done before validation, so the highlight goes away even when the advisor rejects the
            // data.
            FrameworkElementIsUnderState.SetIsUnderDragCursor(_targetElement, false);

            if (!UpdateEffects(sender, e))
                return;

            var advisor = GetDropTargetAdvisor(sender as DependencyObject);
            var position = e.GetPosition(sender as UIElement);

            if (_previewAdorner != null)
            {
                var adornerPos = e.GetPosition(_previewAdorner);
                position.X = position.X - adornerPos.X;
                position.Y = position.Y - adornerPos.Y;
            }

            if (_targetElement != null)
            {
                advisor.OnDropCompleted(e.Data, _targetElement, _dropTargetLocation);
            }
            else
            {
                advisor.OnDropCompleted(e.Data, sender as FrameworkElement, _dropTargetLocation);
            }

            RemovePreviewAdorner();
            RemoveInsertionAdorner();
            _offsetPoint = new Point(0, 0);
            Cleanup();

            e.Handled = true;
        }

        /// <summary>
        /// Clears the highlight and the target and removes both adorners when the drag leaves; the
        /// scroll timer is left as it is.
        /// </summary>
        private static void DropTarget_PreviewDragLeave(object sender, DragEventArgs e)
        {
            if (!UpdateEffects(sender, e) == true)
                return;

            FrameworkElementIsUnderState.SetIsUnderDragCursor(_targetElement, false);
            _targetElement = null;
            RemovePreviewAdorner();
            RemoveInsertionAdorner();

            e.Handled = true;
        }

        /// <summary>
        /// Runs on every drag over and once directly from DragEnter: moves the preview, looks up
        /// the target and its section, switches between highlight and insertion adorner, and starts
        /// auto-scroll near the viewer's edges.
        /// </summary>
        private static void DropTarget_PreviewDragOver(object sender, DragEventArgs e)
        {
            if (!UpdateEffects(sender, e))
                return;

            IDropTargetAdvisor advisor = GetDropTargetAdvisor(sender as DependencyObject);
            Point position = e.GetPosition(sender as UIElement);

            // An advisor that positions the adorner itself returns true; otherwise the grab point
            // is kept under the cursor, e.g. cursor (120, 80) with offset (15, 10) gives Left 105
            // and Top 70.
            if (!advisor.UpdateAdornerPosition(_previewAdorner, position, _offsetPoint, _dragStartPoint))
            {
                if (_previewAdorner != null)
                {
                    _previewAdorner.Left = position.X - _offsetPoint.X;
                    _previewAdorner.Top = position.Y - _offsetPoint.Y;
                }
            }

            Type targetElType = advisor.GetTargetElementType();
            // Looked up again on each move so the target follows the cursor across items.
            _targetElement = GetTargetElement(sender as UIElement, targetElType);
            if (_targetElement != null)
            {
                // This insertion type was stored by DragEnter or CreateInsertionAdorner for the
                // target found earlier.
                if (_dropTargetInsertionType == DropTargetInsertionType.None)
                {
                    FrameworkElementIsUnderState.SetIsUnderDragCursor(_targetElement, true);
                }
                else
                {
                    // Recomputed on each move so the section follows the cursor inside the target.
                    _dropTargetLocation = GetDropTargetLocation(_targetElement, advisor.GetDropTargetInsertionType(_targetElement), advisor.GetInsertionTargetSize(_targetElement), advisor.GetTargetAdornerIsSeperatorHorizontal());

                    if (_dropTargetLocation == DropTargetLocation.MiddleSection)
                    {
                        RemoveInsertionAdorner();
                        FrameworkElementIsUnderState.SetIsUnderDragCursor(_targetElement, true);
                    }
                    else // if insertion type is before/after
                    {
                        // When an insertion adorner already exists it is kept and only told which
                        // side to draw on.
                        if (_insertionAdorner == null)
                        {
                            CreateInsertionAdorner(sender);
                        }
                        else
                        {
                            if (_dropTargetLocation == DropTargetLocation.FirstSection) _insertionAdorner.IsInFirstHalf = true;
                            else _insertionAdorner.IsInFirstHalf = false;
                        }

                        // In the first or last section the separator line replaces the highlight.
                        FrameworkElementIsUnderState.SetIsUnderDragCursor(_targetElement, false);
                    }
                }
            }

            // Should the ScrollViewer scroll, and should the scrolling DispatcherTimer be started...
            if (_parentScrollViewer != null)
            {
                Point p = MouseUtilities.GetMousePosition(_parentScrollViewer);

                // In a 300 px high viewer, scrolling starts when Y < 25 or Y > 275. The timer then
                // runs until the drag ends or Cleanup, and each tick rechecks the position.
                if (p.Y < _dragMargin // top of visible list? 
                    || p.Y > (_parentScrollViewer.RenderSize.Height * 1) - _dragMargin // bottom of visible list?
                    || p.X < _dragMargin
                    || p.X > (_parentScrollViewer.RenderSize.Width * 1) - _dragMargin)
                {
                    // Does nothing when the timer is already running.
                    StartDragScroll();
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Creates and starts a 10 ms DispatcherTimer at the initial velocity unless one exists;
        /// the timer ticks on the current thread's dispatcher, so TickDragScroll can touch the
        /// ScrollViewer.
        /// </summary>
        private static void StartDragScroll()
        {
            if (_dragScrollTimer == null)
            {
                _dragVelocity = _dragInitialVelocity;
                _dragScrollTimer = new System.Windows.Threading.DispatcherTimer();
                _dragScrollTimer.Tick += new EventHandler(TickDragScroll);
                // TimeSpan(days, hours, minutes, seconds, milliseconds); the cast turns the double
                // 10 into the int 10.
                _dragScrollTimer.Interval = new TimeSpan(0, 0, 0, 0, (int) _dragInterval);
                _dragScrollTimer.Start();
            }
        }

        /// <summary>
        /// Unhooks and drops the timer, so the next StartDragScroll begins again from the initial
        /// velocity.
        /// </summary>
        private static void StopDragScroll()
        {
            if (_dragScrollTimer != null)
            {
                _dragScrollTimer.Tick -= new EventHandler(TickDragScroll);
                _dragScrollTimer.Stop();
                _dragScrollTimer = null;
            }
        }

        /// <summary>
        /// Each tick rereads the mouse position, so scrolling pauses when the cursor leaves the
        /// margins, but the timer keeps ticking and the velocity is not reset.
        /// </summary>
        private static void TickDragScroll(object sender, EventArgs e)
        {
            if (_parentScrollViewer == null)
            {
                return;
            }

            Point p = MouseUtilities.GetMousePosition(_parentScrollViewer);

            // Vertical and horizontal are checked separately, so in a corner both axes scroll in
            // one tick and the velocity is raised twice.
            if (p.Y < _dragMargin) // top of visible list? 
            {
                DragScrollVertical(true);
            }
            else if (p.Y > _parentScrollViewer.RenderSize.Height - _dragMargin) // bottom of visible list? 
            {
                DragScrollVertical(false);
            }

            if (p.X < _dragMargin)
            {
                DragScrollHorizontal(true);
            }
            else if (p.X > _parentScrollViewer.RenderSize.Width - _dragMargin)
            {
                DragScrollHorizontal(false);
            }
        }

        /// <summary>
        /// Moves the offset by velocity × 10 pixels, not below 0, then raises the velocity up to
        /// the cap. Example: at velocity 0.025 a left step from offset 100 goes to 99.75 and the
        /// velocity becomes 0.03. With visibility Hidden nothing moves and the velocity stays.
        /// </summary>
        private static void DragScrollHorizontal(bool isDragLeft)
        {
            if (_parentScrollViewer.HorizontalScrollBarVisibility == ScrollBarVisibility.Hidden)
                return;

            double offset = Math.Max(0, _parentScrollViewer.HorizontalOffset + (isDragLeft ? (-_dragVelocity * _dragInterval) : (_dragVelocity * _dragInterval)));
            _parentScrollViewer.ScrollToHorizontalOffset(offset);
            _dragVelocity = Math.Min(_dragMaxVelocity, _dragVelocity + _dragAcceleration * _dragInterval);
        }

        /// <summary>
        /// Same as DragScrollHorizontal on the vertical axis, with up meaning toward offset 0.
        /// </summary>
        private static void DragScrollVertical(bool isDragUp)
        {
            if (_parentScrollViewer.VerticalScrollBarVisibility == ScrollBarVisibility.Hidden)
                return;

            double offset = Math.Max(0, _parentScrollViewer.VerticalOffset + (isDragUp ? (-_dragVelocity * _dragInterval) : (_dragVelocity * _dragInterval)));
            _parentScrollViewer.ScrollToVerticalOffset(offset);
            _dragVelocity = Math.Min(_dragMaxVelocity, _dragVelocity + _dragAcceleration * _dragInterval);
        }

        /// <summary>
        /// Finds the target element and its insertion type, takes the grab offset from the data,
        /// finds the enclosing ScrollViewer, creates both adorners and runs one drag-over pass
        /// right away so they appear at the cursor.
        /// </summary>
        private static void DropTarget_PreviewDragEnter(object sender, DragEventArgs e)
        {
            if (!UpdateEffects(sender, e)) 
                return;
            
            var advisor = GetDropTargetAdvisor(sender as DependencyObject);
            UIElement feedbackUI = advisor.GetVisualFeedback(e.Data);
            _targetElement = GetTargetElement(sender as UIElement, advisor.GetTargetElementType());
            
            if (_targetElement == null) 
            {
                _dropTargetInsertionType = DropTargetInsertionType.None;
            }
            else
            {
                _dropTargetInsertionType = advisor.GetDropTargetInsertionType(_targetElement);
            }

            // Without an "Offset" entry the event is handled but no offset, scroll viewer or
            // adorner is set up.
            if (e.Data.GetDataPresent("Offset"))
            {
                _offsetPoint = GetDropTargetAdvisor(sender as DependencyObject).GetOffsetPoint(e.Data);
            }
            else
            {
                e.Handled = true;
                return;
            }

            // Find the ScrollViewer we're in - the one that will need to be scrolled if the mouse gets close.
            var scroll = VisualElementHelper.GetParentElement(_targetElement, typeof(ScrollViewer));
            // Null when no ScrollViewer ancestor is found, which turns off auto-scroll in DragOver
            // and TickDragScroll.
            _parentScrollViewer = scroll as ScrollViewer;

            CreatePreviewAdorner(sender as UIElement, feedbackUI);
            CreateInsertionAdorner(sender);

            DropTarget_PreviewDragOver(sender, e);

            e.Handled = true;
        }

        /// <summary>
        /// Returns false only when the advisor rejects the data, and every caller then returns
        /// without handling the event. Otherwise it picks the effect: None when neither Move nor
        /// Copy is allowed, Copy with Ctrl held and Move without it when both are, and the effects
        /// are left unchanged when just one is allowed.
        /// </summary>
        private static bool UpdateEffects(object uiObject, DragEventArgs e)
        {
            if (!GetDropTargetAdvisor(uiObject as DependencyObject).IsValidDataObject(e.Data))
                return false;

            if ((e.AllowedEffects & DragDropEffects.Move) == 0 && (e.AllowedEffects & DragDropEffects.Copy) == 0)
            {
                e.Effects = DragDropEffects.None;
                return true;
            }

            if ((e.AllowedEffects & DragDropEffects.Move) != 0 && (e.AllowedEffects & DragDropEffects.Copy) != 0)
                e.Effects = ((e.KeyStates & DragDropKeyStates.ControlKey) != 0) ? DragDropEffects.Copy : DragDropEffects.Move;

            return true;
        }

        /// <summary>
        /// Arms a drag without starting it: stores the pressed element, its top container, the
        /// press point relative to the source and to the pressed element, and sets IsMouseDown. The
        /// event is not marked handled, so the press still reaches the element.
        /// </summary>
        public static void DragSource_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var advisor = GetDragSourceAdvisor(sender as DependencyObject);
            
            if (!advisor.IsDraggable(e.Source as UIElement))
                return;

            _draggedElement = e.Source as UIElement;
            // A Page ancestor is preferred, then the Window's content; the preview adorner layer
            // is taken from this element.
            _topContainer = VisualElementHelper.GetParentElement(_draggedElement, typeof(Page));

            if (_topContainer == null)
            {
                var window = VisualElementHelper.GetParentElement(_draggedElement, typeof(Window)) as Window;

                if (window != null)
                {
                    _topContainer = window.Content as UIElement;
                }
            }

            _dragStartPoint = e.GetPosition(sender as IInputElement);
            // Grab offset inside the pressed element; it goes to GetDataObject and keeps the
            // preview aligned with the cursor.
            _offsetPoint = e.GetPosition(_draggedElement);

            IsMouseDown = true;
        }

        private static void DragSource_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (IsMouseDown == true)
            {
                Point ptMouse = e.GetPosition(sender as IInputElement);

                // Example: with a minimum distance of 4, a move from (10, 10) to (15, 11) is a
                // drag because 5 > 4 horizontally.
                if (IsDragGesture(_dragStartPoint, ptMouse))
                {
                    DragStarted(sender as UIElement);
                }
            }
        }

        /// <summary>
        /// IsMouseDown is cleared first so further moves during the drag do not start it again.
        /// DoDragDrop blocks until the drop or cancel, after which the source advisor gets the
        /// result and the scroll timer and adorners are cleared.
        /// </summary>
        private static void DragStarted(UIElement uiElement)
        {
            IsMouseDown = false;

            var advisor = GetDragSourceAdvisor(uiElement);

            DataObject data = advisor.GetDataObject(_draggedElement, _offsetPoint);

            // No data means no drag; the press is already disarmed.
            if (data == null)
                return;

            DragDropEffects supportedEffects = advisor.SupportedEffects;
            DragDropEffects resultEffect = DragDrop.DoDragDrop(_draggedElement, data, supportedEffects);
            advisor.FinishDrag(_draggedElement, resultEffect);
            StopDragScroll();

            RemovePreviewAdorner();
            RemoveInsertionAdorner();

            _draggedElement = null;
            _topContainer = null;
        }

        /// <summary>
        /// A move strictly greater than the system minimum on either axis counts as a drag.
        /// </summary>
        public static bool IsDragGesture(Point startPoint, Point endPoint)
        {
            bool hGesture = Math.Abs(endPoint.X - startPoint.X) > SystemParameters.MinimumHorizontalDragDistance;
            bool vGesture = Math.Abs(endPoint.Y - startPoint.Y) > SystemParameters.MinimumVerticalDragDistance;

            return hGesture | vGesture;
        }

        /// <summary>
        /// Replaces any existing preview with one showing feedbackUI over the drop target, placed
        /// in the top container's adorner layer.
        /// </summary>
        private static void CreatePreviewAdorner(UIElement adornedElement, UIElement feedbackUI)
        {
            RemovePreviewAdorner();

            var layer = AdornerLayer.GetAdornerLayer(_topContainer);
            
            _previewAdorner = new DropPreviewAdorner(feedbackUI, adornedElement);
            layer.Add(_previewAdorner);
        }

        /// <summary>
        /// Recomputes the insertion type, separator direction and section for the current target.
        /// For None or the middle section it only sets the highlight; otherwise it builds an
        /// InsertionAdorner on the side given by the section.
        /// </summary>
        private static void CreateInsertionAdorner(object sender)
        {
            RemoveInsertionAdorner();

            if (_targetElement == null)
            {
                return;
            }

            var dropAdvisor = GetDropTargetAdvisor(sender as DependencyObject);
            // Read again here because DragOver can call this without going through DragEnter.
            _dropTargetInsertionType = dropAdvisor.GetDropTargetInsertionType(_targetElement);
            _dropTargetAdornerIsSeperatorHorizontal = dropAdvisor.GetTargetAdornerIsSeperatorHorizontal();

            if (_dropTargetInsertionType == DropTargetInsertionType.None)
            {
                FrameworkElementIsUnderState.SetIsUnderDragCursor(_targetElement, true);
                return;
            }
            else
            {
                _dropTargetLocation = GetDropTargetLocation(_targetElement, _dropTargetInsertionType, dropAdvisor.GetInsertionTargetSize(_targetElement), dropAdvisor.GetTargetAdornerIsSeperatorHorizontal());
                if (_dropTargetLocation == DropTargetLocation.MiddleSection)
                {
                    FrameworkElementIsUnderState.SetIsUnderDragCursor(_targetElement, true);
                    return;
                }

                FrameworkElementIsUnderState.SetIsUnderDragCursor(_targetElement, false);
            }

            // The insertion adorner uses the target's own adorner layer, unlike the preview, which
            // uses the top container's.
            var layer = AdornerLayer.GetAdornerLayer(_targetElement);
            
            // The layer goes to the constructor; RemoveInsertionAdorner later calls Detach instead
            // of removing it from a layer.
            _insertionAdorner = new InsertionAdorner(_dropTargetAdornerIsSeperatorHorizontal, _dropTargetLocation == DropTargetLocation.FirstSection, _targetElement, layer, dropAdvisor.GetInsertionAdornerMargin(_targetElement));
        }

        private static void RemovePreviewAdorner()
        {
            if (_previewAdorner != null)
            {
                var layer = AdornerLayer.GetAdornerLayer(_topContainer);
                layer.Remove(_previewAdorner);
                _previewAdorner = null;
            }
        }

        private static void RemoveInsertionAdorner()
        {
            if (_insertionAdorner != null)
            {
                _insertionAdorner.Detach();
                _insertionAdorner = null;
            }
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Splits the target along the separator's axis using the advisor-supplied size, not the
        /// render size. Example for BeforeAfterInside with a horizontal separator and height 60: Y
        /// below 20 is FirstSection, above 40 is LastSection, 20 to 40 is MiddleSection.
        /// BeforeAfter and BeforeInside split at the half, and any other type is MiddleSection.
        /// </summary>
        public static DropTargetLocation GetDropTargetLocation(FrameworkElement targetElement, DropTargetInsertionType insertionType, Size targetSize, bool isSeparatorHorizontal)
        {
            var mousePos = MouseUtilities.GetMousePosition(targetElement);
            var width = targetSize.Width;
            var height = targetSize.Height;

            if (insertionType == DropTargetInsertionType.BeforeAfter)
            {
                if (isSeparatorHorizontal)
                {
                    if (mousePos.Y < height / 2) return DropTargetLocation.FirstSection;
                    else return DropTargetLocation.LastSection;
                }
                else // separator is vertical
                {
                    if (mousePos.X < width / 2) return DropTargetLocation.FirstSection;
                    else return DropTargetLocation.LastSection;
                }
            }
            else if (insertionType == DropTargetInsertionType.BeforeAfterInside)
            {
                if (isSeparatorHorizontal)
                {
                    if (mousePos.Y < height / 3) return DropTargetLocation.FirstSection;
                    else if (mousePos.Y > (height / 3) * 2) return DropTargetLocation.LastSection;
                    else return DropTargetLocation.MiddleSection;
                }
                else // separator is vertical
                {
                    if (mousePos.X < width / 3) return DropTargetLocation.FirstSection;
                    else if (mousePos.X > (width / 3) * 2) return DropTargetLocation.LastSection;
                    else return DropTargetLocation.MiddleSection;
                }
            }
            else if (insertionType == DropTargetInsertionType.BeforeInside)
            {
                if (isSeparatorHorizontal)
                {
                    if (mousePos.Y < height / 2) return DropTargetLocation.FirstSection;
                    else return DropTargetLocation.MiddleSection;
                }
                else // separator is vertical
                {
                    if (mousePos.X < width / 2) return DropTargetLocation.FirstSection;
                    else return DropTargetLocation.MiddleSection;
                }
            }
            else // insertionType is Inside
            {
                return DropTargetLocation.MiddleSection;
            }
        }

        /// <summary>
        /// Returns the element in the VisualTree of a parent element.
        /// </summary>
        /// <param name="sender">The parent element being queried for its child.</param>
        /// <returns>The element in the parent that the mouse cursor is currently contained in.</returns>
        public static FrameworkElement GetTargetElement(UIElement sender, Type targetType)
        {
            // Use VisualTreeHelper to find the element in the VisualTree that is under the mouse.
            Point pt = MouseUtilities.GetMousePosition(sender);
            // InputHitTest returns the element at the cursor point within the drop target, which
            // is then matched to an element of the advisor's target type.
            UIElement uiElementUnderDragCursor = sender.InputHitTest(pt) as UIElement;

            FrameworkElement parentElement = VisualElementHelper.GetParentElement(uiElementUnderDragCursor, targetType);

            return parentElement;
        }

        /// <summary>
        /// Gets a UI element that represents the element being dragged around when doing Drag'N'Drop.
        /// </summary>
        /// <param name="draggedElt">The element being dragged.</param>
        /// <returns>The UIElement that represents the element being dragged by a mouse.</returns>
        public static UIElement GetVisualElement(UIElement draggedElt)
        {
            // A null element gives an empty Rectangle and leaves _draggedVisual as it was.
            if (draggedElt == null)
            {
                return new Rectangle();
            }

            Rectangle r = new Rectangle();
            r.Width = draggedElt.RenderSize.Width;
            r.Height = draggedElt.RenderSize.Height;
            r.VerticalAlignment = VerticalAlignment.Top;
            r.HorizontalAlignment = HorizontalAlignment.Left;

            // Kept in a static field so Cleanup can detach the brush from the dragged element
            // after the drop.
            _draggedVisual = new VisualBrush(draggedElt);
            // Stretch None draws the element at its own size instead of scaling it to the
            // rectangle.
            _draggedVisual.Stretch = Stretch.None;
            r.Fill = _draggedVisual;

            r.Opacity = .5;
            // Not hit-testable, so the semi-transparent copy under the cursor does not block
            // InputHitTest in GetTargetElement.
            r.IsHitTestVisible = false;

            return r;
        }
        #endregion
    }
}
