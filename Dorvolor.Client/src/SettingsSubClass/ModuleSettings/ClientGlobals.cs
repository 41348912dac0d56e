/*
 * Holds per-user client settings for three modules in WPF dependency objects: Operatory keeps nine
 * integer indices and ids, Presenter keeps a window's position, size and state, and TreatmentChart
 * keeps header appearance, history filters, findings-import options and a header height. Every
 * value is a registered dependency property with a default in its metadata, read and written
 * through a plain CLR property that calls GetValue or SetValue. No validation or coercion
 * callbacks are registered, so any value of the right type is stored as given. Because
 * DependencyObject is a DispatcherObject, every read and write must happen on the thread that
 * created the instance.
 */
using System;
using System.Linq;
using Dorvolor.DataTypes;
using System.Collections.ObjectModel;
using System.Windows;

namespace Dorvolor.Client.SettingsSubClass.ModuleSettings {
    /// <summary>
    /// All nine settings are integers that default to 0, so a fresh instance reports 0 for every
    /// format index, view id and filter id until a value is set.
    /// </summary>
    public class Operatory : DependencyObject {
        #region Dependency Definitions

        /// <summary>
        /// Each registration name matches its wrapper property's name, so the property system and
        /// the wrapper refer to the same entry. The default is boxed as an int to match the
        /// registered type int.
        /// </summary>
        public static readonly DependencyProperty WaitingSectionFormatIndexProperty = DependencyProperty.Register("WaitingSectionFormatIndex", typeof(int), typeof(Operatory), new PropertyMetadata(0));

        public static readonly DependencyProperty SeatedSectionFormatIndexProperty = DependencyProperty.Register("SeatedSectionFormatIndex", typeof(int), typeof(Operatory), new PropertyMetadata(0));

        public static readonly DependencyProperty CheckOutSectionFormatIndexProperty = DependencyProperty.Register("CheckOutSectionFormatIndex", typeof(int), typeof(Operatory), new PropertyMetadata(0));

        public static readonly DependencyProperty WaitingSectionViewIdProperty = DependencyProperty.Register("WaitingSectionViewId", typeof(int), typeof(Operatory), new PropertyMetadata(0));

        public static readonly DependencyProperty SeatedSectionViewIdProperty = DependencyProperty.Register("SeatedSectionViewId", typeof(int), typeof(Operatory), new PropertyMetadata(0));

        public static readonly DependencyProperty CheckOutSectionViewIdProperty = DependencyProperty.Register("CheckOutSectionViewId", typeof(int), typeof(Operatory), new PropertyMetadata(0));

        /// <summary>
        /// The three filter ids share the same shape as the section settings. With no validation
        /// callback, negative or out-of-range ids are stored unchanged.
        /// </summary>
        public static readonly DependencyProperty OfficeFilterIdProperty = DependencyProperty.Register("OfficeFilterId", typeof(int), typeof(Operatory), new PropertyMetadata(0));

        public static readonly DependencyProperty OrthodontistFilterIdProperty = DependencyProperty.Register("OrthodontistFilterId", typeof(int), typeof(Operatory), new PropertyMetadata(0));

        public static readonly DependencyProperty AssistantFilterIdProperty = DependencyProperty.Register("AssistantFilterId", typeof(int), typeof(Operatory), new PropertyMetadata(0));

