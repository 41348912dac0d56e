/*
 * Holds a flat set of settings values as WPF dependency properties on one DependencyObject. Each
 * value has a static registration and a plain CLR wrapper that reads and writes through GetValue
 * and SetValue. The static registrations run once, when the type first initializes, and are shared
 * by all instances, while stored values are kept per instance. Until an instance sets a value,
 * reads return the default given in that property's metadata. A few properties add a coerce
 * callback that clamps incoming values into a fixed range before storage, plus a changed callback
 * that runs afterwards. Only the delimiter wrapper adds logic of its own, when reading.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Enumerations = Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes;

namespace Dorvolor.Client.SettingsSubClass.ModuleSettings {

    /// <summary>
    /// Types declared in the enclosing namespace are found before types brought in by using
    /// directives, so every typeof(Grid) in this file means this class and not
    /// System.Windows.Controls.Grid. Every property is registered with this class as owner.
    /// Registering a second property under a name already used here would throw while the type
    /// initializes, which would make the class unusable. Since it derives from DependencyObject,
    /// GetValue and SetValue check that they are called on the thread that created the instance.
    /// </summary>
    public class Grid : DependencyObject {
        #region Calendar Dependency Properties
        /// <summary>
        /// Default true. Each registration name matches its wrapper's name, so bindings and XAML
        /// that find the property by name reach the same storage as the wrapper. Bindings and XAML
        /// call GetValue and SetValue directly and never run the wrapper's get or set.
        /// </summary>
        public static readonly DependencyProperty UseGradientAppointmentShadingProperty =
            DependencyProperty.Register("UseGradientAppointmentShading", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        /// <summary>
        /// The casts in the wrappers cannot fail: SetValue rejects any value whose runtime type
        /// differs from the registered type, so the stored object is always a boxed bool here.
        /// </summary>
        public bool UseGradientAppointmentShading {
            get { return (bool)GetValue(UseGradientAppointmentShadingProperty); }
            set { SetValue(UseGradientAppointmentShadingProperty, value); }
        }

        /// <summary>
        /// Default is Width 3, Height 1. Every set passes through CoerceCalendarSizeProperty before
        /// it is stored and before OnCalendarSizePropertyChanged runs, so values written through
        /// SetValue end up between 1 and 12 on each axis.
        /// </summary>
        public static readonly DependencyProperty CalendarSizeProperty =
            DependencyProperty.Register("CalendarSize", typeof(Size), typeof(Grid), new PropertyMetadata(new Size(3, 1), OnCalendarSizePropertyChanged, CoerceCalendarSizeProperty));
        /// <summary>
        /// Returns the coerced effective value, not the value last passed to the setter: setting
        /// new Size(20, 0) and reading back gives (12, 1).
        /// </summary>
        public Size CalendarSize {
            get { return (Size)GetValue(CalendarSizeProperty); }
            set { SetValue(CalendarSizeProperty, value); }
        }
        /// <summary>
        /// Size is a value type, so temp is an unboxed copy. Changing it leaves baseValue as it
        /// was, and the adjusted copy is boxed again on return. The property system keeps the
        /// uncoerced base value, so any later re-coercion starts from that value. Each axis is
        /// clamped on its own, and fractions are not rounded: (0.5, 20) becomes (1, 12), while
        /// (2.5, 4) is returned as it is.
        /// </summary>
        private static object CoerceCalendarSizeProperty(DependencyObject d, object baseValue) {
            Size temp = (Size)baseValue;
            // A Size cannot hold a negative Width or Height, so this lower check only catches
            // values from 0 up to, but not including, 1.
            if (temp.Height < 1) {
                temp.Height = 1;
            }
            if (temp.Width < 1) {
                temp.Width = 1;
            }
            // The upper checks run after the lower ones. Since the lower bound 1 is below the
            // upper bound 12, no value can be pushed past one bound by the other.
            if (temp.Height > 12) {
                temp.Height = 12;
            }
            if (temp.Width > 12) {
                temp.Width = 12;
            }
            return temp;
        }
        /// <summary>
        /// The property system calls this after coercion, and only when the effective value
        /// actually changes. Setting (20, 1) twice reaches it once, because the second set also
        /// coerces to (12, 1), the value already stored. The body takes no action, so a change here
        /// has no side effect.
        /// </summary>
        private static void OnCalendarSizePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
        }

        /// <summary>
        /// Defaults to Dock.Right. No coercion is registered, so whatever Dock value is set is
        /// stored as given.
        /// </summary>
        public static readonly DependencyProperty CalendarDockPositionProperty =
            DependencyProperty.Register("CalendarDockPosition", typeof(Dock), typeof(Grid), new PropertyMetadata(Dock.Right));
        public Dock CalendarDockPosition {
            get { return (Dock)GetValue(CalendarDockPositionProperty); }
            set { SetValue(CalendarDockPositionProperty, value); }
        }

        /// <summary>
        /// Defaults to Dock.Top, which differs from CalendarDockPosition's Right. The two are
        /// stored separately and nothing here ties one to the other.
        /// </summary>
        public static readonly DependencyProperty FilterDockPositionProperty =
            DependencyProperty.Register("FilterDockPosition", typeof(Dock), typeof(Grid), new PropertyMetadata(Dock.Top));
        public Dock FilterDockPosition {
            get { return (Dock)GetValue(FilterDockPositionProperty); }
            set { SetValue(FilterDockPositionProperty, value); }
        }

        /// <summary>
        /// The default 0 is the lower clamp bound itself, so the starting value already fits the
        /// range kept by CoerceWeeksToJumpProperty.
        /// </summary>
        public static readonly DependencyProperty WeeksToJumpProperty =
            DependencyProperty.Register("WeeksToJump", typeof(int), typeof(Grid), new PropertyMetadata(0, OnWeeksToJumpPropertyChanged, CoerceWeeksToJumpProperty));
        public int WeeksToJump {
            get { return (int)GetValue(WeeksToJumpProperty); }
            set { SetValue(WeeksToJumpProperty, value); }
        }
        /// <summary>
        /// Clamps to 0 through 12 inclusive: 15 becomes 12, -3 becomes 0 and 7 is kept. The upper
        /// check runs first, but the two bounds don't overlap, so the order does not change the
        /// result.
        /// </summary>
        private static object CoerceWeeksToJumpProperty(DependencyObject d, object baseValue) {
            int temp = (int)baseValue;
            if (temp > 12) { temp = 12; }
            if (temp < 0) { temp = 0; }
            return temp;
        }
        /// <summary>
        /// Reached only when the clamped value differs from the current one. For example, setting
        /// 20 while the value is already 12 coerces to 12 and does not call this. The body is
        /// empty.
        /// </summary>
        private static void OnWeeksToJumpPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {

        }
        #endregion
        #region Schedule Dependency Properties

        #region Grid Settings
        /// <summary>
        /// The double defaults are written as 100.0, not 100, because registration checks the
        /// default's runtime type against typeof(double). A boxed int would throw while the type
        /// initializes.
        /// </summary>
        public static readonly DependencyProperty DefaultColumnWidthProperty =
            DependencyProperty.Register("DefaultColumnWidth", typeof(double), typeof(Grid), new PropertyMetadata(100.0));
        public double DefaultColumnWidth {
            get { return (double)GetValue(DefaultColumnWidthProperty); }
            set { SetValue(DefaultColumnWidthProperty, value); }
        }

        /// <summary>
        /// Default is GridSizingMode.Star. Like the other enum-typed properties, it has no
        /// coercion.
        /// </summary>
        public static readonly DependencyProperty ColumnSizingModeProperty =
            DependencyProperty.Register("ColumnSizingMode", typeof(GridSizingMode), typeof(Grid), new PropertyMetadata(GridSizingMode.Star));
        public GridSizingMode ColumnSizingMode {
            get { return (GridSizingMode)GetValue(ColumnSizingModeProperty); }
            set { SetValue(ColumnSizingModeProperty, value); }
        }

        /// <summary>
        /// Default 30.0. It is stored apart from GridRowMinHeight (20.0) and GridRowMaxHeight
        /// (100.0), and no callback here keeps it between them.
        /// </summary>
        public static readonly DependencyProperty DefaultRowHeightProperty =
            DependencyProperty.Register("DefaultRowHeight", typeof(double), typeof(Grid), new PropertyMetadata(30.0));
        public double DefaultRowHeight {
            get { return (double)GetValue(DefaultRowHeightProperty); }
            set { SetValue(DefaultRowHeightProperty, value); }
        }

        /// <summary>
        /// Default 100.0. The maximum and minimum row heights are separate values with no coercion,
        /// so a minimum set above this maximum is stored as given.
        /// </summary>
        public static readonly DependencyProperty GridRowMaxHeightProperty =
            DependencyProperty.Register("GridRowMaxHeight", typeof(double), typeof(Grid), new PropertyMetadata(100.0));
        public double GridRowMaxHeight {
            get { return (double)GetValue(GridRowMaxHeightProperty); }
            set { SetValue(GridRowMaxHeightProperty, value); }
        }

        /// <summary>
        /// Default 20.0. Together with GridRowMaxHeight's default, this gives a starting span of
        /// 20.0 to 100.0.
        /// </summary>
        public static readonly DependencyProperty GridRowMinHeightProperty =
            DependencyProperty.Register("GridRowMinHeight", typeof(double), typeof(Grid), new PropertyMetadata(20.0));
        public double GridRowMinHeight {
            get { return (double)GetValue(GridRowMinHeightProperty); }
            set { SetValue(GridRowMinHeightProperty, value); }
        }

        /// <summary>
        /// Default 250.0. With GridColumnMinWidth's 50.0, the defaults bracket DefaultColumnWidth's
        /// 100.0.
        /// </summary>
        public static readonly DependencyProperty GridColumnMaxWidthProperty =
            DependencyProperty.Register("GridColumnMaxWidth", typeof(double), typeof(Grid), new PropertyMetadata(250.0));
        public double GridColumnMaxWidth {
            get { return (double)GetValue(GridColumnMaxWidthProperty); }
            set { SetValue(GridColumnMaxWidthProperty, value); }
        }

        /// <summary>
        /// Default 50.0. Like the row bounds, no callback relates this to GridColumnMaxWidth.
        /// </summary>
        public static readonly DependencyProperty GridColumnMinWidthProperty =
            DependencyProperty.Register("GridColumnMinWidth", typeof(double), typeof(Grid), new PropertyMetadata(50.0));
        public double GridColumnMinWidth {
            get { return (double)GetValue(GridColumnMinWidthProperty); }
            set { SetValue(GridColumnMinWidthProperty, value); }
        }

        /// <summary>
        /// Default true, like most of the bool settings in this class.
        /// </summary>
        public static readonly DependencyProperty DisplayKeptAppointmentsProperty =
            DependencyProperty.Register("DisplayKeptAppointments", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool DisplayKeptAppointments {
            get { return (bool)GetValue(DisplayKeptAppointmentsProperty); }
            set { SetValue(DisplayKeptAppointmentsProperty, value); }
        }

        /// <summary>
        /// Default 12.0. It is stored separately from AppointmentFontSize, which has the same
        /// default, so changing one leaves the other at whatever it holds.
        /// </summary>
        public static readonly DependencyProperty DefaultFontSizeProperty =
            DependencyProperty.Register("DefaultFontSize", typeof(double), typeof(Grid), new PropertyMetadata(12.0));
        public double DefaultFontSize {
            get { return (double)GetValue(DefaultFontSizeProperty); }
            set { SetValue(DefaultFontSizeProperty, value); }
        }

        /// <summary>
        /// Assistant, Office, Doctor and ChairGroup each store a plain int defaulting to 0. The
        /// code here gives 0 no special handling and applies no range.
        /// </summary>
        public static readonly DependencyProperty AssistantProperty =
            DependencyProperty.Register("Assistant", typeof(int), typeof(Grid), new PropertyMetadata(0));
        public int Assistant {
            get { return (int)GetValue(AssistantProperty); }
            set { SetValue(AssistantProperty, value); }
        }

        /// <summary>
        /// Default 0, with no coercion.
        /// </summary>
        public static readonly DependencyProperty OfficeProperty =
            DependencyProperty.Register("Office", typeof(int), typeof(Grid), new PropertyMetadata(0));
        public int Office {
            get { return (int)GetValue(OfficeProperty); }
            set { SetValue(OfficeProperty, value); }
        }

        /// <summary>
        /// Default 0, with no coercion.
        /// </summary>
        public static readonly DependencyProperty DoctorProperty =
            DependencyProperty.Register("Doctor", typeof(int), typeof(Grid), new PropertyMetadata(0));
        public int Doctor {
            get { return (int)GetValue(DoctorProperty); }
            set { SetValue(DoctorProperty, value); }
        }

        /// <summary>
        /// Default 0, with no coercion.
        /// </summary>
        public static readonly DependencyProperty ChairGroupProperty =
            DependencyProperty.Register("ChairGroup", typeof(int), typeof(Grid), new PropertyMetadata(0));
        public int ChairGroup {
            get { return (int)GetValue(ChairGroupProperty); }
            set { SetValue(ChairGroupProperty, value); }
        }

        /// <summary>
        /// Default true.
        /// </summary>
        public static readonly DependencyProperty UseVisualMousePositionIndicatorProperty =
            DependencyProperty.Register("UseVisualMousePositionIndicator", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool UseVisualMousePositionIndicator {
            get { return (bool)GetValue(UseVisualMousePositionIndicatorProperty); }
            set { SetValue(UseVisualMousePositionIndicatorProperty, value); }
        }

        /// <summary>
        /// Default true. This is a separate value from ShowDoctorTimeOnAppointment, and the two are
        /// not linked here.
        /// </summary>
        public static readonly DependencyProperty DisplayDoctorTimeProperty =
            DependencyProperty.Register("DisplayDoctorTime", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool DisplayDoctorTime {
            get { return (bool)GetValue(DisplayDoctorTimeProperty); }
            set { SetValue(DisplayDoctorTimeProperty, value); }
        }

        /// <summary>
        /// Default true.
        /// </summary>
        public static readonly DependencyProperty UseVisualClassDragIndicatorProperty =
            DependencyProperty.Register("UseVisualClassDragIndicator", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool UseVisualClassDragIndicator {
            get { return (bool)GetValue(UseVisualClassDragIndicatorProperty); }
            set { SetValue(UseVisualClassDragIndicatorProperty, value); }
        }

        /// <summary>
        /// Default 5. No coercion is registered, so 0 or a negative count is stored as given.
        /// </summary>
        public static readonly DependencyProperty NumberOfRecentPatientsProperty =
            DependencyProperty.Register("NumberOfRecentPatients", typeof(int), typeof(Grid), new PropertyMetadata(5));
        public int NumberOfRecentPatients {
            get { return (int)GetValue(NumberOfRecentPatientsProperty); }
            set { SetValue(NumberOfRecentPatientsProperty, value); }
        }

        /// <summary>
        /// Default 1, which lies within the 0 to 4 range that CoerceNumberAllowedOverbooksProperty
        /// applies on every set.
        /// </summary>
        public static readonly DependencyProperty NumberAllowedOverbooksProperty =
            DependencyProperty.Register("NumberAllowedOverbooks", typeof(int), typeof(Grid), new PropertyMetadata(1, OnNumberAllowedOverbooksPropertyChanged, CoerceNumberAllowedOverbooksProperty));
        public int NumberAllowedOverbooks {
            get { return (int)GetValue(NumberAllowedOverbooksProperty); }
            set { SetValue(NumberAllowedOverbooksProperty, value); }
        }
        /// <summary>
        /// Runs after coercion, so args.NewValue here is already within 0 to 4.
        /// </summary>
        private static void OnNumberAllowedOverbooksPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
            // do nothing, we don't have a special action to take
        }
        /// <summary>
        /// Convert.ToInt32 on the boxed int returns the same number, because SetValue has already
        /// rejected any value that is not an int. Examples: -1 gives 0, 9 gives 4 and 3 stays 3.
        /// </summary>
        private static object CoerceNumberAllowedOverbooksProperty(DependencyObject obj, object value) {
            int val = Convert.ToInt32(value);

            if (val < 0) { return 0; }
            if (val > 4) { return 4; }

            return val;
        }

        /// <summary>
        /// Default true.
        /// </summary>
        public static readonly DependencyProperty ShowDoctorTimeOnAppointmentProperty =
            DependencyProperty.Register("ShowDoctorTimeOnAppointment", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool ShowDoctorTimeOnAppointment {
            get { return (bool)GetValue(ShowDoctorTimeOnAppointmentProperty); }
            set { SetValue(ShowDoctorTimeOnAppointmentProperty, value); }
        }

        /// <summary>
        /// Default GridAlignment.Left.
        /// </summary>
        public static readonly DependencyProperty AppointmentDoctorTimeAlignmentProperty =
            DependencyProperty.Register("AppointmentDoctorTimeAlignment", typeof(GridAlignment), typeof(Grid), new PropertyMetadata(GridAlignment.Left));
        public GridAlignment AppointmentDoctorTimeAlignment {
            get { return (GridAlignment)GetValue(AppointmentDoctorTimeAlignmentProperty); }
            set { SetValue(AppointmentDoctorTimeAlignmentProperty, value); }
        }

        /// <summary>
        /// Default 5.0, written as a double literal so the default's type matches the registration.
        /// </summary>
        public static readonly DependencyProperty DoctorTimeIndicatorWidthProperty =
            DependencyProperty.Register("DoctorTimeIndicatorWidth", typeof(double), typeof(Grid), new PropertyMetadata(5.0));
        public double DoctorTimeIndicatorWidth {
            get { return (double)GetValue(DoctorTimeIndicatorWidthProperty); }
            set { SetValue(DoctorTimeIndicatorWidthProperty, value); }
        }

        /// <summary>
        /// Default 4, with no coercion.
        /// </summary>
        public static readonly DependencyProperty DefaultNumberTemplateChairsProperty =
            DependencyProperty.Register("DefaultNumberTemplateChairs", typeof(int), typeof(Grid), new PropertyMetadata(4));
        public int DefaultNumberTemplateChairs {
            get { return (int)GetValue(DefaultNumberTemplateChairsProperty); }
            set { SetValue(DefaultNumberTemplateChairsProperty, value); }
        }

        /// <summary>
        /// The default is cast to short because the metadata default must match typeof(short)
        /// exactly. A plain 15 would be a boxed int, and registration would throw.
        /// </summary>
        public static readonly DependencyProperty DefaultTimeIntervalProperty =
            DependencyProperty.Register("DefaultTimeInterval", typeof(short), typeof(Grid), new PropertyMetadata((short)15));
        /// <summary>
        /// The wrapper unboxes to short. Unboxing to any other numeric type would fail, since the
        /// stored object is a boxed short.
        /// </summary>
        public short DefaultTimeInterval {
            get { return (short)GetValue(DefaultTimeIntervalProperty); }
            set { SetValue(DefaultTimeIntervalProperty, value); }
        }

        /// <summary>
        /// Default Colors.Black. Color is a struct, so each read returns a copy, and changing that
        /// copy does not change the stored value.
        /// </summary>
        public static readonly DependencyProperty DefaultEmptyCellForegroundProperty =
            DependencyProperty.Register("DefaultEmptyCellForeground", typeof(Color), typeof(Grid), new PropertyMetadata(Colors.Black));
        public Color DefaultEmptyCellForeground {
            get { return (Color)GetValue(DefaultEmptyCellForegroundProperty); }
            set { SetValue(DefaultEmptyCellForegroundProperty, value); }
        }

        /// <summary>
        /// Default Colors.LightBlue, stored separately from the foreground color.
        /// </summary>
        public static readonly DependencyProperty DefaultEmptyCellBackgroundProperty =
            DependencyProperty.Register("DefaultEmptyCellBackground", typeof(Color), typeof(Grid), new PropertyMetadata(Colors.LightBlue));
        public Color DefaultEmptyCellBackground {
            get { return (Color)GetValue(DefaultEmptyCellBackgroundProperty); }
            set { SetValue(DefaultEmptyCellBackgroundProperty, value); }
        }
        #endregion

        #region Template Editor Settings
        /// <summary>
        /// The four template-editor bools below all default to true and are stored independently of
        /// each other.
        /// </summary>
        public static readonly DependencyProperty IsTemplateEditorProcedureListExpandedProperty =
            DependencyProperty.Register("IsTemplateEditorProcedureListExpanded", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool IsTemplateEditorProcedureListExpanded {
            get { return (bool)GetValue(IsTemplateEditorProcedureListExpandedProperty); }
            set { SetValue(IsTemplateEditorProcedureListExpandedProperty, value); }
        }

        public static readonly DependencyProperty IsTemplateEditorClassStructureListExpandedProperty =
            DependencyProperty.Register("IsTemplateEditorClassStructureListExpanded", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool IsTemplateEditorClassStructureListExpanded {
            get { return (bool)GetValue(IsTemplateEditorClassStructureListExpandedProperty); }
            set { SetValue(IsTemplateEditorClassStructureListExpandedProperty, value); }
        }

        public static readonly DependencyProperty IsTemplateEditorSavedStructuresListExpandedProperty =
            DependencyProperty.Register("IsTemplateEditorSavedStructuresListExpanded", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool IsTemplateEditorSavedStructuresListExpanded {
            get { return (bool)GetValue(IsTemplateEditorSavedStructuresListExpandedProperty); }
            set { SetValue(IsTemplateEditorSavedStructuresListExpandedProperty, value); }
        }

        public static readonly DependencyProperty IsTemplateEditorTemplateDetailsListExpandedProperty =
            DependencyProperty.Register("IsTemplateEditorTemplateDetailsListExpanded", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool IsTemplateEditorTemplateDetailsListExpanded {
            get { return (bool)GetValue(IsTemplateEditorTemplateDetailsListExpandedProperty); }
            set { SetValue(IsTemplateEditorTemplateDetailsListExpandedProperty, value); }
        }

        /// <summary>
        /// Default null: reading it before any set returns null. PreviousContractAmounts and
        /// RecentQuickScheduleProcedures differ, because each starts with a list object.
        /// </summary>
        public static readonly DependencyProperty TemplateEditorRecentClassListProperty =
            DependencyProperty.Register("TemplateEditorRecentClassList", typeof(RecentList<string>), typeof(Grid), new PropertyMetadata(null));
        public RecentList<string> TemplateEditorRecentClassList {
            get { return (RecentList<string>)GetValue(TemplateEditorRecentClassListProperty); }
            set { SetValue(TemplateEditorRecentClassListProperty, value); }
        }
        #endregion

        #region Grid User Control Settings
        /// <summary>
        /// Default true.
        /// </summary>
        public static readonly DependencyProperty ShowPatientImageOnGridHoverProperty =
            DependencyProperty.Register("ShowPatientImageOnGridHover", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool ShowPatientImageOnGridHover {
            get { return (bool)GetValue(ShowPatientImageOnGridHoverProperty); }
            set { SetValue(ShowPatientImageOnGridHoverProperty, value); }
        }
        #endregion

        #region Time Progress Bar
        /// <summary>
        /// Enumerations is the alias declared at the top of the file, so this type is written
        /// Enumerations.GridSchedulerDisplayMode. The default is its Classic member.
        /// </summary>
        public static readonly DependencyProperty GridDisplayModeProperty =
            DependencyProperty.Register("GridDisplayMode", typeof(Enumerations.GridSchedulerDisplayMode), typeof(Grid), new PropertyMetadata(Enumerations.GridSchedulerDisplayMode.Classic));
        public Enumerations.GridSchedulerDisplayMode GridDisplayMode {
            get { return (Enumerations.GridSchedulerDisplayMode)GetValue(GridDisplayModeProperty); }
            set { SetValue(GridDisplayModeProperty, value); }
        }

        /// <summary>
        /// Default true. It is separate from ShowTimeProgressBarOnlyOnTodaysDate, which also
        /// defaults to true.
        /// </summary>
        public static readonly DependencyProperty ShowTimeProgressBarProperty =
            DependencyProperty.Register("ShowTimeProgressBar", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool ShowTimeProgressBar {
            get { return (bool)GetValue(ShowTimeProgressBarProperty); }
            set { SetValue(ShowTimeProgressBarProperty, value); }
        }

        /// <summary>
        /// Default 5.0, with no coercion.
        /// </summary>
        public static readonly DependencyProperty TimeProgressBarHeightProperty =
            DependencyProperty.Register("TimeProgressBarHeight", typeof(double), typeof(Grid), new PropertyMetadata(5.0));
        public double TimeProgressBarHeight {
            get { return (double)GetValue(TimeProgressBarHeightProperty); }
            set { SetValue(TimeProgressBarHeightProperty, value); }
        }

        /// <summary>
        /// Default Colors.Yellow. Like the other Color settings, it is copied on read.
        /// </summary>
        public static readonly DependencyProperty TimeProgressBarBackgroundProperty =
            DependencyProperty.Register("TimeProgressBarBackground", typeof(Color), typeof(Grid), new PropertyMetadata(Colors.Yellow));
        public Color TimeProgressBarBackground {
            get { return (Color)GetValue(TimeProgressBarBackgroundProperty); }
            set { SetValue(TimeProgressBarBackgroundProperty, value); }
        }

        /// <summary>
        /// Default 0.50. No coercion is registered, so whatever double is set is stored without
        /// adjustment.
        /// </summary>
        public static readonly DependencyProperty TimeProgressBarOpacityProperty =
            DependencyProperty.Register("TimeProgressBarOpacity", typeof(double), typeof(Grid), new PropertyMetadata(0.50));
        public double TimeProgressBarOpacity {
            get { return (double)GetValue(TimeProgressBarOpacityProperty); }
            set { SetValue(TimeProgressBarOpacityProperty, value); }
        }

        /// <summary>
        /// Default false.
        /// </summary>
        public static readonly DependencyProperty TimeProgressBarOverlaysAppointmentsProperty =
            DependencyProperty.Register("TimeProgressBarOverlaysAppointments", typeof(bool), typeof(Grid), new PropertyMetadata(false));
        public bool TimeProgressBarOverlaysAppointments {
            get { return (bool)GetValue(TimeProgressBarOverlaysAppointmentsProperty); }
            set { SetValue(TimeProgressBarOverlaysAppointmentsProperty, value); }
        }

        /// <summary>
        /// Default true.
        /// </summary>
        public static readonly DependencyProperty ShowTimeProgressBarOnlyOnTodaysDateProperty =
            DependencyProperty.Register("ShowTimeProgressBarOnlyOnTodaysDate", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool ShowTimeProgressBarOnlyOnTodaysDate {
            get { return (bool)GetValue(ShowTimeProgressBarOnlyOnTodaysDateProperty); }
            set { SetValue(ShowTimeProgressBarOnlyOnTodaysDateProperty, value); }
        }
        #endregion

        #region Explorer Settings
        /// <summary>
        /// Default 50, inside the 10 to 500 range that CoerceMaxSearchResultsProperty applies.
        /// </summary>
        public static readonly DependencyProperty MaxSearchResultsProperty =
            DependencyProperty.Register("MaxSearchResults", typeof(int), typeof(Grid), new PropertyMetadata(50, OnMaxSearchResultsPropertyChanged, CoerceMaxSearchResultsProperty));
        public int MaxSearchResults {
            get { return (int)GetValue(MaxSearchResultsProperty); }
            set { SetValue(MaxSearchResultsProperty, value); }
        }
        /// <summary>
        /// Runs after coercion and only on an actual change. Setting 1000 twice reaches it once,
        /// since the second set also clamps to 500.
        /// </summary>
        private static void OnMaxSearchResultsPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args) {
            // do nothing, we don't have a special action to take
        }
        /// <summary>
        /// A direct cast is used here because SetValue has already checked that the value is an
        /// int. Clamps to 10 through 500 inclusive: 0 becomes 10, 1000 becomes 500 and 50 is kept.
        /// </summary>
        private static object CoerceMaxSearchResultsProperty(DependencyObject obj, object value) {
            int val = (int)value;

            if (val < 10) { return 10; }
            if (val > 500) { return 500; }
            
            return val;
        }


        /// <summary>
        /// Default false.
        /// </summary>
        public static readonly DependencyProperty UseDoctorTimeForSearchesProperty =
            DependencyProperty.Register("UseDoctorTimeForSearches", typeof(bool), typeof(Grid), new PropertyMetadata(false));
        public bool UseDoctorTimeForSearches {
            get { return (bool)GetValue(UseDoctorTimeForSearchesProperty); }
            set { SetValue(UseDoctorTimeForSearchesProperty, value); }
        }

        /// <summary>
        /// Default ExplorerProcedureSort.None.
        /// </summary>
        public static readonly DependencyProperty ExplorerProcedureSortOrderProperty =
            DependencyProperty.Register("ExplorerProcedureSortOrder", typeof(ExplorerProcedureSort), typeof(Grid), new PropertyMetadata(ExplorerProcedureSort.None));
        public ExplorerProcedureSort ExplorerProcedureSortOrder {
            get { return (ExplorerProcedureSort)GetValue(ExplorerProcedureSortOrderProperty); }
            set { SetValue(ExplorerProcedureSortOrderProperty, value); }
        }

        /// <summary>
        /// Default false.
        /// </summary>
        public static readonly DependencyProperty IgnoreDuplicateSearchTimesProperty =
            DependencyProperty.Register("IgnoreDuplicateSearchTimes", typeof(bool), typeof(Grid), new PropertyMetadata(false));
        public bool IgnoreDuplicateSearchTimes {
            get { return (bool)GetValue(IgnoreDuplicateSearchTimesProperty); }
            set { SetValue(IgnoreDuplicateSearchTimesProperty, value); }
        }
        #endregion

        #region Appointment Notification Icons

        /// <summary>
        /// Default is the Collapsed member of Enumerations.GridNotificationDisplayMode. The
        /// registration name string is spelled the same way as the wrapper, which binding by name
        /// relies on.
        /// </summary>
        public static readonly DependencyProperty AppointmentNotifcationIconDisplayModeProperty =
            DependencyProperty.Register("AppointmentNotifcationIconDisplayMode", typeof(Enumerations.GridNotificationDisplayMode), typeof(Grid), new PropertyMetadata(Enumerations.GridNotificationDisplayMode.Collapsed));
        public Enumerations.GridNotificationDisplayMode AppointmentNotifcationIconDisplayMode {
            get { return (Enumerations.GridNotificationDisplayMode)GetValue(AppointmentNotifcationIconDisplayModeProperty); }
            set { SetValue(AppointmentNotifcationIconDisplayModeProperty, value); }
        }
        #endregion

        #region Appointment Content Settings
        /// <summary>
        /// The default list is created once, when the static field initializes, and it becomes the
        /// metadata default for every instance. Until an instance sets its own list, GetValue on
        /// any instance returns that same object. Adding or removing items through one such
        /// instance therefore changes what all of them read. Items are removed and added in place
        /// without any change notification, since the property value itself stays the same object.
        /// </summary>
        public static readonly DependencyProperty AppointmentContentProperty =
            DependencyProperty.Register("AppointmentContent", typeof(List<string>), typeof(Grid), new PropertyMetadata(new List<string>{
		        "ProcedureCode",
		        "Patient.FullName",
	        }));
        /// <summary>
        /// Returns the list object itself, not a copy, so changes made through the returned
        /// reference go straight into the stored value.
        /// </summary>
        public List<string> AppointmentContent {
            get { return (List<string>)GetValue(AppointmentContentProperty); }
            set { SetValue(AppointmentContentProperty, value); }
        }

        public static readonly DependencyProperty AppointmentContentDelimiterProperty =
            DependencyProperty.Register("AppointmentContentDelimiter", typeof(string), typeof(Grid), new PropertyMetadata(" - "));
        /// <summary>
        /// Reading through this wrapper never returns blank text, but the stored value is left as
        /// it was set.
        /// </summary>
        public string AppointmentContentDelimiter {
            get {
                string ret = (string)GetValue(AppointmentContentDelimiterProperty);
                // Null, an empty string and whitespace-only text such as a tab all read as a
                // single space. The default " - " is returned unchanged. A binding or a direct
                // GetValue call skips this substitution and sees the raw stored value.
                if (string.IsNullOrWhiteSpace(ret)) {
                    ret = " ";
                }
                return ret;
            }
            set { SetValue(AppointmentContentDelimiterProperty, value); }
        }
        #endregion

        #region Misc Settings

        /// <summary>
        /// The RecentList default, with MaxListSize set to 5, is one object created at type
        /// initialization. It is shared as the default by every instance that has not set its own
        /// list, so changes made to it through one instance show in all of them.
        /// </summary>
        public static readonly DependencyProperty PreviousContractAmountsProperty =
            DependencyProperty.Register("PreviousContractAmounts", typeof(RecentList<Money>), typeof(Grid), new PropertyMetadata(new RecentList<Money> { MaxListSize = 5 }));
        public RecentList<Money> PreviousContractAmounts {
            get { return (RecentList<Money>)GetValue(PreviousContractAmountsProperty); }
            set { SetValue(PreviousContractAmountsProperty, value); }
        }

        /// <summary>
        /// Same sharing as PreviousContractAmounts. This default list is created with MaxListSize 6
        /// and holds ints.
        /// </summary>
        public static readonly DependencyProperty RecentQuickScheduleProceduresProperty =
            DependencyProperty.Register("RecentQuickScheduleProcedures", typeof(RecentList<int>), typeof(Grid), new PropertyMetadata(new RecentList<int> { MaxListSize = 6 }));
        public RecentList<int> RecentQuickScheduleProcedures {
            get { return (RecentList<int>)GetValue(RecentQuickScheduleProceduresProperty); }
            set { SetValue(RecentQuickScheduleProceduresProperty, value); }
        }

        #endregion
        #endregion

        #region GridBar Settings
        /// <summary>
        /// Default Dock.Right, the same as CalendarDockPosition. The two are still separate values,
        /// so changing one leaves the other as it was.
        /// </summary>
        public static readonly DependencyProperty GridBarPositionProperty =
            DependencyProperty.Register("GridBarPosition", typeof(Dock), typeof(Grid), new PropertyMetadata(Dock.Right));
        public Dock GridBarPosition {
            get { return (Dock)GetValue(GridBarPositionProperty); }
            set { SetValue(GridBarPositionProperty, value); }
        }

        /// <summary>
        /// Default false.
        /// </summary>
        public static readonly DependencyProperty AutoHideGridBarProperty =
            DependencyProperty.Register("AutoHideGridBar", typeof(bool), typeof(Grid), new PropertyMetadata(false));
        public bool AutoHideGridBar {
            get { return (bool)GetValue(AutoHideGridBarProperty); }
            set { SetValue(AutoHideGridBarProperty, value); }
        }

        /// <summary>
        /// Default 250.0, written as a double literal for the registration's type check.
        /// </summary>
        public static readonly DependencyProperty GridBarWidthProperty =
            DependencyProperty.Register("GridBarWidth", typeof(double), typeof(Grid), new PropertyMetadata(250.0));
        public double GridBarWidth {
            get { return (double)GetValue(GridBarWidthProperty); }
            set { SetValue(GridBarWidthProperty, value); }
        }

        /// <summary>
        /// Default false.
        /// </summary>
        public static readonly DependencyProperty CollapseGridNotesProperty =
            DependencyProperty.Register("CollapseGridNotes", typeof(bool), typeof(Grid), new PropertyMetadata(false));
        public bool CollapseGridNotes {
            get { return (bool)GetValue(CollapseGridNotesProperty); }
            set { SetValue(CollapseGridNotesProperty, value); }
        }
        #endregion

        #region Print Settings
        /// <summary>
        /// Default is the AllPages member of Enumerations.PrintHeaderPlacement.
        /// </summary>
        public static readonly DependencyProperty PrintHeaderPlacementProperty =
            DependencyProperty.Register("PrintHeaderPlacement", typeof(Enumerations.PrintHeaderPlacement), typeof(Grid), new PropertyMetadata(Enumerations.PrintHeaderPlacement.AllPages));
        public Enumerations.PrintHeaderPlacement PrintHeaderPlacement {
            get { return (Enumerations.PrintHeaderPlacement)GetValue(PrintHeaderPlacementProperty); }
            set { SetValue(PrintHeaderPlacementProperty, value); }
        }

        /// <summary>
        /// Default true.
        /// </summary>
        public static readonly DependencyProperty IncludeFootersWhenPrintingProperty =
            DependencyProperty.Register("IncludeFootersWhenPrinting", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool IncludeFootersWhenPrinting {
            get { return (bool)GetValue(IncludeFootersWhenPrintingProperty); }
            set { SetValue(IncludeFootersWhenPrintingProperty, value); }
        }

        /// <summary>
        /// new Thickness(15) sets all four sides to 15. Thickness is a struct, so the default is
        /// copied on each read.
        /// </summary>
        public static readonly DependencyProperty PrintMarginProperty =
            DependencyProperty.Register("PrintMargin", typeof(Thickness), typeof(Grid), new PropertyMetadata(new Thickness(15)));
        public Thickness PrintMargin {
            get { return (Thickness)GetValue(PrintMarginProperty); }
            set { SetValue(PrintMarginProperty, value); }
        }

        /// <summary>
        /// Default true.
        /// </summary>
        public static readonly DependencyProperty PageBreakAtColumnBoundariesProperty =
            DependencyProperty.Register("PageBreakAtColumnBoundaries", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool PageBreakAtColumnBoundaries {
            get { return (bool)GetValue(PageBreakAtColumnBoundariesProperty); }
            set { SetValue(PageBreakAtColumnBoundariesProperty, value); }
        }

        /// <summary>
        /// Default false.
        /// </summary>
        public static readonly DependencyProperty PrintSchedulerInGrayscaleProperty =
            DependencyProperty.Register("PrintSchedulerInGrayscale", typeof(bool), typeof(Grid), new PropertyMetadata(false));
        public bool PrintSchedulerInGrayscale {
            get { return (bool)GetValue(PrintSchedulerInGrayscaleProperty); }
            set { SetValue(PrintSchedulerInGrayscaleProperty, value); }
        }

        /// <summary>
        /// Default is the AppointmentOnly member of Enumerations.SchedulerShadingOption.
        /// </summary>
        public static readonly DependencyProperty SchedulerPrintShadingProperty =
            DependencyProperty.Register("SchedulerPrintShading", typeof(Enumerations.SchedulerShadingOption), typeof(Grid), new PropertyMetadata(Enumerations.SchedulerShadingOption.AppointmentOnly));
        public Enumerations.SchedulerShadingOption SchedulerPrintShading {
            get { return (Enumerations.SchedulerShadingOption)GetValue(SchedulerPrintShadingProperty); }
            set { SetValue(SchedulerPrintShadingProperty, value); }
        }

        /// <summary>
        /// Default false.
        /// </summary>
        public static readonly DependencyProperty ShowAdditionalTimeColumnProperty =
            DependencyProperty.Register("ShowAdditionalTimeColumn", typeof(bool), typeof(Grid), new PropertyMetadata(false));
        public bool ShowAdditionalTimeColumn {
            get { return (bool)GetValue(ShowAdditionalTimeColumnProperty); }
            set { SetValue(ShowAdditionalTimeColumnProperty, value); }
        }
        #endregion

        /// <summary>
        /// Default is the Day member of Enumerations.GridSchedulerMode. It is stored apart from
        /// GridDisplayMode, which uses a different enumeration.
        /// </summary>
        public static readonly DependencyProperty GridModeProperty =
            DependencyProperty.Register("GridMode", typeof(Enumerations.GridSchedulerMode), typeof(Grid), new PropertyMetadata(Enumerations.GridSchedulerMode.Day));
        public Enumerations.GridSchedulerMode GridMode {
            get { return (Enumerations.GridSchedulerMode)GetValue(GridModeProperty); }
            set { SetValue(GridModeProperty, value); }
        }

        /// <summary>
        /// Registered on its own with default 300. This value and PrintDpi_Ex each keep their own
        /// storage, so reading PrintDpi never reflects what was set on PrintDpi_Ex, and the
        /// reverse.
        /// </summary>
        public static readonly DependencyProperty PrintDpiProperty =
            DependencyProperty.Register("PrintDpi", typeof(int), typeof(Grid), new PropertyMetadata(300));
        [Obsolete("This was replaced by PrintDpi_Ex so that the default could be changed")]
        public int PrintDpi {
            get { return (int)GetValue(PrintDpiProperty); }
            set { SetValue(PrintDpiProperty, value); }
        }

        /// <summary>
        /// Default 150, half of PrintDpi's 300. No coercion is registered, so 0 or negative values
        /// are stored as given.
        /// </summary>
        public static readonly DependencyProperty PrintDpi_ExProperty =
            DependencyProperty.Register("PrintDpi_Ex", typeof(int), typeof(Grid), new PropertyMetadata(150));
        public int PrintDpi_Ex {
            get { return (int)GetValue(PrintDpi_ExProperty); }
            set { SetValue(PrintDpi_ExProperty, value); }
        }

		/// <summary>
		/// Default 30, a plain int with no coercion.
		/// </summary>
		public static readonly DependencyProperty DaysConsideredPastDueProperty =
			DependencyProperty.Register("DaysConsideredPastDue", typeof(int), typeof(Grid), new PropertyMetadata(30));
		public int DaysConsideredPastDue {
			get { return (int)GetValue(DaysConsideredPastDueProperty); }
			set { SetValue(DaysConsideredPastDueProperty, value); }
		}

		/// <summary>
		/// Default true.
		/// </summary>
		public static readonly DependencyProperty ShowPastDueNotificationOnSchedulerProperty =
		DependencyProperty.Register("ShowPastDueNotificationOnScheduler", typeof(bool), typeof(Grid), new PropertyMetadata(true));
		public bool ShowPastDueNotificationOnScheduler {
			get { return (bool)GetValue(ShowPastDueNotificationOnSchedulerProperty); }
			set { SetValue(ShowPastDueNotificationOnSchedulerProperty, value); }
		}

        /// <summary>
        /// Default true.
        /// </summary>
        public static readonly DependencyProperty GroupNeedsAppointmentListByStatusProperty =
            DependencyProperty.Register("GroupNeedsAppointmentListByStatus", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool GroupNeedsAppointmentListByStatus {
            get { return (bool)GetValue(GroupNeedsAppointmentListByStatusProperty); }
            set { SetValue(GroupNeedsAppointmentListByStatusProperty, value); }
        }

        /// <summary>
        /// Default true.
        /// </summary>
        public static readonly DependencyProperty ShowExplorerWhenClickingOnNeedsAppointmentProperty =
            DependencyProperty.Register("ShowExplorerWhenClickingOnNeedsAppointment", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool ShowExplorerWhenClickingOnNeedsAppointment {
            get { return (bool)GetValue(ShowExplorerWhenClickingOnNeedsAppointmentProperty); }
            set { SetValue(ShowExplorerWhenClickingOnNeedsAppointmentProperty, value); }
        }

        /// <summary>
        /// Default true.
        /// </summary>
        public static readonly DependencyProperty ShowReminderIconsProperty =
            DependencyProperty.Register("ShowReminderIcons", typeof(bool), typeof(Grid), new PropertyMetadata(true));
        public bool ShowReminderIcons {
            get { return (bool)GetValue(ShowReminderIconsProperty); }
            set { SetValue(ShowReminderIconsProperty, value); }
        }

        /// <summary>
        /// Default false.
        /// </summary>
        public static readonly DependencyProperty SeparateSearchResultsByAppointmentTimeProperty =
            DependencyProperty.Register("SeparateSearchResultsByAppointmentTime", typeof(bool), typeof(Grid), new PropertyMetadata(false));
        public bool SeparateSearchResultsByAppointmentTime {
            get { return (bool)GetValue(SeparateSearchResultsByAppointmentTimeProperty); }
            set { SetValue(SeparateSearchResultsByAppointmentTimeProperty, value); }
        }

        /// <summary>
        /// Default false.
        /// </summary>
        public static readonly DependencyProperty AllowMultipleSchedulersOpenAtOnceProperty =
            DependencyProperty.Register("AllowMultipleSchedulersOpenAtOnce", typeof(bool), typeof(Grid), new PropertyMetadata(false));
        public bool AllowMultipleSchedulersOpenAtOnce {
            get { return (bool)GetValue(AllowMultipleSchedulersOpenAtOnceProperty); }
            set { SetValue(AllowMultipleSchedulersOpenAtOnceProperty, value); }
        }

        /// <summary>
        /// Default false.
        /// </summary>
        public static readonly DependencyProperty SkipToDatesWithTemplatesProperty =
            DependencyProperty.Register("SkipToDatesWithTemplates", typeof(bool), typeof(Grid), new PropertyMetadata(false));
        public bool SkipToDatesWithTemplates {
            get { return (bool)GetValue(SkipToDatesWithTemplatesProperty); }
            set { SetValue(SkipToDatesWithTemplatesProperty, value); }
        }

        /// <summary>
        /// Default 12.0, the same as DefaultFontSize but held in a separate slot.
        /// </summary>
        public static readonly DependencyProperty AppointmentFontSizeProperty =
            DependencyProperty.Register("AppointmentFontSize", typeof(double), typeof(Grid), new PropertyMetadata(12.0));
        public double AppointmentFontSize {
            get { return (double)GetValue(AppointmentFontSizeProperty); }
            set { SetValue(AppointmentFontSizeProperty, value); }
        }

        /// <summary>
        /// Default false.
        /// </summary>
        public static readonly DependencyProperty OnlyShowNextAppointmentIfOneIsScheduledProperty =
            DependencyProperty.Register("OnlyShowNextAppointmentIfOneIsScheduled", typeof(bool), typeof(Grid), new PropertyMetadata(false));
        public bool OnlyShowNextAppointmentIfOneIsScheduled {
            get { return (bool)GetValue(OnlyShowNextAppointmentIfOneIsScheduledProperty); }
            set { SetValue(OnlyShowNextAppointmentIfOneIsScheduledProperty, value); }
        }

        /// <summary>
        /// Default false.
        /// </summary>
        public static readonly DependencyProperty AutoNavigateAfterSmartScheduleProperty =
            DependencyProperty.Register("AutoNavigateAfterSmartSchedule", typeof(bool), typeof(Grid), new PropertyMetadata(false));
        public bool AutoNavigateAfterSmartSchedule {
            get { return (bool)GetValue(AutoNavigateAfterSmartScheduleProperty); }
            set { SetValue(AutoNavigateAfterSmartScheduleProperty, value); }
        }

        /// <summary>
        /// Default false.
        /// </summary>
        public static readonly DependencyProperty HidePastRecallsFromNeedsAppointmentProperty =
            DependencyProperty.Register("HidePastRecallsFromNeedsAppointment", typeof(bool), typeof(Grid), new PropertyMetadata(false));
        public bool HidePastRecallsFromNeedsAppointment {
            get { return (bool)GetValue(HidePastRecallsFromNeedsAppointmentProperty); }
            set { SetValue(HidePastRecallsFromNeedsAppointmentProperty, value); }
        }
    }
}
