/*
 * Draws a selection outline with small resize handles over an appointment element, and turns
 * left-button drags on it into moves, resizes and owner changes of the appointment. A press
 * (HandleMouseLeftButtonDown) records the original start, end and owner and captures the mouse. If
 * no handle is under the pointer, it also enters move mode. While the button is held, OnMouseMove
 * works out new times from the parent view kind (week or day, month, or timeline) and sends each
 * proposed change through the appointment's Changing event before applying it; when no drag is
 * running it only tracks which handle is hovered. Losing capture ends the operation, raises the
 * Changed event and rolls back to the recorded values if a handler cancels it. OnRender fills in
 * the handle rectangles that OnMouseMove hit-tests, so hover detection depends on a render having
 * taken place. Mouse double-clicks are re-raised as this adorner's own routed events.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Media = System.Windows.Media;
using DevComponents.WpfSchedule.Model;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.ComponentModel;
namespace DevComponents.WpfSchedule
{
    /// <summary>
    /// Provides an adorner to selection of Appoupintmen view elementrs
    /// </summary>
    [DesignTimeVisible(false)]
    public class AppointmentSelectionAdorner : Adorner
    {
        #region Constructor
        /// <summary>
        /// Static constructor
        /// </summary>
        static AppointmentSelectionAdorner()
        {
            // Each of the three visual properties is registered with AffectsRender, so assigning a
            // new pen or brush redraws the adorner. The default is null, and OnRender then uses
            // its built-in black pen or white brush.
            SelectionPenProperty = DependencyProperty.Register("SelectionPen", typeof(Media.Pen), typeof(AppointmentSelectionAdorner),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
            SelectionBoxBackgroundProperty = DependencyProperty.Register("SelectionBoxBackground", typeof(Media.Brush), typeof(AppointmentSelectionAdorner),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
            SelectionBoxPenProperty = DependencyProperty.Register("SelectionBoxPen", typeof(Media.Pen), typeof(AppointmentSelectionAdorner),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

            // Nothing in WPF raises these two events by itself; HandleDoubleClick raises them from
            // ordinary button-down events. MouseDoubleClick bubbles and PreviewMouseDoubleClick
            // tunnels, like the standard mouse events.
            MouseDoubleClickEvent = EventManager.RegisterRoutedEvent("MouseDoubleClick", RoutingStrategy.Bubble, typeof(MouseButtonEventHandler), typeof(AppointmentSelectionAdorner));
            PreviewMouseDoubleClickEvent = EventManager.RegisterRoutedEvent("PreviewMouseDoubleClick", RoutingStrategy.Tunnel, typeof(MouseButtonEventHandler), typeof(AppointmentSelectionAdorner));
            // All four button-down events share one class handler, registered with
            // handledEventsToo set to true. HandleDoubleClick therefore still sees presses that
            // were already marked handled, including the left presses that OnMouseLeftButtonDown
            // marks handled. It tells preview from bubbling presses by the routed event.
            EventManager.RegisterClassHandler(typeof(AppointmentSelectionAdorner), UIElement.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(HandleDoubleClick), true);
            EventManager.RegisterClassHandler(typeof(AppointmentSelectionAdorner), UIElement.MouseLeftButtonDownEvent, new MouseButtonEventHandler(HandleDoubleClick), true);
            EventManager.RegisterClassHandler(typeof(AppointmentSelectionAdorner), UIElement.PreviewMouseRightButtonDownEvent, new MouseButtonEventHandler(HandleDoubleClick), true);
            EventManager.RegisterClassHandler(typeof(AppointmentSelectionAdorner), UIElement.MouseRightButtonDownEvent, new MouseButtonEventHandler(HandleDoubleClick), true);
        }
        /// <summary>
        /// Initializes new instance of the calendar view adorner class.
        /// </summary>
        /// <param name="adornedElement"></param>
        public AppointmentSelectionAdorner(AppointmentView adornedElement)
            : base(adornedElement)
        {
            // Snapping to device pixels works with the half-pixel offsets in OnRender: the
            // one-pixel handle borders land on whole pixels instead of blurring across two.
            this.SnapsToDevicePixels = true;
            // The parent view kind is read only once, here. It decides which handles OnRender
            // draws and which branch OnMouseMove and GetCalendarView take. If the element later
            // moves to a different kind of calendar view, the adorner keeps the value it read at
            // construction.
            _ParentView = CalendarView.GetParentView(this.AppointmentView);
        }

        #region Properties

        /// <summary>
        /// Gets Appointment view this adorner is bound to.
        /// </summary>
        public AppointmentView AppointmentView
        {
            // The constructor only accepts an AppointmentView, so this cast normally succeeds. The
            // other members still use an "as" cast and check for null.
            get { return this.AdornedElement as AppointmentView; }
        }
        #endregion

        #endregion

        #region Dependency Properties
        /// <summary>
        /// Identifies the SelectionPen dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionPenProperty;
        /// <summary>
        /// Gets or sets the Pen used to draw the appointment selection border.
        /// </summary>
        public Media.Pen SelectionPen
        {
            get { return (Media.Pen)GetValue(SelectionPenProperty); }
            set { SetValue(SelectionPenProperty, value); }
        }

        /// <summary>
        /// Identifies the SelectionBoxBackground dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionBoxBackgroundProperty;
        /// <summary>
        /// Gets or sets the brush used to draw background of the selection box.
        /// </summary>
        public Media.Brush SelectionBoxBackground
        {
            get { return (Media.Brush)GetValue(SelectionBoxBackgroundProperty); }
            set { SetValue(SelectionBoxBackgroundProperty, value); }
        }

        /// <summary>
        /// Identifies the SelectionBoxPen dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionBoxPenProperty;
        /// <summary>
        /// Gets or sets the Pen used to draw the selection box border.
        /// </summary>
        public Media.Pen SelectionBoxPen
        {
            get { return (Media.Pen)GetValue(SelectionBoxPenProperty); }
            set { SetValue(SelectionBoxPenProperty, value); }
        }
        #endregion
        #region Fields
        /// <summary>
        /// Hit rectangles for the four resize handles, in adorner coordinates. OnRender rebuilds
        /// them on every draw, and a rectangle stays Empty when its handle is not drawn. The top
        /// and bottom ones are inflated by 2 vertically and the left and right ones by 2
        /// horizontally, so they are easier to hit than the 5x5 box that is drawn.
        /// </summary>
        private Rect _BottomResizeBounds = Rect.Empty;
        private Rect _TopResizeBounds = Rect.Empty;
        private Rect _LeftResizeBounds = Rect.Empty;
        private Rect _RightResizeBounds = Rect.Empty;
        /// <summary>
        /// The cursor in place before SetCursor first replaced it. _CursorSet records that it was
        /// saved, so later SetCursor calls do not overwrite it with a resize or move cursor.
        /// </summary>
        private Cursor _OldCursor = null;
        private bool _CursorSet = false;
        /// <summary>
        /// The appointment start when move mode began. DateTime.MinValue means no move is recorded,
        /// and the Escape handling in OnKeyDown then does nothing.
        /// </summary>
        private DateTime _InitialMoveStartTime = DateTime.MinValue;
        private eCalendarView _ParentView = eCalendarView.None;
        /// <summary>
        /// A press in move mode stores this point in adorned-element coordinates. The first mouse
        /// move then re-stores it in adorner coordinates. Month and timeline moves subtract its X
        /// as the grab offset, and week moves measure vertical travel from its Y.
        /// </summary>
        private Point _MouseDownPoint = new Point();
        /// <summary>
        /// Values captured at the start of each press. RestoreOriginalAppointmentValues writes them
        /// back when a handler stops the operation or cancels the Changed event.
        /// </summary>
        private DateTime _OriginalAppointmentStartTime = DateTime.MinValue, _OriginalAppointmentEndTime = DateTime.MinValue;
        private string _OriginalOwner = "";
        /// <summary>
        /// The handle under the pointer. It is set while hovering and kept for the whole drag, so
        /// the drag keeps resizing that edge even after the pointer leaves the handle. It is
        /// cleared when capture is lost or RestoreCursor runs.
        /// </summary>
        private eMouseOverResize _MouseOverResize = eMouseOverResize.None;
        private bool _IsMoving = false;
        /// <summary>
        /// True from a press until the first timeline move that passes the 2-pixel dead zone. It
        /// keeps tiny pointer jitter just after the press from moving the appointment.
        /// </summary>
        private bool _MouseChangeOperationStart = false;
        /// <summary>
        /// True from a successful mouse capture at the press until capture is lost. The drag branch
        /// of OnMouseMove only runs while this is set.
        /// </summary>
        private bool _IsDragging = false;
        /// <summary>
        /// Set whenever a move, resize or owner change is applied. At capture loss it decides
        /// whether a Changed event is raised.
        /// </summary>
        private bool _AppointmentChanged = false;
        /// <summary>
        /// Set when a month or week move shifts the appointment to another day. If capture is then
        /// lost while the button is still down, OnLostMouseCapture starts a new drag instead of
        /// ending the operation.
        /// </summary>
        private bool _RestartAppointmentDrag = false;
        #endregion

        #region Event handlers
        /// <summary>
        /// Invoked when Appointment double-click event is invoked on the AppointmentView element.
        /// </summary>
        public event MouseButtonEventHandler MouseDoubleClick
        {
            // The accessors go through AddHandler and RemoveHandler, so handlers are stored in the
            // routed-event system and also fire when the event bubbles up from elsewhere.
            add { AddHandler(MouseDoubleClickEvent, value); }
            remove { RemoveHandler(MouseDoubleClickEvent, value); }
        }
        /// <summary>
        /// Identifies the MouseDoubleClick routed event.
        /// </summary>
        public static readonly RoutedEvent MouseDoubleClickEvent;
        /// <summary>
        /// Invoked when MouseDoubleClick is invoked.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected virtual void OnMouseDoubleClick(System.Windows.Input.MouseButtonEventArgs e)
        {
            // HandleDoubleClick has already set the RoutedEvent and Source on these arguments. A
            // derived class can override this to act before, or instead of, raising the event.
            RaiseEvent(e);
        }
        /// <summary>
        /// Invoked when preview Appointment double-click event is invoked on the AppointmentView element.
        /// </summary>
        public event MouseButtonEventHandler PreviewMouseDoubleClick
        {
            add { AddHandler(PreviewMouseDoubleClickEvent, value); }
            remove { RemoveHandler(PreviewMouseDoubleClickEvent, value); }
        }
        /// <summary>
        /// Identifies the PreviewMouseDoubleClick routed event.
        /// </summary>
        public static readonly RoutedEvent PreviewMouseDoubleClickEvent;
        /// <summary>
        /// Invoked when MouseDoubleClick is invoked.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected virtual void OnPreviewMouseDoubleClick(System.Windows.Input.MouseButtonEventArgs e)
        {
            // Raises the tunnelling preview variant. HandleDoubleClick calls this for the preview
            // left and right button-down events.
            RaiseEvent(e);
        }
        #endregion
        #region Private implementation
        protected override void OnInitialized(EventArgs e)
        {
            // Dynamic resource references to theme keys on ScheduleColors. When the resources
            // change, the pens and brush update, and because the properties are AffectsRender the
            // outline redraws.
            SetResourceReference(AppointmentSelectionAdorner.SelectionPenProperty, new ComponentResourceKey(typeof(ScheduleColors), ScheduleColors.SelectionPen));
            SetResourceReference(AppointmentSelectionAdorner.SelectionBoxBackgroundProperty, new ComponentResourceKey(typeof(ScheduleColors), ScheduleColors.SelectionBoxBackground));
            SetResourceReference(AppointmentSelectionAdorner.SelectionBoxPenProperty, new ComponentResourceKey(typeof(ScheduleColors), ScheduleColors.SelectionBoxPen));
            base.OnInitialized(e);
        }


        /// <summary>
        /// An appointment view can be edited only when it is not locked, has an appointment, and
        /// that appointment is not a recurring instance. Handles are drawn, presses start an
        /// operation and drag or hover logic runs only when this holds. The null check comes before
        /// IsRecurringInstance so that property is never read on a missing appointment.
        /// </summary>
        private bool IsEditable(AppointmentView app)
        {
            if (app.Locked || app.Appointment == null || app.Appointment.IsRecurringInstance)
                return false;
            return true;
        }

        /// <summary>
        /// Draws the outline and, for editable appointments, the handles that fit the parent view.
        /// It also resets the four hit rectangles that OnMouseMove uses to detect hovering.
        /// </summary>
        protected override void OnRender(Media.DrawingContext dc)
        {
            Rect adornerBounds = new Rect(this.RenderSize);

            // When the adorner is under 2 pixels in either direction nothing is drawn. The hit
            // rectangles then keep the values from the previous render.
            if (adornerBounds.Width < 2 || adornerBounds.Height < 2)
                return;

            AppointmentView appView = this.AdornedElement as AppointmentView;
            Media.Pen pen = this.SelectionPen;
            if (pen == null)
                pen = new Media.Pen(Media.Brushes.Black, 2);

            if (appView != null)
            {

                // When both ends of the appointment are inside the view and all corners share one
                // radius, a single rounded rectangle is drawn using the top-left radius. Otherwise
                // the outline is a path geometry built from the individual corner radii and the
                // border thickness.
                if (appView.StartTimeInView && appView.EndTimeInView && DrawingHelpers.IsUniform(appView.CornerRadius))
                {
                    dc.DrawRoundedRectangle(null, pen, adornerBounds, appView.CornerRadius.TopLeft, appView.CornerRadius.TopLeft);
                }
                else
                {
                    StreamGeometry geometry = new StreamGeometry();
                    using (StreamGeometryContext cxt = geometry.Open())
                    {
                        DrawingHelpers.CreateCornerRadiusGeometry(cxt, adornerBounds, new CornerRadiusDescriptor(appView.CornerRadius, appView.BorderThickness, true));
                    }
                    dc.DrawGeometry(null, pen, geometry);
                }
                // All four rectangles are cleared before the handles are drawn again. A handle
                // from an earlier render, or from a time when the appointment was editable,
                // therefore cannot be hit once it is no longer drawn.
                _TopResizeBounds = Rect.Empty;
                _BottomResizeBounds = Rect.Empty;
                _LeftResizeBounds = Rect.Empty;
                _RightResizeBounds = Rect.Empty;
                if (IsEditable(appView))
                {
                    // Non-all-day appointments get vertical (top and bottom) handles in week view,
                    // or when no parent view was found. Month and timeline views get horizontal
                    // handles instead. All-day appointments in week view get no handles.
                    if (!appView.IsAllDayEvent && (_ParentView == eCalendarView.None || _ParentView == eCalendarView.Week))
                    {
                        // Top
                        // Bottom
                        Rect resizeBox = new Rect(new Size(5, 5));
                        // The handle is centred horizontally, and the 0.5 puts its one-pixel
                        // border on whole pixels. Example with an adorner of 100x40: X =
                        // Round(47.5) + 0.5 = 48.5 (Math.Round rounds halves to even), and Y =
                        // Round(40 - 4) + 0.5 = 36.5. The box spans 36.5 to 41.5 and so straddles
                        // the bottom edge.
                        resizeBox.X = Math.Round(adornerBounds.X + (adornerBounds.Width - resizeBox.Width) / 2) + 0.5;
                        resizeBox.Y = Math.Round(adornerBounds.Bottom - (resizeBox.Height - 1)) + 0.5;
                        pen = this.SelectionBoxPen;
                        if (pen == null)
                            pen = new Media.Pen(Media.Brushes.Black, 1);
                        Media.Brush brush = this.SelectionBoxBackground;
                        if (brush == null)
                            brush = Media.Brushes.White;
                        dc.DrawRectangle(brush, pen, resizeBox);
                        _BottomResizeBounds = resizeBox;
                        // The hit area grows 2 pixels up and down, to 34.5–43.5 in the example.
                        // OnMouseMove checks only Y for the top and bottom handles, so the whole
                        // width of that band counts, not just the drawn box.
                        _BottomResizeBounds.Inflate(0, 2);

                        // The top box keeps the same X and is placed at -1.5, spanning -1.5 to 3.5
                        // across the top edge.
                        resizeBox.Y = adornerBounds.Y - 1 - 0.5;

                        dc.DrawRectangle(brush, pen, resizeBox);
                        _TopResizeBounds = resizeBox;
                        _TopResizeBounds.Inflate(0, 2);
                    }
                    else if (_ParentView == eCalendarView.Month)
                    {
                        //Left
                        // Right

                        Rect resizeBox = new Rect(new Size(5, 5));
                        // The handle is centred vertically and placed on the right edge. With an
                        // adorner of 100x20: Y = Round(7.5) + 0.5 = 8.5, and X = Round(100 - 3) +
                        // 0.5 = 97.5, so the box spans 97.5–102.5. The left box later goes at X =
                        // -2.5.
                        resizeBox.Y = Math.Round(adornerBounds.Y + (adornerBounds.Height - resizeBox.Height) / 2) + 0.5;
                        resizeBox.X = Math.Round(adornerBounds.Right - (resizeBox.Width - 2)) + 0.5;
                        pen = this.SelectionBoxPen;
                        if (pen == null)
                            pen = new Media.Pen(Media.Brushes.Black, 1);

                        Media.Brush brush = this.SelectionBoxBackground;
                        if (brush == null)
                            brush = Media.Brushes.White;
                        // A handle is drawn only for an end that is shown in this view. A bar that
                        // continues into another week row has no handle on the cut side, and its
                        // rectangle stays Empty so it cannot be hit.
                        if (appView.EndTimeInView)
                        {
                            dc.DrawRectangle(brush, pen, resizeBox);
                            _RightResizeBounds = resizeBox;
                            // The hit area widens 2 pixels each way. OnMouseMove checks only X for
                            // the left and right handles, so any height at that horizontal
                            // position counts.
                            _RightResizeBounds.Inflate(2, 0);
                        }
                        else
                            _RightResizeBounds = Rect.Empty;

                        resizeBox.X = adornerBounds.X - 2 - 0.5;
                        if (appView.StartTimeInView)
                        {
                            dc.DrawRectangle(brush, pen, resizeBox);
                            _LeftResizeBounds = resizeBox;
                            _LeftResizeBounds.Inflate(2, 0);
                        }
                        else
                            _LeftResizeBounds = Rect.Empty;
                    }
                    else if (_ParentView == eCalendarView.Timeline)
                    {
                        //Left
                        // Right
                        Rect resizeBox = new Rect(new Size(5, 5));
                        // The timeline uses the same handle geometry and visibility rules as the
                        // month branch; any change to one should be made to the other as well.
                        resizeBox.Y = Math.Round(adornerBounds.Y + (adornerBounds.Height - resizeBox.Height) / 2) + 0.5;
                        resizeBox.X = Math.Round(adornerBounds.Right - (resizeBox.Width - 2)) + 0.5;
                        pen = this.SelectionBoxPen;
                        if (pen == null)
                            pen = new Media.Pen(Media.Brushes.Black, 1);

                        Media.Brush brush = this.SelectionBoxBackground;
                        if (brush == null)
                            brush = Media.Brushes.White;
                        if (appView.EndTimeInView)
                        {
                            dc.DrawRectangle(brush, pen, resizeBox);
                            _RightResizeBounds = resizeBox;
                            _RightResizeBounds.Inflate(2, 0);
                        }
                        else
                            _RightResizeBounds = Rect.Empty;

                        resizeBox.X = adornerBounds.X - 2 - 0.5;
                        if (appView.StartTimeInView)
                        {
                            dc.DrawRectangle(brush, pen, resizeBox);
                            _LeftResizeBounds = resizeBox;
                            _LeftResizeBounds.Inflate(2, 0);
                        }
                        else
                            _LeftResizeBounds = Rect.Empty;
                    }
                }
            }
            else
                dc.DrawRoundedRectangle(Media.Brushes.Transparent, pen, adornerBounds, 6, 6);

            base.OnRender(dc);
        }

        /// <summary>
        /// While the left button is held, leaving the adorner does not reset the cursor or the
        /// hovered handle. A resize or move cursor therefore survives the pointer moving past the
        /// edge during a drag.
        /// </summary>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed)
                RestoreCursor();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Puts back the saved cursor only if SetCursor replaced it. It always clears the hovered
        /// handle, so the next press starts a move unless a handle is detected again first.
        /// </summary>
        private void RestoreCursor()
        {
            if (_CursorSet)
                this.Cursor = _OldCursor;
            _OldCursor = null;
            _CursorSet = false;
            _MouseOverResize = eMouseOverResize.None;
        }

        private void UpdateReminders(DateTime oldStartTime)
        {
        }

        /// <summary>
        /// Called when a Changing handler sets StopAction. The changed flag is cleared before the
        /// capture is released, so the capture-loss handling that follows raises no Changed event.
        /// The recorded start, end and owner are written back.
        /// </summary>
        internal void StopDragDropOperation()
        {
            _AppointmentChanged = false;
            RestoreOriginalAppointmentValues();
            ReleaseMouseCapture();
        }

        /// <summary>
        /// Each property is assigned only when it differs from the recorded value. The recorded
        /// values come from the most recent press; before any press they are the initial field
        /// values.
        /// </summary>
        private void RestoreOriginalAppointmentValues()
        {
            AppointmentView app = this.AdornedElement as AppointmentView;
            if (app != null)
            {
                Model.Appointment a = app.Appointment;
                if (a.StartTime != _OriginalAppointmentStartTime)
                    a.StartTime = _OriginalAppointmentStartTime;
                if (a.EndTime != _OriginalAppointmentEndTime)
                    a.EndTime = _OriginalAppointmentEndTime;
                if (a.OwnerKey != _OriginalOwner)
                    a.OwnerKey = _OriginalOwner;
            }
        }

        /// <summary>
        /// During a captured left-button drag, this works out and applies one step of a resize or
        /// move for each mouse-move event. Otherwise it updates which resize handle is hovered and
        /// sets the matching cursor. Every change is first offered to the Changing event, in the
        /// same way: StopAction aborts and rolls back the whole operation, and Cancel skips only
        /// that step.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            AppointmentView app = this.AdornedElement as AppointmentView;
            // Set when an owner transfer was detected on this move. The week branch then skips the
            // vertical time shift, so one mouse move does not change both the owner and the time.
            bool viewTransfer = false;
            if (app != null && IsEditable(app))
            {
                Point pt = e.GetPosition(this);
                // The first move after a move-mode press only re-stores the press point in adorner
                // coordinates and changes nothing. Later vertical thresholds are measured from
                // that point.
                if (_FirstMouseMove)
                {
                    _FirstMouseMove = false;
                    _MouseDownPoint = pt;
                    base.OnMouseMove(e);
                    return;
                }
                // The drag branch needs both the held button and a capture taken by a press. Any
                // other move goes to handle-hover detection below.
                if (e.LeftButton == MouseButtonState.Pressed && _IsDragging)
                {
                    if (app.StartTime != null && app.EndTime != null)
                    {
                        // The threshold is half the time-slot slice height. For example, with a
                        // slice height of 20 the top edge has to be dragged 10 pixels past its
                        // position before the start shifts by one period.
                        double threshold = GetHalfHourHeight() / 2f;
                        if (_MouseOverResize == eMouseOverResize.Top)
                        {
                            // Pointer at least threshold above the adorner top: the start moves
                            // one period earlier (GetNextPeriod with false). Pointer more than
                            // threshold below the top: the start moves one period later. In
                            // between nothing happens. Each mouse-move event shifts the start by
                            // at most one period.
                            if (pt.Y <= -threshold)
                            {
                                DateTime nextTime = DateHelper.GetNextPeriod(app.StartTime.Value, app.TimeSlotDuration, false);
                                // The new start must be on the same day as the end and before it.
                                // A resize from the top can therefore neither cross midnight nor
                                // make the appointment zero-length or reversed.
                                if (DateTimeHelper.IsSameDay(nextTime, app.EndTime.Value) && nextTime < app.EndTime.Value)
                                {
                                    // The arguments carry the proposed start and the unchanged
                                    // end, so handlers see the result before it is applied.
                                    AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.AppointmentResized, nextTime, app.EndTime.Value);
                                    app.InvokeAppointmentChanging(eventArgs);
                                    if (eventArgs.StopAction)
                                    {
                                        StopDragDropOperation();
                                        return;
                                    }
                                    if (!eventArgs.Cancel)
                                    {
                                        DateTime oldStartTime = app.StartTime.Value;
                                        app.StartTime = nextTime;
                                        UpdateReminders(oldStartTime);
                                        _AppointmentChanged = true;
                                    }
                                }
                            }
                            else if (pt.Y > threshold)
                            {
                                // Same rules as the earlier step, going one period later. The
                                // check against the end stops the start from reaching or passing
                                // it.
                                DateTime nextTime = DateHelper.GetNextPeriod(app.StartTime.Value, app.TimeSlotDuration, true);
                                if (DateTimeHelper.IsSameDay(nextTime, app.EndTime.Value) && nextTime < app.EndTime.Value)
                                {
                                    AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.AppointmentResized, nextTime, app.EndTime.Value);
                                    app.InvokeAppointmentChanging(eventArgs);
                                    if (eventArgs.StopAction)
                                    {
                                        StopDragDropOperation();
                                        return;
                                    }
                                    if (!eventArgs.Cancel)
                                    {
                                        DateTime oldStartTime = app.StartTime.Value;
                                        app.StartTime = nextTime;
                                        UpdateReminders(oldStartTime);
                                        _AppointmentChanged = true;
                                    }
                                }
                            }
                        }
                        else if (_MouseOverResize == eMouseOverResize.Bottom)
                        {
                            // For the bottom handle, the reference is the adorner height. A
                            // pointer at or above Height − threshold pulls the end one period
                            // earlier, and one below Height + threshold pushes it one period
                            // later. That leaves a dead band 2 × threshold wide around the bottom
                            // edge.
                            if (pt.Y <= this.RenderSize.Height - threshold)
                            {
                                DateTime nextTime = DateHelper.GetNextPeriod(app.EndTime.Value, app.TimeSlotDuration, false);
                                // The new end must stay on the start's day and after the start,
                                // the mirror of the top-handle rule.
                                if (DateTimeHelper.IsSameDay(nextTime, app.StartTime.Value) && nextTime > app.StartTime.Value)
                                {
                                    AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.AppointmentResized, app.StartTime.Value, nextTime);
                                    app.InvokeAppointmentChanging(eventArgs);
                                    if (eventArgs.StopAction)
                                    {
                                        StopDragDropOperation();
                                        return;
                                    }
                                    if (!eventArgs.Cancel)
                                    {
                                        app.EndTime = nextTime;
                                        _AppointmentChanged = true;
                                    }
                                }
                            }
                            else if (pt.Y > this.RenderSize.Height + threshold)
                            {
                                DateTime nextTime = DateHelper.GetNextPeriod(app.EndTime.Value, app.TimeSlotDuration, true);
                                if (DateTimeHelper.IsSameDay(nextTime, app.StartTime.Value) && nextTime > app.StartTime.Value)
                                {
                                    AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.AppointmentResized, app.StartTime.Value, nextTime);
                                    app.InvokeAppointmentChanging(eventArgs);
                                    if (eventArgs.StopAction)
                                    {
                                        StopDragDropOperation();
                                        return;
                                    }
                                    if (!eventArgs.Cancel)
                                    {
                                        app.EndTime = nextTime;
                                        _AppointmentChanged = true;
                                    }
                                }
                            }
                        }
                        else if (_MouseOverResize == eMouseOverResize.Left)
                        {
                            // In a timeline, the left handle follows the time under the pointer in
                            // the hosting TimelinePanel, in panel coordinates.
                            if (_ParentView == eCalendarView.Timeline)
                            {
                                TimelinePanel panel = GetTimelinePanel();
                                if (panel != null)
                                {
                                    Point ptTimeline = e.GetPosition(panel);

                                    // GetTimeAt may return no value, for example when the pointer
                                    // is outside the timeline's time range. The move is then
                                    // ignored.
                                    DateTime? date = panel.GetTimeAt(ptTimeline);
                                    if (date.HasValue)
                                    {

                                        // With Alt held, the time is taken in proportion to
                                        // pixels: ViewStartDate + Round(x / ActualWidth × view
                                        // minutes). Example: a 1440-minute view 720 pixels wide
                                        // with x = 150 gives 300 minutes, 05:00 after the view
                                        // start. Without Alt, the time returned by GetTimeAt is
                                        // moved one PeriodDurationMinutes later.
                                        if ((Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt)))
                                            date = panel.ViewStartDate.AddMinutes(Math.Round((ptTimeline.X / panel.ActualWidth) * panel.ActualViewEndDate.Subtract(panel.ViewStartDate).TotalMinutes));
                                        else
                                            date = date.Value.AddMinutes(panel.PeriodDurationMinutes);

                                        // The new start must be before the current end; the
                                        // comparison with the nullable EndTime is a lifted
                                        // comparison.
                                        if (date.Value < app.EndTime)
                                        {
                                            AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.AppointmentResized, date.Value, app.EndTime.Value);
                                            app.InvokeAppointmentChanging(eventArgs);
                                            if (eventArgs.StopAction)
                                            {
                                                StopDragDropOperation();
                                                return;
                                            }
                                            if (!eventArgs.Cancel)
                                            {
                                                DateTime oldStartTime = app.StartTime.Value;
                                                app.StartTime = date.Value;
                                                UpdateReminders(oldStartTime);
                                                _AppointmentChanged = true;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // In month view, the left handle snaps to whole days. Only the
                                // week row that directly hosts the appointment view is asked for
                                // the date under the pointer.
                                MonthWeekPart weekPart = GetMonthWeekPart();
                                if (weekPart != null)
                                {
                                    Point ptWeek = e.GetPosition(weekPart);
                                    DateTime? date = weekPart.GetDateAt(ptWeek);
                                    if (date.HasValue)
                                    {
                                        // An end exactly at midnight is treated as one second
                                        // earlier, so it counts as the previous day. Example: an
                                        // end of Tue 00:00 becomes Mon 23:59:59.
                                        DateTime appEnd = app.EndTime.Value;
                                        if (DateTimeHelper.IsBeginningOfDay(appEnd))
                                            appEnd = appEnd.AddSeconds(-1);
                                        // No change is made when the target day is the start day
                                        // or the adjusted end day and the end's time of day is not
                                        // later than the start's. Example: for Mon 10:00–Wed
                                        // 09:00, pointing at Monday or Wednesday does nothing.
                                        if (!((DateTimeHelper.IsSameDay(date.Value, app.StartTime.Value) || DateTimeHelper.IsSameDay(date.Value, appEnd)) && appEnd.TimeOfDay <= app.StartTime.Value.TimeOfDay))
                                        {
                                            // Whole days between the start's date and the target,
                                            // rounded up, negative when the target is earlier. The
                                            // time of day is kept. Example: start Wed 10:00,
                                            // target Mon 00:00 gives 2 days, negated to −2 because
                                            // the start is later, so the new start is Mon 10:00.
                                            int days = (int)Math.Ceiling(Math.Abs(app.StartTime.Value.Date.Subtract(date.Value).TotalDays));
                                            if (app.StartTime.Value > date.Value)
                                                days = days * -1;
                                            DateTime dateNew = app.StartTime.Value.AddDays(days);
                                            // The shifted start must still be before the end;
                                            // otherwise the step is dropped without raising
                                            // Changing.
                                            if (dateNew < app.EndTime)
                                            {
                                                AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.AppointmentResized, dateNew, app.EndTime.Value);
                                                app.InvokeAppointmentChanging(eventArgs);
                                                if (eventArgs.StopAction)
                                                {
                                                    StopDragDropOperation();
                                                    return;
                                                }
                                                if (!eventArgs.Cancel)
                                                {
                                                    DateTime oldStartTime = app.StartTime.Value;
                                                    app.StartTime = dateNew;
                                                    UpdateReminders(oldStartTime);
                                                    _AppointmentChanged = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        else if (_MouseOverResize == eMouseOverResize.Right)
                        {
                            // In a timeline, the right handle follows the time under the pointer.
                            // Unlike the left handle, no period is added when Alt is not held.
                            if (_ParentView == eCalendarView.Timeline)
                            {
                                TimelinePanel panel = GetTimelinePanel();
                                if (panel != null)
                                {
                                    Point ptTimeline = e.GetPosition(panel);
                                    DateTime? date = panel.GetTimeAt(ptTimeline);
                                    if (date.HasValue)
                                    {
                                        if (Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt))
                                            date = panel.ViewStartDate.AddMinutes(Math.Round((ptTimeline.X / panel.ActualWidth) * panel.ActualViewEndDate.Subtract(panel.ViewStartDate).TotalMinutes));
                                        // The new end must stay after the start, the mirror of the
                                        // left-handle check.
                                        if (date.Value > app.StartTime)
                                        {
                                            AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.AppointmentResized, app.StartTime.Value, date.Value);
                                            app.InvokeAppointmentChanging(eventArgs);
                                            if (eventArgs.StopAction)
                                            {
                                                StopDragDropOperation();
                                                return;
                                            }
                                            if (!eventArgs.Cancel)
                                            {
                                                app.EndTime = date.Value;
                                                _AppointmentChanged = true;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                MonthWeekPart weekPart = GetMonthWeekPart();
                                if (weekPart != null)
                                {
                                    Point ptWeek = e.GetPosition(weekPart);
                                    DateTime? date = weekPart.GetDateAt(ptWeek);
                                    if (date.HasValue)
                                    {
                                        // The same midnight adjustment and no-change rule as the
                                        // left handle, so a midnight end is compared as belonging
                                        // to the previous day.
                                        DateTime appEnd = app.EndTime.Value;
                                        if (DateTimeHelper.IsBeginningOfDay(appEnd))
                                            appEnd = appEnd.AddSeconds(-1);
                                        if (!((DateTimeHelper.IsSameDay(date.Value, app.StartTime.Value) || DateTimeHelper.IsSameDay(date.Value, appEnd)) && appEnd.TimeOfDay <= app.StartTime.Value.TimeOfDay))
                                        {
                                            // Days are counted from the adjusted end's date but
                                            // added to the real EndTime, so a midnight end stays
                                            // at midnight. Example: end Wed 00:00 (adjusted Tue
                                            // 23:59:59) with target Thu gives +2, so the new end
                                            // is Fri 00:00 and the appointment covers Thursday.
                                            // With target Mon the count is −1, giving Tue 00:00.
                                            int days = (int)Math.Ceiling(Math.Abs(appEnd.Date.Subtract(date.Value).TotalDays));
                                            if (appEnd > date)
                                                days = days * -1;
                                            DateTime dateNew = app.EndTime.Value.AddDays(days);
                                            // The new end must be after the start; a drag past the
                                            // start does nothing.
                                            if (dateNew > app.StartTime)
                                            {
                                                AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.AppointmentResized, app.StartTime.Value, dateNew);
                                                app.InvokeAppointmentChanging(eventArgs);
                                                if (eventArgs.StopAction)
                                                {
                                                    StopDragDropOperation();
                                                    return;
                                                }
                                                if (!eventArgs.Cancel)
                                                {
                                                    app.EndTime = dateNew;
                                                    _AppointmentChanged = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else if (_IsMoving) // Move is in progress
                        {
                            // Month move: the appointment jumps by whole days to the day under the
                            // pointer, keeping its time of day.
                            if (_ParentView == eCalendarView.Month)
                            {
                                MonthCalendarView monthView = GetMonthCalendarView();
                                if (monthView != null)
                                {
                                    Point ptMonth = e.GetPosition(monthView);
                                    // Once the pointer leaves the month view, no date move
                                    // happens, and this mouse move ends after the possible owner
                                    // transfer below.
                                    if (!new Rect(monthView.RenderSize).Contains(ptMonth))
                                    {
                                        // if monht view and outside - check if the mouse is over another calendar view - in multi-user or rollover condition
                                        if (!string.IsNullOrEmpty(monthView.DisplayedOwnerKey))
                                        {
                                            // An owner transfer is considered only when this view
                                            // shows a single owner and the parent CalendarView
                                            // allows multi-user drag and drop. It happens when the
                                            // hit test lands on another owner's appointments
                                            // panel.
                                            CalendarView view = GetCalendarView();
                                            if (view != null && view.EnableMultiUserDragDrop)
                                            {
                                                CalendarHitTestResult results = view.HitTest(e.GetPosition(view));
                                                if (results.Part == eCalendarPart.AppointmentsPanel && results.OwnerKey != monthView.DisplayedOwnerKey)
                                                {
                                                    AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.OwnerChanged, app.StartTime.Value, app.EndTime.Value);
                                                    app.InvokeAppointmentChanging(eventArgs);
                                                    if (eventArgs.StopAction)
                                                    {
                                                        StopDragDropOperation();
                                                        return;
                                                    }
                                                    if (!eventArgs.Cancel)
                                                    {
                                                        // The owner is assigned and the Changed event with
                                                        // OwnerChanged is raised straight away, whereas time
                                                        // changes are reported only when capture is lost.
                                                        // The selection adorner is then refreshed.
                                                        app.Appointment.OwnerKey = results.OwnerKey;
                                                        app.RefreshSelectionAdorner();
                                                        _AppointmentChanged = true;
                                                        app.InvokeAppointmentChanged(eAppointmentChangeType.OwnerChanged);
                                                    }
                                                    viewTransfer = true;
                                                }
                                            }
                                        }
                                        return;
                                    }
                                    // Each week row is asked for the date under the pointer in its
                                    // own coordinates. The first row that proposes a day different
                                    // from the appointment's ends the loop, whether or not the
                                    // change is accepted.
                                    foreach (MonthWeekPart part in monthView.WeekParts)
                                    {
                                        Point ptMonthWeekPart = e.GetPosition(part);

                                        // For all-day and multi-day bars, the grab offset is
                                        // subtracted so that the bar's left edge, not the pointer,
                                        // chooses the date. Example: a bar grabbed 30 pixels from
                                        // its left and a pointer at x = 130 looks up the date at x
                                        // = 100.
                                        if (app.IsAllDayOrMultiDayEvent)
                                            ptMonthWeekPart.Offset(-_MouseDownPoint.X, 0);

                                        DateTime? date = part.GetDateAt(ptMonthWeekPart);
                                        if (date.HasValue)
                                        {
                                            DateTime appDate = app.StartTime.Value.Date;
                                            // A bar that began before this row but is shown in it
                                            // is compared against the row's first day. Its
                                            // continuing segment is then not treated as already
                                            // moved just because its real start is in an earlier
                                            // week.
                                            if (appDate < part.FirstDayOfWeek && part.Children.Contains(app))
                                                appDate = part.FirstDayOfWeek;
                                            if (!DateTimeHelper.IsExactSameDay(date.Value, appDate))
                                            {
                                                // The new start keeps the hour and minute and drops
                                                // the seconds, and the proposed end keeps the
                                                // duration. Example: 14:30–16:00 dropped on Friday
                                                // proposes Fri 14:30–16:00.
                                                DateTime dateNew = new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, app.StartTime.Value.Hour, app.StartTime.Value.Minute, 0);
                                                AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.AppointmentMoved, dateNew, dateNew.Add(app.EndTime.Value.Subtract(app.StartTime.Value)));
                                                app.InvokeAppointmentChanging(eventArgs);
                                                if (eventArgs.StopAction)
                                                {
                                                    StopDragDropOperation();
                                                    return;
                                                }
                                                if (!eventArgs.Cancel)
                                                {
                                                    // The restart flag is set before MoveTo. If capture
                                                    // is then lost while the button is still down,
                                                    // OnLostMouseCapture starts a new drag instead of
                                                    // ending the operation.
                                                    this._RestartAppointmentDrag = true;
                                                    app.Appointment.MoveTo(dateNew);
                                                    _AppointmentChanged = true;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (_ParentView == eCalendarView.Timeline)
                            {
                                TimelinePanel panel = GetTimelinePanel();
                                if (panel != null)
                                {
                                    TimelineCalendarView timelineView = this.GetTimelineCalendarView();
                                    if (timelineView != null)
                                    {
                                        if (new Rect(timelineView.RenderSize).Contains(e.GetPosition(timelineView)))
                                        {
                                            Point ptMonth = e.GetPosition(AdornedElement);
                                            // While the operation has just started, moves of under
                                            // 2 pixels in both directions from the press point are
                                            // ignored. After the first larger move the flag is
                                            // cleared, and small movements count from then on.
                                            if (_MouseChangeOperationStart && Math.Abs(ptMonth.X - _MouseDownPoint.X) < 2 && Math.Abs(ptMonth.Y - _MouseDownPoint.Y) < 2)
                                                return;

                                            _MouseChangeOperationStart = false;
                                            Point ptTimeline = e.GetPosition(panel);
                                            // The grab offset, less one pixel, is subtracted so
                                            // the time is read at the appointment's left edge, not
                                            // at the pointer.
                                            ptTimeline.Offset(-_MouseDownPoint.X + 1, 0);

                                            DateTime? date = panel.GetTimeAt(ptTimeline);
                                            if (!date.HasValue)
                                                return;

                                            // The same Alt-key proportional formula as the
                                            // timeline resize, applied to the offset position.
                                            if ((Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt)))
                                                date = panel.ViewStartDate.AddMinutes(Math.Round((ptTimeline.X / panel.ActualWidth) * panel.ActualViewEndDate.Subtract(panel.ViewStartDate).TotalMinutes));

                                            // Seconds are dropped and the duration is kept.
                                            // Timeline moves do not set the restart flag.
                                            DateTime dateNew = new DateTime(date.Value.Year, date.Value.Month, date.Value.Day, date.Value.Hour, date.Value.Minute, 0);
                                            AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.AppointmentMoved, dateNew, dateNew.Add(app.EndTime.Value.Subtract(app.StartTime.Value)));
                                            app.InvokeAppointmentChanging(eventArgs);
                                            if (eventArgs.StopAction)
                                            {
                                                StopDragDropOperation();
                                                return;
                                            }
                                            if (!eventArgs.Cancel)
                                            {
                                                app.Appointment.MoveTo(dateNew);
                                                _AppointmentChanged = true;
                                            }
                                        }
                                        else if (timelineView != null && !string.IsNullOrEmpty(timelineView.DisplayedOwnerKey))
                                        {
                                            // Outside the timeline view, an owner transfer follows
                                            // the same rules as in month view.
                                            CalendarView view = GetCalendarView();
                                            if (view != null && view.EnableMultiUserDragDrop)
                                            {
                                                CalendarHitTestResult results = view.HitTest(e.GetPosition(view));
                                                if (results.Part == eCalendarPart.AppointmentsPanel && results.OwnerKey != timelineView.DisplayedOwnerKey)
                                                {
                                                    AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.OwnerChanged, app.StartTime.Value, app.EndTime.Value);
                                                    app.InvokeAppointmentChanging(eventArgs);
                                                    if (eventArgs.StopAction)
                                                    {
                                                        StopDragDropOperation();
                                                        return;
                                                    }
                                                    if (!eventArgs.Cancel)
                                                    {
                                                        app.Appointment.OwnerKey = results.OwnerKey;
                                                        app.RefreshSelectionAdorner();
                                                        _AppointmentChanged = true;
                                                        app.InvokeAppointmentChanged(eAppointmentChangeType.OwnerChanged);
                                                    }
                                                    viewTransfer = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                WeekCalendarView weekView = GetWeekCalendarView();
                                if (weekView != null)
                                {
                                    if (new Rect(weekView.RenderSize).Contains(e.GetPosition(weekView)))
                                    {
                                        // see if first day of the week view is transferred to another day
                                        if (_ParentView == eCalendarView.Week)
                                        {
                                            // In week view, the pointer is converted through
                                            // screen coordinates into the HourViewPanel hosting
                                            // the appointment. Leaving that column to the left
                                            // shifts the appointment one day earlier if its start
                                            // is after the week's StartDate. Leaving it to the
                                            // right shifts it one day later if its end is before
                                            // the week's EndDate.
                                            HourViewPanel panel = app.Parent as HourViewPanel;
                                            Point mousePos = panel != null ? panel.PointFromScreen(this.PointToScreen(pt)) : new Point();
                                            if (panel != null && (mousePos.X < 0 || mousePos.X > panel.ActualWidth))
                                            {
                                                if (mousePos.X < 0 && app.StartTime.Value.Date > weekView.StartDate)
                                                {
                                                    DateTime date = app.StartTime.Value.AddDays(-1);
                                                    AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.AppointmentMoved, date, date.Add(app.EndTime.Value.Subtract(app.StartTime.Value)));
                                                    app.InvokeAppointmentChanging(eventArgs);
                                                    if (eventArgs.StopAction)
                                                    {
                                                        StopDragDropOperation();
                                                        return;
                                                    }
                                                    if (!eventArgs.Cancel)
                                                    {
                                                        this._RestartAppointmentDrag = true;
                                                        app.Appointment.MoveTo(date);
                                                        _AppointmentChanged = true;
                                                    }
                                                    // Returning here skips the vertical time shift for
                                                    // this move, so a move between days never also
                                                    // changes the time in the same step.
                                                    return;
                                                }
                                                else if (mousePos.X > 0 && app.EndTime.Value.Date < weekView.EndDate)
                                                {
                                                    // Reached only when the pointer is past the right
                                                    // edge of the column. The start moves one day
                                                    // forward with its full time of day, and the
                                                    // duration is kept.
                                                    DateTime date = app.StartTime.Value.AddDays(1);
                                                    AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.AppointmentMoved, date, date.Add(app.EndTime.Value.Subtract(app.StartTime.Value)));
                                                    app.InvokeAppointmentChanging(eventArgs);
                                                    if (eventArgs.StopAction)
                                                    {
                                                        StopDragDropOperation();
                                                        return;
                                                    }
                                                    if (!eventArgs.Cancel)
                                                    {
                                                        this._RestartAppointmentDrag = true;
                                                        app.Appointment.MoveTo(date);
                                                        _AppointmentChanged = true;
                                                    }
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                    else if (!string.IsNullOrEmpty(weekView.DisplayedOwnerKey))
                                    {
                                        // Outside the week view, an owner transfer follows the
                                        // same rules as in the month and timeline views.
                                        CalendarView view = GetCalendarView();
                                        if (view != null && view.EnableMultiUserDragDrop)
                                        {
                                            CalendarHitTestResult results = view.HitTest(e.GetPosition(view));
                                            if (results.Part == eCalendarPart.AppointmentsPanel && results.OwnerKey != weekView.DisplayedOwnerKey)
                                            {
                                                AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.OwnerChanged, app.StartTime.Value, app.EndTime.Value);
                                                app.InvokeAppointmentChanging(eventArgs);
                                                if (eventArgs.StopAction)
                                                {
                                                    StopDragDropOperation();
                                                    return;
                                                }
                                                if (!eventArgs.Cancel)
                                                {
                                                    app.Appointment.OwnerKey = results.OwnerKey;
                                                    app.RefreshSelectionAdorner();
                                                    _AppointmentChanged = true;
                                                    app.InvokeAppointmentChanged(eAppointmentChangeType.OwnerChanged);
                                                }
                                                viewTransfer = true;
                                            }
                                        }
                                    }
                                }
                                // The vertical shift runs whenever no owner transfer happened on
                                // this move, including when the pointer is outside the week view.
                                if (!viewTransfer)
                                {
                                    // The appointment moves one period earlier when the pointer is
                                    // threshold pixels above the adorner top, or threshold pixels
                                    // above the press point. Example: with a threshold of 10 and a
                                    // press at Y = 25, a pointer at Y = 14 (11 pixels up) triggers
                                    // one step back.
                                    if (pt.Y <= -threshold || (pt.Y < _MouseDownPoint.Y && _MouseDownPoint.Y - pt.Y >= threshold))
                                    {
                                        TimeSpan timeSpan = app.EndTime.Value.Subtract(app.StartTime.Value);
                                        DateTime dateStart = DateHelper.GetNextPeriod(app.StartTime.Value, app.TimeSlotDuration, false);
                                        DateTime dateEnd = dateStart.Add(timeSpan);
                                        // The shifted appointment must start and end on the same
                                        // day and keep a positive length, so a move cannot carry
                                        // it over midnight.
                                        if (DateTimeHelper.IsSameDay(dateStart, dateEnd) && dateStart < dateEnd)
                                        {
                                            AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.AppointmentMoved, dateStart, dateEnd);
                                            app.InvokeAppointmentChanging(eventArgs);
                                            if (eventArgs.StopAction)
                                            {
                                                StopDragDropOperation();
                                                return;
                                            }
                                            if (!eventArgs.Cancel)
                                            {
                                                app.Appointment.MoveTo(dateStart);
                                                _AppointmentChanged = true;
                                            }
                                        }
                                    }
                                    else if (pt.Y - threshold >= this.RenderSize.Height || (pt.Y > _MouseDownPoint.Y && pt.Y - _MouseDownPoint.Y >= threshold))
                                    {
                                        // The mirror case: the pointer is threshold pixels past
                                        // the adorner bottom, or threshold pixels below the press
                                        // point, so the appointment moves one period later with
                                        // the same duration.
                                        TimeSpan timeSpan = app.EndTime.Value.Subtract(app.StartTime.Value);
                                        DateTime dateStart = DateHelper.GetNextPeriod(app.StartTime.Value, app.TimeSlotDuration, true);
                                        DateTime dateEnd = dateStart.Add(timeSpan);
                                        if (DateTimeHelper.IsSameDay(dateStart, dateEnd) && dateStart < dateEnd)
                                        {
                                            AppointmentChangingRoutedEventArgs eventArgs = new AppointmentChangingRoutedEventArgs(AppointmentView.AppointmentChangingEvent, eAppointmentChangeType.AppointmentMoved, dateStart, dateEnd);
                                            app.InvokeAppointmentChanging(eventArgs);
                                            if (eventArgs.StopAction)
                                            {
                                                StopDragDropOperation();
                                                return;
                                            }
                                            if (!eventArgs.Cancel)
                                            {
                                                app.Appointment.MoveTo(dateStart);
                                                _AppointmentChanged = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else if (!_TopResizeBounds.IsEmpty && pt.Y >= _TopResizeBounds.Y && pt.Y <= _TopResizeBounds.Bottom)
                {
                    // Mouse over Top element
                    if (!_CursorSet)
                    {
                        // Hovering tests only Y for the top and bottom handles and only X for the
                        // left and right ones, in that order. While a cursor set by SetCursor is
                        // active, moving onto another handle does not change the chosen handle
                        // until RestoreCursor runs.
                        SetCursor(Cursors.SizeNS);
                        _MouseOverResize = eMouseOverResize.Top;
                    }
                }
                else if (!_BottomResizeBounds.IsEmpty && pt.Y >= _BottomResizeBounds.Y && pt.Y <= _BottomResizeBounds.Bottom)
                {
                    // Mouse over Bottom element
                    if (!_CursorSet)
                    {
                        SetCursor(Cursors.SizeNS);
                        _MouseOverResize = eMouseOverResize.Bottom;
                    }
                }
                else if (!_LeftResizeBounds.IsEmpty && pt.X >= _LeftResizeBounds.X && pt.X <= _LeftResizeBounds.Right)
                {
                    // Mouse over Left element
                    if (!_CursorSet)
                    {
                        SetCursor(Cursors.SizeWE);
                        _MouseOverResize = eMouseOverResize.Left;
                    }
                }
                else if (!_RightResizeBounds.IsEmpty && pt.X >= _RightResizeBounds.X && pt.X <= _RightResizeBounds.Right)
                {
                    // Mouse over Right element
                    if (!_CursorSet)
                    {
                        SetCursor(Cursors.SizeWE);
                        _MouseOverResize = eMouseOverResize.Right;
                    }
                }
                else
                {
                    // Over no handle, the cursor and the hovered handle are reset, so a press here
                    // starts a move rather than a resize.
                    RestoreCursor();
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Gets Calendar view that hosts AdornedElement or null if calendar view could not be located
        /// </summary>
        /// <returns></returns>
        private CalendarView GetCalendarView()
        {
            // None is treated like Week. The result is the ParentView of the nearest typed
            // ancestor, or null when that ancestor is not found.
            if (_ParentView == eCalendarView.Week || _ParentView == eCalendarView.None)
            {
                WeekCalendarView wcv = GetWeekCalendarView();
                if (wcv != null)
                    return wcv.ParentView;
            }
            else if (_ParentView == eCalendarView.Month)
            {
                MonthCalendarView mcv = GetMonthCalendarView();
                if (mcv != null)
                    return mcv.ParentView;
            }
            else if ((_ParentView == eCalendarView.Timeline))
            {
                TimelineCalendarView tcv = GetTimelineCalendarView();
                if (tcv != null)
                    return tcv.ParentView;
            }

            return null;
        }

        private TimelineCalendarView GetTimelineCalendarView()
        {
            TimelinePanel panel = GetTimelinePanel();
            if (panel != null)
            {
                // The search starts at the visual parent of the panel's logical parent and walks
                // up the visual tree until it finds a TimelineCalendarView or reaches the root.
                DependencyObject trace = VisualTreeHelper.GetParent(panel.Parent);
                while (trace != null)
                {
                    if (trace is TimelineCalendarView)
                        return (TimelineCalendarView)trace;
                    trace = VisualTreeHelper.GetParent(trace);
                }
            }
            return null;
        }

        private WeekCalendarView GetWeekCalendarView()
        {
            AppointmentView app = this.AdornedElement as AppointmentView;
            if (app == null) return null;
            // Like the timeline search, but starting above the appointment view's own logical
            // parent.
            DependencyObject trace = VisualTreeHelper.GetParent(app.Parent);
            while (trace != null)
            {
                if (trace is WeekCalendarView)
                    return (WeekCalendarView)trace;
                trace = VisualTreeHelper.GetParent(trace);
            }

            return null;
        }

        private TimelinePanel GetTimelinePanel()
        {
            AppointmentView app = this.AdornedElement as AppointmentView;
            if (app == null)
                return null;
            // Only the direct logical parent is checked; an appointment view nested deeper yields
            // null.
            return app.Parent as TimelinePanel;
        }


        private MonthWeekPart GetMonthWeekPart()
        {
            AppointmentView app = this.AdornedElement as AppointmentView;
            if (app == null) return null;

            return app.Parent as MonthWeekPart;
        }

        private MonthCalendarView GetMonthCalendarView()
        {
            AppointmentView app = this.AdornedElement as AppointmentView;
            if (app == null) return null;

            // The month view is reached through the hosting week row, so it is null unless the
            // appointment view sits directly in a MonthWeekPart.
            MonthWeekPart weekView = app.Parent as MonthWeekPart;
            if (weekView == null)
                return null;

            return weekView.MonthCalendarView;
        }

        /// <summary>
        /// Turning move mode on records the start time, marks the appointment view as moving and
        /// shows the move cursor. Turning it off clears the view flag, restores the cursor (which
        /// also clears the hovered handle) and forgets the recorded start time.
        /// </summary>
        private void SetIsMoving(bool moving)
        {
            _IsMoving = moving;
            AppointmentView app = this.AdornedElement as AppointmentView;
            if (moving)
            {
                if (app != null)
                {
                    if (app.StartTime != null)
                        _InitialMoveStartTime = app.StartTime.Value;
                    app.IsMoving = true;
                }
                SetCursor(Cursors.SizeAll);
            }
            else
            {
                if (app != null)
                    app.IsMoving = false;
                RestoreCursor();
                _IsMoving = false;
                _InitialMoveStartTime = DateTime.MinValue;
            }
        }

        private double GetHalfHourHeight()
        {
            // The base for the drag thresholds in OnMouseMove, which take half of this value.
            return ScheduleSettings.TimeSlotSliceHeight;
        }


        /// <summary>
        /// Only the first call in a sequence saves the current cursor. Several calls before
        /// RestoreCursor, for example resize and then move, still put back the original cursor.
        /// </summary>
        private void SetCursor(Cursor cursor)
        {
            if (!_CursorSet)
            {
                _CursorSet = true;
                _OldCursor = this.Cursor;
            }
            this.Cursor = cursor;
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            // The press is marked handled after processing so it does not bubble further.
            // HandleDoubleClick still receives it because it was registered for handled events.
            HandleMouseLeftButtonDown();
            e.Handled = true;
            base.OnMouseLeftButtonDown(e);
        }

        /// <summary>
        /// Gets or sets the original "owner" string.
        /// </summary>
        public string OriginalOwner
        {
            // Overwritten at every accepted press with the appointment's owner key.
            // RestoreOriginalAppointmentValues writes it back on rollback.
            get { return _OriginalOwner; }
            set { _OriginalOwner = value; }
        }

        internal void HandleMouseLeftButtonDown()
        {
            // The default overload requires the pointer to be inside the appointment bounds.
            HandleMouseLeftButtonDown(false);
        }

        /// <summary>
        /// Starts an operation: it checks editability and position, lets BeforeAppointmentDrag
        /// cancel, records the original values and captures the mouse. The operation is a resize if
        /// a handle was hovered, otherwise a move.
        /// </summary>
        internal void HandleMouseLeftButtonDown(bool ignoreMousePositionCheck)
        {
            AppointmentView app = this.AdornedElement as AppointmentView;

            // All-day appointments can be dragged only in month and timeline views; in other views
            // the press is ignored.
            if (app == null || !IsEditable(app) || (app.IsAllDayEvent && (_ParentView != eCalendarView.Month && _ParentView != eCalendarView.Timeline)) || app.Locked)
                return;

            Rect bounds = new Rect(AdornedElement.RenderSize);
            // The bounds are inflated by 2 pixels, so presses on handles overhanging the edge
            // still count. A 100x40 element accepts points from −2 to 102 horizontally and −2 to
            // 42 vertically. Passing true skips this check, for presses started from code.
            bounds.Inflate(2, 2);
            Point pt = Mouse.GetPosition(AdornedElement);
            if (!ignoreMousePositionCheck && !bounds.Contains(pt))
                return;

            CancelableRoutedEventArgs beforeArgs = new CancelableRoutedEventArgs(AppointmentView.BeforeAppointmentDragEvent);
            // Handlers can cancel here before anything is recorded or captured, and the press then
            // has no effect.
            app.InvokeBeforeAppointmentDrag(beforeArgs);
            if (beforeArgs.Cancel)
                return;

            // The originals are recorded before capture, so every later rollback returns to the
            // state at this press.
            _OriginalAppointmentStartTime = app.StartTime.Value;
            _OriginalAppointmentEndTime = app.EndTime.Value;
            _OriginalOwner = app.Appointment.OwnerKey;

            _MouseChangeOperationStart = true;

            // Capture is taken for a resize too, but move mode, focus and the first-move re-base
            // happen only when no handle is hovered. OnMouseMove therefore goes to the resize
            // branches.
            bool result = this.CaptureMouse();
            if (result && _MouseOverResize == eMouseOverResize.None)
            {
                this.Focus();
                // The press point in adorned-element coordinates. The first mouse move re-stores
                // it in adorner coordinates.
                _MouseDownPoint = Mouse.GetPosition(AdornedElement);
                _FirstMouseMove = true;
                SetIsMoving(true);
            }

            // The drag flag follows the result of the capture. If capture fails, neither the drag
            // nor the timeline dead zone is started.
            if (!result)
                _MouseChangeOperationStart = false;
            else
                _IsDragging = true;
        }

        /// <summary>
        /// Ends the operation when capture is lost, either by button release, by
        /// StopDragDropOperation or by the system. It reports the change and resets the drag state.
        /// </summary>
        protected override void OnLostMouseCapture(MouseEventArgs e)
        {
            _IsDragging = false;
            if (_IsMoving)
            {
                // If a day shift set the restart flag and the button is still down, a new drag is
                // queued on the dispatcher. It focuses and selects the appointment view and calls
                // StartAppointmentDrag. Returning early keeps move mode and the changed flag as
                // they are, and raises no Changed event.
                if (e.LeftButton == MouseButtonState.Pressed && _RestartAppointmentDrag)
                {
                    _RestartAppointmentDrag = false;
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback((object param) =>
                    {
                        this.AppointmentView.Focus();
                        this.AppointmentView.IsSelected = true;
                        this.AppointmentView.StartAppointmentDrag();
                        return null;
                    }), null);
                    return;
                }
                else
                {
                    _RestartAppointmentDrag = false;
                    // Otherwise a move that changed something is reported once as
                    // AppointmentMoved. If the Changed handler cancels, the values recorded at the
                    // press are restored.
                    if (this._AppointmentChanged)
                    {
                        AppointmentView app = this.AdornedElement as AppointmentView;

                        AppointmentChangedRoutedEventArgs eventArgs = new AppointmentChangedRoutedEventArgs(AppointmentView.AppointmentChangedEvent, eAppointmentChangeType.AppointmentMoved);
                        app.InvokeAppointmentChanged(eventArgs);
                        if (eventArgs.Cancel)
                            RestoreOriginalAppointmentValues();
                    }
                }
            }
            else if (_MouseOverResize != eMouseOverResize.None)
            {
                // A resize that changed something is reported once as AppointmentResized, with the
                // same rollback on cancel.
                if (this._AppointmentChanged)
                {
                    AppointmentView app = this.AdornedElement as AppointmentView;

                    AppointmentChangedRoutedEventArgs eventArgs = new AppointmentChangedRoutedEventArgs(AppointmentView.AppointmentChangedEvent, eAppointmentChangeType.AppointmentResized);
                    app.InvokeAppointmentChanged(eventArgs);
                    if (eventArgs.Cancel)
                        RestoreOriginalAppointmentValues();
                }
            }
            // The hovered handle and changed flag are reset on every normal end, so the next press
            // starts clean. Move mode is left last, which also restores the cursor.
            _MouseOverResize = eMouseOverResize.None;
            _AppointmentChanged = false;
            if (_IsMoving)
                SetIsMoving(false);
            base.OnLostMouseCapture(e);
        }

        /// <summary>
        /// Set by a press that enters move mode; the first OnMouseMove clears it.
        /// </summary>
        private bool _FirstMouseMove = false;


        /// <summary>
        /// Gets if the drag/drop was started and is in progress.
        /// </summary>
        public bool IsDragInProgress
        {
            // True from a successful capture at the press until capture is lost, for resizes as
            // well as moves.
            get { return _IsDragging; }
        }
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // Releasing capture leads into OnLostMouseCapture, where the operation is reported. If
            // the adorner took focus at the press, focus returns to the appointment view.
            if (this.IsMouseCaptured)
                this.ReleaseMouseCapture();
            if (this.IsFocused)
                this.AppointmentView.Focus();
            base.OnMouseLeftButtonUp(e);
        }

        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            // Escape during a move puts back the start time. The appointment is moved as a whole,
            // so the end returns with it and the duration is kept.
            if (_IsMoving && e.Key == Key.Escape)
            {
                // Restore 
                AppointmentView app = this.AdornedElement as AppointmentView;
                // Move mode is cleared here, so the later loss of capture raises no Changed event
                // for this operation. Any mouse moves still captured in this drag change nothing.
                if (app != null && _InitialMoveStartTime != DateTime.MinValue)
                {
                    app.Appointment.MoveTo(_InitialMoveStartTime);
                }
                this.SetIsMoving(false);
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }
        #endregion

        #region Implementation
        /// <summary>
        /// Acts only on the second click of a sequence (ClickCount 2), for both left and right
        /// buttons. Preview button-downs become PreviewMouseDoubleClick and the others
        /// MouseDoubleClick.
        /// </summary>
        private static void HandleDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                AppointmentSelectionAdorner adorner = (AppointmentSelectionAdorner)sender;

                // New arguments are built from the mouse device, timestamp, button and stylus of
                // the press. Their source is the press's original source.
                MouseButtonEventArgs args = new MouseButtonEventArgs(e.MouseDevice, e.Timestamp, e.ChangedButton, e.StylusDevice);
                if (e.RoutedEvent == UIElement.PreviewMouseLeftButtonDownEvent || e.RoutedEvent == UIElement.PreviewMouseRightButtonDownEvent)
                {
                    args.RoutedEvent = AppointmentSelectionAdorner.PreviewMouseDoubleClickEvent;
                    args.Source = e.OriginalSource;
                    adorner.OnPreviewMouseDoubleClick(args);
                }
                else
                {
                    args.RoutedEvent = AppointmentSelectionAdorner.MouseDoubleClickEvent;
                    args.Source = e.OriginalSource;
                    adorner.OnMouseDoubleClick(args);
                }
                // If a double-click handler marks its event handled, the original button-down is
                // marked handled too.
                if (args.Handled)
                    e.Handled = true;
            }
        }

        /// <summary>
        /// Which resize handle is hovered or being dragged; None means a press starts a move.
        /// </summary>
        private enum eMouseOverResize
        {
            None,
            Top,
            Bottom,
            Left,
            Right
        }
        #endregion
    }
}