        #endregion
        // WaitingSectionFormatIndex
        public int WaitingSectionFormatIndex
        {
            // GetValue returns the local value if one was set and otherwise the metadata default
            // of 0. The unboxing cast cannot fail, because SetValue rejects values that are not
            // int.
            get { return (int)GetValue(WaitingSectionFormatIndexProperty); }
            // SetValue stores a local value on this instance only; the static registration and its
            // default stay shared by all Operatory objects.
            set { SetValue(WaitingSectionFormatIndexProperty, value); }
        }
        // SeatedSectionFormatIndex
        public int SeatedSectionFormatIndex
        {
            get { return (int)GetValue(SeatedSectionFormatIndexProperty); }
            set { SetValue(SeatedSectionFormatIndexProperty, value); }
        }
        // CheckOutSectionFormatIndex
        public int CheckOutSectionFormatIndex
        {
            get { return (int)GetValue(CheckOutSectionFormatIndexProperty); }
            set { SetValue(CheckOutSectionFormatIndexProperty, value); }
        }
        // WaitingSectionViewId
        public int WaitingSectionViewId
        {
            get { return (int)GetValue(WaitingSectionViewIdProperty); }
            set { SetValue(WaitingSectionViewIdProperty, value); }
        }
        // SeatedSectionViewId
        public int SeatedSectionViewId
        {
            get { return (int)GetValue(SeatedSectionViewIdProperty); }
            set { SetValue(SeatedSectionViewIdProperty, value); }
        }
        // CheckOutSectionViewId
        public int CheckOutSectionViewId
        {
            get { return (int)GetValue(CheckOutSectionViewIdProperty); }
            set { SetValue(CheckOutSectionViewIdProperty, value); }
        }
        // OfficeFilterId
        public int OfficeFilterId
        {
            get { return (int)GetValue(OfficeFilterIdProperty); }
            set { SetValue(OfficeFilterIdProperty, value); }
        }
        // OrthodontistFilterId
        public int OrthodontistFilterId
        {
            get { return (int)GetValue(OrthodontistFilterIdProperty); }
            set { SetValue(OrthodontistFilterIdProperty, value); }
        }
        // AssistantFilterId
        public int AssistantFilterId
        {
            get { return (int)GetValue(AssistantFilterIdProperty); }
            set { SetValue(AssistantFilterIdProperty, value); }
        }
    }
    /// <summary>
    /// Window geometry is stored as doubles and the state as the WPF WindowState enum. The metadata
    /// carries defaults only, with no framework flags, so setting these values triggers no layout
    /// or rendering work by itself.
    /// </summary>
    public class Presenter : DependencyObject {
        #region Dependency Definitions
        /// <summary>
        /// Each default is written as a double literal because the registered type is double. A
        /// plain 0 would be boxed as an int, and registration would fail on the type mismatch.
        /// </summary>
        public static readonly DependencyProperty WindowTopProperty = DependencyProperty.Register("WindowTop", typeof(double), typeof(Presenter), new FrameworkPropertyMetadata(0.0));

        /// <summary>
        /// Left, like Top, defaults to 0.0, so a presenter with no stored values is placed at the
        /// origin.
        /// </summary>
        public static readonly DependencyProperty WindowLeftProperty = DependencyProperty.Register("WindowLeft", typeof(double), typeof(Presenter), new FrameworkPropertyMetadata(0.0));

        /// <summary>
        /// The default width of 800.0 and the default height of 600.0 below form the 800 by 600
        /// size that a new presenter reports.
        /// </summary>
        public static readonly DependencyProperty WindowWidthProperty = DependencyProperty.Register("WindowWidth", typeof(double), typeof(Presenter), new FrameworkPropertyMetadata(800.0));

        public static readonly DependencyProperty WindowHeightProperty = DependencyProperty.Register("WindowHeight", typeof(double), typeof(Presenter), new FrameworkPropertyMetadata(600.0));

        /// <summary>
        /// The default state is Normal, so a presenter with no stored value starts at the 800 by
        /// 600 default size.
        /// </summary>
        public static readonly DependencyProperty WindowStateProperty = DependencyProperty.Register("WindowState", typeof(System.Windows.WindowState), typeof(Presenter), new FrameworkPropertyMetadata(System.Windows.WindowState.Normal));

        #endregion
        /// <summary>
        /// Location of the window in pixels, not dpi cared , get the current co ordinates of the window from
        /// its top.
        /// </summary>
        public double WindowTop
        {

            get { return (double)GetValue(WindowTopProperty); }
            set { SetValue(WindowTopProperty, value); }

        }

        /// <summary>
        /// Location of the window in pixels, not dpi cared , gets the current co ordinates of the window from
        /// its left.
        /// </summary>
        public double WindowLeft
        {

            get { return (double)GetValue(WindowLeftProperty); }
            set { SetValue(WindowLeftProperty, value); }

        }

        /// <summary>
        /// if presenter window has resized.
        /// </summary>
        public double WindowWidth
        {

            get { return (double)GetValue(WindowWidthProperty); }
            set { SetValue(WindowWidthProperty, value); }
        }

        /// <summary>
        /// if presenter window has resized.
        /// </summary>
        public double WindowHeight
        {
            get { return (double)GetValue(WindowHeightProperty); }
            set { SetValue(WindowHeightProperty, value); }

        }

        /// <summary>
        /// Reads and writes the window state. Any WindowState member can be stored, and the three
        /// geometry values above stay as they were when the state changes.
        /// </summary>
        public System.Windows.WindowState WindowState
        {
            // The cast to WindowState is always valid, because the property was registered with
            // that enum type and the default is Normal.
            get { return (System.Windows.WindowState)GetValue(WindowStateProperty); }
            set { SetValue(WindowStateProperty, value); }
        }
    }
    /// <summary>
    /// Groups header font and colour settings, two history filters each paired with a display-all
    /// flag, findings-import switches and a header height. The collection-valued settings hold one
    /// default instance in their metadata rather than one per object.
    /// </summary>
    public class TreatmentChart : DependencyObject {
        #region Dependency Definitions
        /// <summary>
        /// Colours are kept as packed integers rather than Color objects, so the header back and
        /// text colours are plain int values with negative defaults. Any int is accepted.
        /// </summary>
        public static readonly DependencyProperty HeaderBackColorProperty = DependencyProperty.Register("HeaderBackColor", typeof(int), typeof(TreatmentChart), new PropertyMetadata(-4357809));

        public static readonly DependencyProperty HeaderTextColorProperty = DependencyProperty.Register("HeaderTextColor", typeof(int), typeof(TreatmentChart), new PropertyMetadata(-1));

        public static readonly DependencyProperty HeaderBoldProperty = DependencyProperty.Register("HeaderBold", typeof(bool), typeof(TreatmentChart), new PropertyMetadata(false));

        public static readonly DependencyProperty HeaderItalicProperty = DependencyProperty.Register("HeaderItalic", typeof(bool), typeof(TreatmentChart), new PropertyMetadata(false));

        public static readonly DependencyProperty HeaderUnderlinedProperty = DependencyProperty.Register("HeaderUnderlined", typeof(bool), typeof(TreatmentChart), new PropertyMetadata(false));

        /// <summary>
        /// The header font size is an int defaulting to 12. Nothing limits it, so zero or negative
        /// sizes are stored as given.
        /// </summary>
        public static readonly DependencyProperty HeaderFontSizeProperty = DependencyProperty.Register("HeaderFontSize", typeof(int), typeof(TreatmentChart), new PropertyMetadata(12));

        /// <summary>
        /// The font family is kept as a string defaulting to "Tahoma". A string property accepts
        /// null, so a getter can return null after a null is set.
        /// </summary>
        public static readonly DependencyProperty HeaderFontStyleProperty = DependencyProperty.Register("HeaderFontStyle", typeof(string), typeof(TreatmentChart), new PropertyMetadata("Tahoma"));

        /// <summary>
        /// FrameworkPropertyMetadata is given only a default here, so it acts like plain
        /// PropertyMetadata for these flags and lists.
        /// </summary>
        public static readonly DependencyProperty NotepadFilterDisplayAllProperty = DependencyProperty.Register("NotepadFilterDisplayAll", typeof(bool), typeof(TreatmentChart), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// The ObservableCollection created here is one object held in the static metadata. Every
        /// TreatmentChart that has no local value returns this same instance, so items added
        /// through one instance's getter appear in all of them. Assigning a new collection through
        /// the setter gives an instance its own list.
        /// </summary>
        public static readonly DependencyProperty NotepadFilterProperty = DependencyProperty.Register("NotepadFilter", typeof(ObservableCollection<HistoryCategory>), typeof(TreatmentChart), new FrameworkPropertyMetadata(new ObservableCollection<HistoryCategory>()));

        public static readonly DependencyProperty CorrespondenceHistoryFilterDisplayAllProperty = DependencyProperty.Register("CorrespondenceHistoryFilterDisplayAll", typeof(bool), typeof(TreatmentChart), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Shares the single-default-instance behaviour of NotepadFilter. Each instance reads the
        /// one metadata collection until its own collection is assigned.
        /// </summary>
        public static readonly DependencyProperty CorrespondenceHistoryFilterProperty = DependencyProperty.Register("CorrespondenceHistoryFilter", typeof(ObservableCollection<HistoryCategory>), typeof(TreatmentChart), new FrameworkPropertyMetadata(new ObservableCollection<HistoryCategory>()));

        public static readonly DependencyProperty TreatmentSequenceDisplayAllProperty = DependencyProperty.Register("TreatmentSequenceDisplayAll", typeof(bool), typeof(TreatmentChart), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty FindingsImportIncludeHeadingProperty = DependencyProperty.Register("FindingsImportIncludeHeading", typeof(bool), typeof(TreatmentChart), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Of the three findings-import switches, only IncludeCategory defaults to true. A new
        /// chart therefore imports the category but not the heading, across multiple lines.
        /// </summary>
        public static readonly DependencyProperty FindingsImportIncludeCategoryProperty = DependencyProperty.Register("FindingsImportIncludeCategory", typeof(bool), typeof(TreatmentChart), new FrameworkPropertyMetadata(true));

        public static readonly DependencyProperty FindingsImportSingleLineProperty = DependencyProperty.Register("FindingsImportSingleLine", typeof(bool), typeof(TreatmentChart), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// The int literal 300 is cast to double so that the boxed default matches the registered
        /// double type; an int default would make registration throw.
        /// </summary>
        public static readonly DependencyProperty TxHubHeaderHeightProperty = DependencyProperty.Register("TxHubHeaderHeight", typeof(double), typeof(TreatmentChart), new FrameworkPropertyMetadata((double)300));

        #endregion
        /// <summary>
        /// This is the treatment chart header back color
        /// </summary>
        
        public int HeaderBackColor {
            get {
                return (int)GetValue(HeaderBackColorProperty);
            }
            set {
                SetValue(HeaderBackColorProperty, value);
            }
        }

        /// <summary>
        /// This is the treatment chart header text color
        /// </summary>
        public int HeaderTextColor
        {
            get
            {
                return (int)GetValue(HeaderTextColorProperty);
            }
            set
            {
                SetValue(HeaderTextColorProperty, value);
            }
        }

        /// <summary>
        /// This sets if the treatment chart header is bold or not bold
        /// </summary>
        public bool HeaderBold
        {
            get
            {
                return (bool)GetValue(HeaderBoldProperty);
            }
            set
            {
                SetValue(HeaderBoldProperty, value);
            }
        }

        /// <summary>
        /// This sets if the treatment chart header is italic or not
        /// </summary>
        public bool HeaderItalic
        {
            get
            {
                return (bool)GetValue(HeaderItalicProperty);
            }
            set
            {
                SetValue(HeaderItalicProperty, value);
            }
        }

        /// <summary>
        /// This sets if the treatment chart header is underlined or not
        /// </summary>
        public bool HeaderUnderlined
        {
            get
            {
                return (bool)GetValue(HeaderUnderlinedProperty);
            }
            set
            {
                SetValue(HeaderUnderlinedProperty, value);
            }
        }

        /// <summary>
        /// This is the treatment chart header font size
        /// </summary>
        public int HeaderFontSize
        {
            get
            {
                return (int)GetValue(HeaderFontSizeProperty);
            }
            set
            {
                SetValue(HeaderFontSizeProperty, value);
            }
        }

        /// <summary>
        /// This is the treatment chart header font
        /// </summary>
        public string HeaderFontStyle
        {
            get
            {
                return (string)GetValue(HeaderFontStyleProperty);
            }
            set
            {
                SetValue(HeaderFontStyleProperty, value);
            }
        }

        #region Notepad Filter Obsolete
        // NotepadFilter obsolete in favor of NotepadFilters
        [Obsolete("This setting has been moved to NotepadFilters Class")]
        public bool NotepadFilterDisplayAll
        {
            // The Obsolete attribute only makes the compiler warn at call sites. The registration
            // and storage below still work, so existing reads and writes of this value continue to
            // succeed.
            get
            {
                return (bool)GetValue(NotepadFilterDisplayAllProperty);
            }
            set
            {
                SetValue(NotepadFilterDisplayAllProperty, value);
            }
        }

        // Notepad Filter obsolete in favor of NotepadFilters
        [Obsolete("This setting has been moved to NotepadFilters Class")]
        public ObservableCollection<HistoryCategory> NotepadFilter
        {
            get
            {
                // Without a local value this returns the shared default collection from the
                // metadata, so changes made to it are visible through every instance still using
                // the default.
                return (ObservableCollection<HistoryCategory>)GetValue(NotepadFilterProperty);
            }
            set
            {
                SetValue(NotepadFilterProperty, value);
            }
        }
        #endregion

        #region CorrespondenceHistory Filter Settings

        /// <summary>
        /// This sets if all of the correspondence history items are displayed
        /// </summary>
        public bool CorrespondenceHistoryFilterDisplayAll
        {
            get
            {
                return (bool)GetValue(CorrespondenceHistoryFilterDisplayAllProperty);
            }
            set
            {
                SetValue(CorrespondenceHistoryFilterDisplayAllProperty, value);
            }
        }

        /// <summary>
        /// This is the CorrespondenceHistory filter
        /// </summary>
        public ObservableCollection<HistoryCategory> CorrespondenceHistoryFilter
        {
            get
            {
                // The same shared-default rule applies here. Call the setter with a fresh
                // collection before editing one instance's list in isolation.
                return (ObservableCollection<HistoryCategory>)GetValue(CorrespondenceHistoryFilterProperty);
            }
            set
            {
                SetValue(CorrespondenceHistoryFilterProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// This toggles the Treatment Sequence Display All option
        /// </summary>
        public bool TreatmentSequenceDisplayAll
        {
            get
            {
                return (bool)GetValue(TreatmentSequenceDisplayAllProperty);
            }
            set
            {
                SetValue(TreatmentSequenceDisplayAllProperty, value);
            }
        }

        /// <summary>
        /// This sets if the findings import include the heading
        /// </summary>
        public bool FindingsImportIncludeHeading
        {
            get
            {
                return (bool)GetValue(FindingsImportIncludeHeadingProperty);
            }
            set
            {
                SetValue(FindingsImportIncludeHeadingProperty, value);
            }
        }

        /// <summary>
        /// This sets if the findings import include the category
        /// </summary>
        public bool FindingsImportIncludeCategory
        {
            get
            {
                return (bool)GetValue(FindingsImportIncludeCategoryProperty);
            }
            set
            {
                SetValue(FindingsImportIncludeCategoryProperty, value);
            }
        }

        /// <summary>
        /// This sets if the findings import is written on a single line
        /// </summary>
        public bool FindingsImportSingleLine
        {
            get
            {
                return (bool)GetValue(FindingsImportSingleLineProperty);
            }
            set
            {
                SetValue(FindingsImportSingleLineProperty, value);
            }
        }

        /// <summary>
        /// The header height is stored as a double defaulting to 300. No coercion keeps it positive
        /// or within the window, so callers must bound the value themselves.
        /// </summary>
        public double TxHubHeaderHeight
        {
            // Calling through this is the same as the unqualified GetValue calls in the other
            // wrappers, and the cast is safe because only doubles can be stored.
            get { return (double)this.GetValue(TxHubHeaderHeightProperty); }
            set
            { this.SetValue(TxHubHeaderHeightProperty, value); }
        }
    }
}
