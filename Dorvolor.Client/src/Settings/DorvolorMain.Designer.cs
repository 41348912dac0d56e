using System;
using System.Windows;

namespace Dorvolor.Client.Settings {
    public class DorvolorMain : OurSettingsBase {
        
        protected static DorvolorMain _defaultInstance;

        #region Dependency Properties

        public static readonly System.Windows.DependencyProperty RibbonSettingsProperty = System.Windows.DependencyProperty.Register("RibbonSettings", typeof(string), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(string.Empty));
        public static readonly System.Windows.DependencyProperty OperatorCorrespondenceHistoryFilterDisplayAllProperty = System.Windows.DependencyProperty.Register("OperatorCorrespondenceHistoryFilterDisplayAll", typeof(bool), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(true));
        public static readonly System.Windows.DependencyProperty OperatorCorrespondenceHistoryFilterProperty = System.Windows.DependencyProperty.Register("OperatorCorrespondenceHistoryFilter", typeof(System.Collections.ObjectModel.ObservableCollection<Dorvolor.DataTypes.HistoryCategory>), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(new System.Collections.ObjectModel.ObservableCollection<Dorvolor.DataTypes.HistoryCategory>()));
        public static readonly System.Windows.DependencyProperty OfficeContactCorrespondenceHistoryFilterDisplayAllProperty = System.Windows.DependencyProperty.Register("OfficeContactCorrespondenceHistoryFilterDisplayAll", typeof(bool), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(true));
        public static readonly System.Windows.DependencyProperty OfficeContactCorrespondenceHistoryFilterProperty = System.Windows.DependencyProperty.Register("OfficeContactCorrespondenceHistoryFilter", typeof(System.Collections.ObjectModel.ObservableCollection<Dorvolor.DataTypes.HistoryCategory>), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(new System.Collections.ObjectModel.ObservableCollection<Dorvolor.DataTypes.HistoryCategory>()));
        public static readonly System.Windows.DependencyProperty InsuranceCorrespondenceHistoryFilterDisplayAllProperty = System.Windows.DependencyProperty.Register("InsuranceCorrespondenceHistoryFilterDisplayAll", typeof(bool), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(true));
        public static readonly System.Windows.DependencyProperty InsuranceCorrespondenceHistoryFilterProperty = System.Windows.DependencyProperty.Register("InsuranceCorrespondenceHistoryFilter", typeof(System.Collections.ObjectModel.ObservableCollection<Dorvolor.DataTypes.HistoryCategory>), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(new System.Collections.ObjectModel.ObservableCollection<Dorvolor.DataTypes.HistoryCategory>()));
        
        // obsolete
        public static readonly System.Windows.DependencyProperty ThemeProperty = System.Windows.DependencyProperty.Register("Theme", typeof(System.String), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(string.Empty));
        public static readonly System.Windows.DependencyProperty ThemeColorPaletteProperty = System.Windows.DependencyProperty.Register("ThemeColorPalette", typeof(string), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(string.Empty));
        public static readonly System.Windows.DependencyProperty ThemeControlTemplateProperty = System.Windows.DependencyProperty.Register("ThemeControlTemplate", typeof(string), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(string.Empty));

        public static readonly System.Windows.DependencyProperty MinimizeRibbonBarProperty = System.Windows.DependencyProperty.Register("MinimizeRibbonBar", typeof(bool), typeof(DorvolorMain), new System.Windows.PropertyMetadata(false));
        
        public static readonly System.Windows.DependencyProperty MainWindowStateProperty = System.Windows.DependencyProperty.Register("MainWindowState", typeof(System.Windows.WindowState), typeof(DorvolorMain), new System.Windows.PropertyMetadata(System.Windows.WindowState.Maximized));
        public static readonly System.Windows.DependencyProperty ShowAppointmentInPatChartProperty = System.Windows.DependencyProperty.Register("ShowAppointmentInPatChart", typeof(bool), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(false));

        public static readonly System.Windows.DependencyProperty MainWindowWidthProperty = System.Windows.DependencyProperty.Register("MainWindowWidth", typeof(double), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(1024.0));
        public static readonly System.Windows.DependencyProperty MainWindowHeightProperty = System.Windows.DependencyProperty.Register("MainWindowHeight", typeof(double), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(768.0));

        public static readonly System.Windows.DependencyProperty ApplicationWidgetLayoutProperty = System.Windows.DependencyProperty.Register("ApplicationWidgetLayout", typeof(string), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(""));        
        public static readonly System.Windows.DependencyProperty PatientWidgetsProperty = System.Windows.DependencyProperty.Register("PatientWidgets", typeof(System.Collections.Generic.Dictionary<string, string>), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(null));
        public static readonly System.Windows.DependencyProperty PatientWidgetHeightsProperty = System.Windows.DependencyProperty.Register("PatientWidgetHeights", typeof(System.Collections.Generic.List<double>), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(null));
        public static readonly System.Windows.DependencyProperty StartPageWidgetsProperty = System.Windows.DependencyProperty.Register("StartPageWidgets", typeof(System.Collections.Generic.Dictionary<string, string>), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(null));


        public static readonly DependencyProperty ImagingImportPathProperty = DependencyProperty.Register("ImagingImportPath", typeof(string), typeof(DorvolorMain), new PropertyMetadata(""));

        public static readonly DependencyProperty IsImageBurnEnabledProperty = DependencyProperty.Register("IsImageBurnEnabled", typeof(bool), typeof(DorvolorMain), new PropertyMetadata(false));
        public static readonly DependencyProperty IsPanorexOrientationBurnedProperty = DependencyProperty.Register("IsPanorexOrientationBurned", typeof(bool), typeof(DorvolorMain), new PropertyMetadata(false));
        public static readonly DependencyProperty IsPanorexOrientationMirroredProperty = DependencyProperty.Register("IsPanorexOrientationMirrored", typeof(bool), typeof(DorvolorMain), new PropertyMetadata(false));
        public static readonly DependencyProperty IsRedEyeAutoZoomEnabledProperty = DependencyProperty.Register("IsRedEyeAutoZoomEnabled", typeof(bool), typeof(DorvolorMain), new PropertyMetadata(false));
        public static readonly DependencyProperty IsManualImportProperty = DependencyProperty.Register("IsManualImport", typeof(bool), typeof(DorvolorMain), new PropertyMetadata(false));

        public static readonly DependencyProperty AnnotationThicknessProperty = System.Windows.DependencyProperty.Register("AnnotationThickness", typeof(int), typeof(DorvolorMain), new System.Windows.PropertyMetadata(10));
        public static readonly DependencyProperty AnnotationColorProperty = System.Windows.DependencyProperty.Register("AnnotationColor", typeof(System.Windows.Media.Color), typeof(DorvolorMain), new System.Windows.PropertyMetadata(System.Windows.Media.Color.FromArgb(128, 0, 0, 255)));
        public static readonly DependencyProperty IsCalibrationByMeasurementProperty = System.Windows.DependencyProperty.Register("IsCalibrationByMeasurement", typeof(bool), typeof(DorvolorMain), new System.Windows.PropertyMetadata(false));
        public static readonly DependencyProperty CalibrationDistanceProperty = System.Windows.DependencyProperty.Register("CalibrationDistance", typeof(double), typeof(DorvolorMain), new System.Windows.PropertyMetadata(15.0));

        public static readonly DependencyProperty MorphFramesBetweenImagesProperty = System.Windows.DependencyProperty.Register("MorphFramesBetweenImages", typeof(int), typeof(DorvolorMain), new System.Windows.PropertyMetadata(40));
        public static readonly DependencyProperty MorphFrameDelayProperty = System.Windows.DependencyProperty.Register("MorphFrameDelay", typeof(int), typeof(DorvolorMain), new System.Windows.PropertyMetadata(60));
        public static readonly DependencyProperty MorphImageDelayProperty = System.Windows.DependencyProperty.Register("MorphImageDelay", typeof(int), typeof(DorvolorMain), new System.Windows.PropertyMetadata(1000));
        public static readonly DependencyProperty MorphQualityProperty = System.Windows.DependencyProperty.Register("MorphQuality", typeof(Dorvolor.DataTypes.Enumerations.MorphQuality), typeof(DorvolorMain), new System.Windows.PropertyMetadata(Dorvolor.DataTypes.Enumerations.MorphQuality.Medium));
        public static readonly DependencyProperty IsMorphLoopedProperty = System.Windows.DependencyProperty.Register("IsMorphLooped", typeof(bool), typeof(DorvolorMain), new System.Windows.PropertyMetadata(true));

        public static readonly DependencyProperty RedEyeAutoZoomValueProperty = System.Windows.DependencyProperty.Register("RedEyeAutoZoomValue", typeof(double), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(2.0));
        public static readonly DependencyProperty IsImageShadowsVisibleProperty = System.Windows.DependencyProperty.Register("IsImageShadowsVisible", typeof(bool), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(true));

        public static readonly System.Windows.DependencyProperty IsExitEditModeOnSaveProperty = System.Windows.DependencyProperty.Register("IsExitEditModeOnSave", typeof(bool), typeof(DorvolorMain), new System.Windows.PropertyMetadata(true));
        public static readonly System.Windows.DependencyProperty IsEditModeOnDoubleClickProperty = System.Windows.DependencyProperty.Register("IsEditModeOnDoubleClick", typeof(bool), typeof(DorvolorMain), new System.Windows.PropertyMetadata(false));
        public static readonly DependencyProperty IsCardFlowReflectionsVisibleProperty = System.Windows.DependencyProperty.Register("IsCardFlowReflectionsVisible", typeof(bool), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(false));

        public static readonly DependencyProperty ImagingDateFormatProperty = System.Windows.DependencyProperty.Register("ImagingDateFormat", typeof(Dorvolor.DataTypes.Enumerations.ImagingDateFormat), typeof(DorvolorMain), new System.Windows.PropertyMetadata(Dorvolor.DataTypes.Enumerations.ImagingDateFormat.Mdyyyy));
        public static readonly DependencyProperty ImagingCornerRadiusProperty = System.Windows.DependencyProperty.Register("ImagingCornerRadius", typeof(int), typeof(DorvolorMain), new System.Windows.PropertyMetadata(10));
        public static readonly DependencyProperty ImageSpacingProperty = System.Windows.DependencyProperty.Register("ImageSpacing", typeof(int), typeof(DorvolorMain), new System.Windows.PropertyMetadata(2));
        public static readonly DependencyProperty LayoutExportSizeProperty = System.Windows.DependencyProperty.Register("LayoutExportSize", typeof(ImagingLibrary.LayoutExportSize), typeof(DorvolorMain), new System.Windows.PropertyMetadata(ImagingLibrary.LayoutExportSize.NoSize));

        public static readonly DependencyProperty ImagingImportDeleteTypeProperty = System.Windows.DependencyProperty.Register("ImagingImportDeleteType", typeof(Dorvolor.DataTypes.Enumerations.ImagingImportDeleteType), typeof(DorvolorMain), new System.Windows.PropertyMetadata(Dorvolor.DataTypes.Enumerations.ImagingImportDeleteType.Never));

        public static readonly DependencyProperty IsFastFindImagesVisibleProperty = System.Windows.DependencyProperty.Register("IsFastFindImagesVisible", typeof(bool), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(true));

        public static readonly DependencyProperty IsSearchFieldsIncludedProperty = System.Windows.DependencyProperty.Register("IsSearchFieldsIncluded", typeof(bool), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(false));
        public static readonly DependencyProperty IsSearchHighlightedProperty = System.Windows.DependencyProperty.Register("IsSearchHighlighted", typeof(bool), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(true));
        public static readonly DependencyProperty IsFastFindStatusFilterEnabledProperty = System.Windows.DependencyProperty.Register("IsFastFindStatusFilterEnabled", typeof(bool), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(false));
        public static readonly DependencyProperty FastFindDelimiterProperty = System.Windows.DependencyProperty.Register("FastFindDelimiter", typeof(string), typeof(Dorvolor.Client.Settings.DorvolorMain), new PropertyMetadata("."));
        public static readonly DependencyProperty IsExactPrimaryCodeMatchProperty = System.Windows.DependencyProperty.Register("IsExactPrimaryCodeMatch", typeof(bool), typeof(Dorvolor.Client.Settings.DorvolorMain), new PropertyMetadata(false));        
        public static readonly DependencyProperty FastFindStatusFilterIdsProperty = System.Windows.DependencyProperty.Register("FastFindStatusFilterIds", typeof(System.Collections.Generic.List<int>), typeof(Dorvolor.Client.Settings.DorvolorMain), new PropertyMetadata(new System.Collections.Generic.List<int>()));
        public static readonly DependencyProperty FastFindPatientSearchFieldsProperty = System.Windows.DependencyProperty.Register("FastFindPatientSearchFields", typeof(System.Collections.Generic.Dictionary<Dorvolor.DataTypes.Enumerations.FastFindParameter, bool>), typeof(Dorvolor.Client.Settings.DorvolorMain), new PropertyMetadata(new System.Collections.Generic.Dictionary<Dorvolor.DataTypes.Enumerations.FastFindParameter, bool>() ));

        public static readonly DependencyProperty RecentPatientIdsProperty = System.Windows.DependencyProperty.Register("RecentPatientIds", typeof(System.Collections.Generic.List<int>), typeof(DorvolorMain), new PropertyMetadata(new System.Collections.Generic.List<int>()));
        public static readonly DependencyProperty ShowOperatorPhotoProperty = System.Windows.DependencyProperty.Register("ShowOperatorPhoto", typeof(bool), typeof(DorvolorMain), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowResponsiblePartyPhotoProperty = System.Windows.DependencyProperty.Register("ShowResponsiblePartyPhoto", typeof(bool), typeof(DorvolorMain), new PropertyMetadata(true));

        public static readonly DependencyProperty FastFindRecentListProperty = System.Windows.DependencyProperty.Register("FastFindRecentList", typeof(System.Collections.Generic.List<string>), typeof(DorvolorMain), new PropertyMetadata(null));
        public static readonly DependencyProperty QuickMessagesProperty = System.Windows.DependencyProperty.Register("QuickMessages", typeof(System.Collections.Generic.List<string>), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(new System.Collections.Generic.List<string>()));

        public static readonly System.Windows.DependencyProperty AnniversaryYearTypeProperty = System.Windows.DependencyProperty.Register("AnniversaryYearType", typeof(bool), typeof(DorvolorMain), new System.Windows.PropertyMetadata(true));
        public static readonly System.Windows.DependencyProperty CalendarYearTypeProperty = System.Windows.DependencyProperty.Register("CalendarYearType", typeof(bool), typeof(DorvolorMain), new System.Windows.PropertyMetadata(true));
        public static readonly System.Windows.DependencyProperty LumpSumCalcMethodProperty = System.Windows.DependencyProperty.Register("LumpSumCalcMethod", typeof(bool), typeof(DorvolorMain), new System.Windows.PropertyMetadata(true));
        public static readonly System.Windows.DependencyProperty AccrualCalcMethodProperty = System.Windows.DependencyProperty.Register("AccrualCalcMethod", typeof(bool), typeof(DorvolorMain), new System.Windows.PropertyMetadata(true));
        public static readonly System.Windows.DependencyProperty VacationCarryOverProperty = System.Windows.DependencyProperty.Register("VacationCarryOver", typeof(bool), typeof(DorvolorMain), new System.Windows.PropertyMetadata(true));
        public static readonly System.Windows.DependencyProperty CarryOverNoMaxProperty = System.Windows.DependencyProperty.Register("CarryOverNoMax", typeof(bool), typeof(DorvolorMain), new System.Windows.PropertyMetadata(true));
        public static readonly System.Windows.DependencyProperty CarryOverMaxHoursProperty = System.Windows.DependencyProperty.Register("CarryOverMaxHours", typeof(bool), typeof(DorvolorMain), new System.Windows.PropertyMetadata(true));
        public static readonly System.Windows.DependencyProperty CarryOverHoursProperty = System.Windows.DependencyProperty.Register("CarryOverHours", typeof(int), typeof(DorvolorMain), new System.Windows.FrameworkPropertyMetadata(0));
        public static readonly System.Windows.DependencyProperty CombinePTOWellPayProperty = System.Windows.DependencyProperty.Register("CombinePTOWellPay", typeof(bool), typeof(DorvolorMain), new System.Windows.PropertyMetadata(true));
        public static readonly System.Windows.DependencyProperty AccrualTypeProperty = System.Windows.DependencyProperty.Register("AccrualType", typeof(Dorvolor.DataTypes.Enumerations.VacationAccrualTimeFrame), typeof(DorvolorMain), new System.Windows.PropertyMetadata(Dorvolor.DataTypes.Enumerations.VacationAccrualTimeFrame.Annual));

        public static readonly System.Windows.DependencyProperty IsHighImportanceDefaultProperty = System.Windows.DependencyProperty.Register("IsHighImportanceDefault", typeof(bool), typeof(DorvolorMain), new System.Windows.PropertyMetadata(true));

        public static readonly DependencyProperty IsToothChartAndImagesStackedProperty = System.Windows.DependencyProperty.Register("IsToothChartAndImagesStacked", typeof(bool), typeof(DorvolorMain), new System.Windows.PropertyMetadata(true));
        public static readonly DependencyProperty IsToothSizeEqualProperty = System.Windows.DependencyProperty.Register("IsToothSizeEqual", typeof(bool), typeof(DorvolorMain), new System.Windows.PropertyMetadata(true));
        public static readonly DependencyProperty DefaultToothNumberingProperty = System.Windows.DependencyProperty.Register("DefaultToothNumbering", typeof(Dorvolor.DataTypes.ToothNumberingType), typeof(DorvolorMain), new System.Windows.PropertyMetadata(Dorvolor.DataTypes.ToothNumberingType.Universal));

        public static readonly System.Windows.DependencyProperty PracticeCorrespondenceHistoryFilterDisplayAllProperty = System.Windows.DependencyProperty.Register("PracticeCorrespondenceHistoryFilterDisplayAll", typeof(bool), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.FrameworkPropertyMetadata(true));
        public static readonly System.Windows.DependencyProperty PracticeCorrespondenceHistoryFilterProperty = System.Windows.DependencyProperty.Register("PracticeCorrespondenceHistoryFilter", typeof(System.Collections.ObjectModel.ObservableCollection<Dorvolor.DataTypes.HistoryCategory>), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.FrameworkPropertyMetadata(new System.Collections.ObjectModel.ObservableCollection<Dorvolor.DataTypes.HistoryCategory>()));
        public static readonly System.Windows.DependencyProperty DefaultContractProposalAmountProperty = System.Windows.DependencyProperty.Register("DefaultContractProposalAmount", typeof(Dorvolor.DataTypes.Money), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata((Dorvolor.DataTypes.Money)5000.00));

        public static readonly System.Windows.DependencyProperty DefaultNewPatientStatusIdProperty = System.Windows.DependencyProperty.Register("DefaultNewPatientStatusId", typeof(int), typeof(DorvolorMain), new System.Windows.FrameworkPropertyMetadata(0));
        public static readonly System.Windows.DependencyProperty DefaultNewPatientPhaseIdProperty = System.Windows.DependencyProperty.Register("DefaultNewPatientPhaseId", typeof(int), typeof(DorvolorMain), new System.Windows.FrameworkPropertyMetadata(0));
        public static readonly System.Windows.DependencyProperty DefaultNewPatientOfficeIdProperty = System.Windows.DependencyProperty.Register("DefaultNewPatientOfficeId", typeof(int), typeof(DorvolorMain), new System.Windows.FrameworkPropertyMetadata(0));
        public static readonly System.Windows.DependencyProperty DefaultNewPatientOrthodontistIdProperty = System.Windows.DependencyProperty.Register("DefaultNewPatientOrthodontistId", typeof(int), typeof(DorvolorMain), new System.Windows.FrameworkPropertyMetadata(0));

        public static readonly DependencyProperty PreLoadGlobalDataProperty = System.Windows.DependencyProperty.Register("PreLoadGlobalData", typeof(bool), typeof(Dorvolor.Client.Settings.DorvolorMain), new PropertyMetadata(false));

        public static readonly System.Windows.DependencyProperty QatItemNamesProperty = DependencyProperty.Register("QatItemNames", typeof(System.Collections.Generic.List<string>), typeof(DorvolorMain), new PropertyMetadata(GetDefaultQatItemNames()));
        public static readonly DependencyProperty IsQuickAccessToolbarBelowProperty = System.Windows.DependencyProperty.Register("IsQuickAccessToolbarBelow", typeof(bool), typeof(DorvolorMain), new PropertyMetadata(false));
        public static readonly DependencyProperty DisablePromptWhenClosingAllNonActiveTabsProperty = System.Windows.DependencyProperty.Register("DisablePromptWhenClosingAllNonActiveTabs", typeof(bool), typeof(DorvolorMain), new PropertyMetadata(false));

        public static readonly DependencyProperty DisableCheckForUpdatesOnLoginProperty = System.Windows.DependencyProperty.Register("DisableCheckForUpdatesOnLogin", typeof(bool), typeof(DorvolorMain), new PropertyMetadata(false));

        public static readonly DependencyProperty DefaultNewPatientActionProperty = System.Windows.DependencyProperty.Register("DefaultNewPatientAction", typeof(Dorvolor.DataTypes.Enumerations.NewPatientCreationAction), typeof(DorvolorMain), new PropertyMetadata(Dorvolor.DataTypes.Enumerations.NewPatientCreationAction.OpenFolder));

        public static readonly DependencyProperty PersistPagesOnLoginProperty = System.Windows.DependencyProperty.Register("PersistPagesOnLogin", typeof(bool), typeof(DorvolorMain), new PropertyMetadata(false));

        public static readonly System.Windows.DependencyProperty PagesPersistedOnLoginProperty = System.Windows.DependencyProperty.Register("PagesPersistedOnLogin", typeof(System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.OurBasePageStateHelper>), typeof(DorvolorMain), new PropertyMetadata(null));

        public static readonly DependencyProperty MergeQueueColumnWidthsProperty = System.Windows.DependencyProperty.Register("MergeQueueColumnWidths", typeof(System.Collections.Generic.List<double>), typeof(DorvolorMain), new FrameworkPropertyMetadata() { DefaultValue = null });

        public static readonly DependencyProperty LexiconPersonalProperty = DependencyProperty.Register("LexiconPersonal", typeof(System.Collections.Generic.List<string>), typeof(Dorvolor.Client.Settings.DorvolorMain), new System.Windows.PropertyMetadata(new System.Collections.Generic.List<string>()));

        public static readonly DependencyProperty DisableCaptureOnMergeQueueEditsProperty = DependencyProperty.Register("DisableCaptureOnMergeQueueEdits", typeof(bool), typeof(DorvolorMain), new PropertyMetadata(false));

        #endregion

        private static System.Collections.Generic.List<string> GetDefaultQatItemNames() {
            return new System.Collections.Generic.List<string> { "btnPrint2" , "btnOpenPatientSmall" };
        }

        #region Properties

        public string RibbonSettings {
            get {
                return ((string)(this.GetValue(RibbonSettingsProperty)));
            }
            set {
                this.SetValue(RibbonSettingsProperty, value);
            }
        }

        private Dorvolor.Client.SettingsSubClass.DorvolorMainSettings.PatientPanels _patientPanelsInstance;
        public Dorvolor.Client.SettingsSubClass.DorvolorMainSettings.PatientPanels PatientPanelsInstance {
            get {
                if ((_patientPanelsInstance == null)) {
                    _patientPanelsInstance = new Dorvolor.Client.SettingsSubClass.DorvolorMainSettings.PatientPanels();
                }
                return _patientPanelsInstance;
            }
            set {
                _patientPanelsInstance = value;
            }
        }

        private Dorvolor.Client.SettingsSubClass.DorvolorMainSettings.HrPanels _hrPanelsInstance;
        public Dorvolor.Client.SettingsSubClass.DorvolorMainSettings.HrPanels HrPanelsInstance {
            get {
                if ((_hrPanelsInstance == null)) {
                    _hrPanelsInstance = new Dorvolor.Client.SettingsSubClass.DorvolorMainSettings.HrPanels();
                }
                return _hrPanelsInstance;
            }
            set {
                _hrPanelsInstance = value;
            }
        }

        private Dorvolor.Client.Settings.DorvolorMainSubSettings.PatientFolder _patientFolderSettings;
        public Dorvolor.Client.Settings.DorvolorMainSubSettings.PatientFolder PatientFolderSettings {
            get {
                if ((_patientFolderSettings == null)) {
                    _patientFolderSettings = new Dorvolor.Client.Settings.DorvolorMainSubSettings.PatientFolder();
                }
                return _patientFolderSettings;
            }
            set {
                _patientFolderSettings = value;
            }
        }

        private Dorvolor.Client.Settings.DorvolorMainSubSettings.NotepadFilters _notepadFiltersSettings;
        public Dorvolor.Client.Settings.DorvolorMainSubSettings.NotepadFilters NotepadFiltersSettings {
            get {
                if ((_notepadFiltersSettings == null)) {
                    _notepadFiltersSettings = new Dorvolor.Client.Settings.DorvolorMainSubSettings.NotepadFilters();
                }
                return _notepadFiltersSettings;
            }
            set {
                _notepadFiltersSettings = value;
            }
        }

        private Dorvolor.Client.Settings.DorvolorMainSubSettings.RespartyFolder RespartyFolderInstance;
        public Dorvolor.Client.Settings.DorvolorMainSubSettings.RespartyFolder RespartyFolderSettings {
            get {
                if ((RespartyFolderInstance == null)) {
                    RespartyFolderInstance = new Dorvolor.Client.Settings.DorvolorMainSubSettings.RespartyFolder();
                }
                return RespartyFolderInstance;
            }
            set {
                RespartyFolderInstance = value;
            }
        }
        
        private Dorvolor.Client.Settings.DorvolorMainSubSettings.ProfessionalFolder ProfessionalFolderInstance;
        public Dorvolor.Client.Settings.DorvolorMainSubSettings.ProfessionalFolder ProfessionalFolderSettings {
            get {
                if ((ProfessionalFolderInstance == null)) {
                    ProfessionalFolderInstance = new Dorvolor.Client.Settings.DorvolorMainSubSettings.ProfessionalFolder();
                }
                return ProfessionalFolderInstance;
            }
            set {
                ProfessionalFolderInstance = value;
            }
        }

        public bool OperatorCorrespondenceHistoryFilterDisplayAll {
            get {
                return ((bool)(this.GetValue(OperatorCorrespondenceHistoryFilterDisplayAllProperty)));
            }
            set {
                this.SetValue(OperatorCorrespondenceHistoryFilterDisplayAllProperty, value);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<Dorvolor.DataTypes.HistoryCategory> OperatorCorrespondenceHistoryFilter {
            get {
                return ((System.Collections.ObjectModel.ObservableCollection<Dorvolor.DataTypes.HistoryCategory>)(this.GetValue(OperatorCorrespondenceHistoryFilterProperty)));
            }
            set {
                this.SetValue(OperatorCorrespondenceHistoryFilterProperty, value);
            }
        }

        public bool OfficeContactCorrespondenceHistoryFilterDisplayAll {
            get {
                return ((bool)(this.GetValue(OfficeContactCorrespondenceHistoryFilterDisplayAllProperty)));
            }
            set {
                this.SetValue(OfficeContactCorrespondenceHistoryFilterDisplayAllProperty, value);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<Dorvolor.DataTypes.HistoryCategory> OfficeContactCorrespondenceHistoryFilter {
            get {
                return ((System.Collections.ObjectModel.ObservableCollection<Dorvolor.DataTypes.HistoryCategory>)(this.GetValue(OfficeContactCorrespondenceHistoryFilterProperty)));
            }
            set {
                this.SetValue(OfficeContactCorrespondenceHistoryFilterProperty, value);
            }
        }

        public bool InsuranceCorrespondenceHistoryFilterDisplayAll {
            get {
                return ((bool)(this.GetValue(InsuranceCorrespondenceHistoryFilterDisplayAllProperty)));
            }
            set {
                this.SetValue(InsuranceCorrespondenceHistoryFilterDisplayAllProperty, value);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<Dorvolor.DataTypes.HistoryCategory> InsuranceCorrespondenceHistoryFilter {
            get {
                return ((System.Collections.ObjectModel.ObservableCollection<Dorvolor.DataTypes.HistoryCategory>)(this.GetValue(InsuranceCorrespondenceHistoryFilterProperty)));
            }
            set {
                this.SetValue(InsuranceCorrespondenceHistoryFilterProperty, value);
            }
        }

        private Dorvolor.Client.Settings.DorvolorMainSubSettings.Financial _financialInstance;
        public Dorvolor.Client.Settings.DorvolorMainSubSettings.Financial FinancialSettings {
            get {
                if ((_financialInstance == null)) {
                    _financialInstance = new Dorvolor.Client.Settings.DorvolorMainSubSettings.Financial();
                }
                return _financialInstance;
            }
            set {
                _financialInstance = value;
            }
        }

        [System.Obsolete("This property was replaced by 2 seperate theme properties.  ThemeColorPalette and ThemeControlTemplate")]
        public string Theme {
            get {
                return ((string)(this.GetValue(ThemeProperty)));
            }
            set {
                this.SetValue(ThemeProperty, value);
            }
        }

        public string ThemeColorPalette {
            get {
                return ((string)(this.GetValue(ThemeColorPaletteProperty)));
            }
            set {
                this.SetValue(ThemeColorPaletteProperty, value);
            }
        }

        public string ThemeControlTemplate {
            get {
                return ((string)(this.GetValue(ThemeControlTemplateProperty)));
            }
            set {
                this.SetValue(ThemeControlTemplateProperty, value);
            }
        }

        [System.Obsolete("Setting moved to SettingWrapper to allow for different experiences on different machines")]
        public bool MinimizeRibbonBar {
            get {
                return ((bool)(this.GetValue(MinimizeRibbonBarProperty)));
            }
            set {
                this.SetValue(MinimizeRibbonBarProperty, value);
            }
        }
        
        [System.Obsolete("Moved to settings wrapper")]
        public System.Windows.WindowState MainWindowState {
            get {
                return ((System.Windows.WindowState)(this.GetValue(MainWindowStateProperty)));
            }
            set {
                value = (value == System.Windows.WindowState.Minimized) ? System.Windows.WindowState.Normal : value;
                this.SetValue(MainWindowStateProperty, value);
            }
        }

        public bool ShowAppointmentInPatChart {
            get {
                return ((bool)(this.GetValue(ShowAppointmentInPatChartProperty)));
            }
            set {
                this.SetValue(ShowAppointmentInPatChartProperty, value);
            }
        }

        public double MainWindowWidth {
            get {
                return ((double)(this.GetValue(MainWindowWidthProperty)));
            }
            set {
                this.SetValue(MainWindowWidthProperty, value);
            }
        }

        public double MainWindowHeight {
            get {
                return ((double)(this.GetValue(MainWindowHeightProperty)));
            }
            set {
                this.SetValue(MainWindowHeightProperty, value);
            }
        }

        [System.Obsolete("now in Widgets settings")]
        public string ApplicationWidgetLayout {
            get {
                return ((string)(this.GetValue(ApplicationWidgetLayoutProperty)));
            }
            set {
                this.SetValue(ApplicationWidgetLayoutProperty, value);
            }
        }

        [System.Obsolete("now in Widgets settings")]
        public System.Collections.Generic.Dictionary<string, string> PatientWidgets {
            get {
                return ((System.Collections.Generic.Dictionary<string, string>)(this.GetValue(PatientWidgetsProperty)));
            }
            set {
                this.SetValue(PatientWidgetsProperty, value);
            }
        }

        [System.Obsolete("now in Widgets settings")]
        public System.Collections.Generic.List<double> PatientWidgetHeights {
            get {
                return ((System.Collections.Generic.List<double>)(this.GetValue(PatientWidgetHeightsProperty)));
            }
            set {
                this.SetValue(PatientWidgetHeightsProperty, value);
            }
        }

        [System.Obsolete("now in Widgets settings and called DashboardWidgets")]
        public System.Collections.Generic.Dictionary<string, string> StartPageWidgets {
            get {
                return ((System.Collections.Generic.Dictionary<string, string>)(this.GetValue(StartPageWidgetsProperty)));
            }
            set {
                this.SetValue(StartPageWidgetsProperty, value);
            }
        }

        [Obsolete("now machine setting")]
        public string ImagingImportPath {
            get {
                return ((string)(this.GetValue(ImagingImportPathProperty)));
            }
            set {
                this.SetValue(ImagingImportPathProperty, value);
            }
        }

        [Obsolete("now office setting stored in SystemData table")]
        public bool IsImageBurnEnabled {
            get {
                return ((bool)(this.GetValue(IsImageBurnEnabledProperty)));
            }
            set {
                this.SetValue(IsImageBurnEnabledProperty, value);
            }
        }

        [Obsolete("now machine setting")]
        public bool IsPanorexOrientationBurned {
            get {
                return ((bool)(this.GetValue(IsPanorexOrientationBurnedProperty)));
            }
            set {
                this.SetValue(IsPanorexOrientationBurnedProperty, value);
            }
        }

        [Obsolete("now machine setting")]
        public bool IsPanorexOrientationMirrored {
            get {
                return ((bool)(this.GetValue(IsPanorexOrientationMirroredProperty)));
            }
            set {
                this.SetValue(IsPanorexOrientationMirroredProperty, value);
            }
        }

        public bool IsRedEyeAutoZoomEnabled {
            get {
                return ((bool)(this.GetValue(IsRedEyeAutoZoomEnabledProperty)));
            }
            set {
                this.SetValue(IsRedEyeAutoZoomEnabledProperty, value);
            }
        }

        public bool IsManualImport {
            get {
                return ((bool)(this.GetValue(IsManualImportProperty)));
            }
            set {
                this.SetValue(IsManualImportProperty, value);
            }
        }

        public int AnnotationThickness {
            get {
                return ((int)(this.GetValue(AnnotationThicknessProperty)));
            }
            set {
                this.SetValue(AnnotationThicknessProperty, value);
            }
        }
        public System.Windows.Media.Color AnnotationColor {
            get {
                return ((System.Windows.Media.Color)(this.GetValue(AnnotationColorProperty)));
            }
            set {
                this.SetValue(AnnotationColorProperty, value);
            }
        }
        public bool IsCalibrationByMeasurement {
            get {
                return ((bool)(this.GetValue(IsCalibrationByMeasurementProperty)));
            }
            set {
                this.SetValue(IsCalibrationByMeasurementProperty, value);
            }
        }
        public double CalibrationDistance {
            get {
                return ((double)(this.GetValue(CalibrationDistanceProperty)));
            }
            set {
                this.SetValue(CalibrationDistanceProperty, value);
            }
        }

        public int MorphFramesBetweenImages {
            get {
                return ((int)(this.GetValue(MorphFramesBetweenImagesProperty)));
            }
            set {
                this.SetValue(MorphFramesBetweenImagesProperty, value);
            }
        }

        public int MorphFrameDelay {
            get {
                return ((int)(this.GetValue(MorphFrameDelayProperty)));
            }
            set {
                this.SetValue(MorphFrameDelayProperty, value);
            }
        }

        public int MorphImageDelay {
            get {
                return ((int)(this.GetValue(MorphImageDelayProperty)));
            }
            set {
                this.SetValue(MorphImageDelayProperty, value);
            }
        }

        public Dorvolor.DataTypes.Enumerations.MorphQuality MorphQuality {
            get {
                return ((Dorvolor.DataTypes.Enumerations.MorphQuality)(this.GetValue(MorphQualityProperty)));
            }
            set {
                this.SetValue(MorphQualityProperty, value);
            }
        }

        public bool IsMorphLooped {
            get {
                return ((bool)(this.GetValue(IsMorphLoopedProperty)));
            }
            set {
                this.SetValue(IsMorphLoopedProperty, value);
            }
        }

        public double RedEyeAutoZoomValue {
            get {
                return ((double)(this.GetValue(RedEyeAutoZoomValueProperty)));
            }
            set {
                this.SetValue(RedEyeAutoZoomValueProperty, value);
            }
        }

        public bool IsImageShadowsVisible {
            get {
                return ((bool)(this.GetValue(IsImageShadowsVisibleProperty)));
            }
            set {
                this.SetValue(IsImageShadowsVisibleProperty, value);
            }
        }

        public bool IsExitEditModeOnSave {
            get {
                return ((bool)(this.GetValue(IsExitEditModeOnSaveProperty)));
            }
            set {
                this.SetValue(IsExitEditModeOnSaveProperty, value);
            }
        }
        public bool IsEditModeOnDoubleClick {
            get {
                return ((bool)(this.GetValue(IsEditModeOnDoubleClickProperty)));
            }
            set {
                this.SetValue(IsEditModeOnDoubleClickProperty, value);
            }
        }
        
        public bool IsCardFlowReflectionsVisible {
            get {
                return ((bool)(this.GetValue(IsCardFlowReflectionsVisibleProperty)));
            }
            set {
                this.SetValue(IsCardFlowReflectionsVisibleProperty, value);
            }
        }

        [Obsolete("now office setting stored in SystemData table")]
        public Dorvolor.DataTypes.Enumerations.ImagingDateFormat ImagingDateFormat {
            get {
                return ((Dorvolor.DataTypes.Enumerations.ImagingDateFormat)(this.GetValue(ImagingDateFormatProperty)));
            }
            set {
                this.SetValue(ImagingDateFormatProperty, value);
            }
        }
        
        [Obsolete("now office setting stored in SystemData table")]
        public int ImagingCornerRadius {
            get {
                return ((int)(this.GetValue(ImagingCornerRadiusProperty)));
            }
            set {
                this.SetValue(ImagingCornerRadiusProperty, value);
            }
        }
        
        [Obsolete("now office setting stored in SystemData table")]
        public int ImageSpacing {
            get {
                return ((int)(this.GetValue(ImageSpacingProperty)));
            }
            set {
                this.SetValue(ImageSpacingProperty, value);
            }
        }
        
        [Obsolete("now office setting stored in SystemData table")]
        public ImagingLibrary.LayoutExportSize LayoutExportSize {
            get {
                return ((ImagingLibrary.LayoutExportSize)(this.GetValue(LayoutExportSizeProperty)));
            }
            set {
                this.SetValue(LayoutExportSizeProperty, value);
            }
        }
        
        public Dorvolor.DataTypes.Enumerations.ImagingImportDeleteType ImagingImportDeleteType {
            get {
                return ((Dorvolor.DataTypes.Enumerations.ImagingImportDeleteType)(this.GetValue(ImagingImportDeleteTypeProperty)));
            }
            set {
                this.SetValue(ImagingImportDeleteTypeProperty, value);
            }
        }

        public bool IsFastFindImagesVisible {
            get {
                return ((bool)(this.GetValue(IsFastFindImagesVisibleProperty)));
            }
            set {
                this.SetValue(IsFastFindImagesVisibleProperty, value);
            }
        }

        public bool IsSearchFieldsIncluded {
            get {
                return ((bool)(this.GetValue(IsSearchFieldsIncludedProperty)));
            }
            set {
                this.SetValue(IsSearchFieldsIncludedProperty, value);
            }
        }

        public bool IsSearchHighlighted {
            get {
                return ((bool)(this.GetValue(IsSearchHighlightedProperty)));
            }
            set {
                this.SetValue(IsSearchHighlightedProperty, value);
            }
        }

        public bool IsFastFindStatusFilterEnabled {
            get {
                return ((bool)(this.GetValue(IsFastFindStatusFilterEnabledProperty)));
            }
            set {
                this.SetValue(IsFastFindStatusFilterEnabledProperty, value);
            }
        }

        public string FastFindDelimiter {
            get {
                return ((string)(this.GetValue(FastFindDelimiterProperty)));
            }
            set {
                this.SetValue(FastFindDelimiterProperty, value);
            }
        }

        public bool IsExactPrimaryCodeMatch {
            get {
                return ((bool)(this.GetValue(IsExactPrimaryCodeMatchProperty)));
            }
            set {
                this.SetValue(IsExactPrimaryCodeMatchProperty, value);
            }
        }

        public System.Collections.Generic.List<int> FastFindStatusFilterIds {
            get {
                return ((System.Collections.Generic.List<int>)(this.GetValue(FastFindStatusFilterIdsProperty)));
            }
            set {
                this.SetValue(FastFindStatusFilterIdsProperty, value);
            }
        }

        public System.Collections.Generic.Dictionary<Dorvolor.DataTypes.Enumerations.FastFindParameter, bool> FastFindPatientSearchFields {
            get {
                return ((System.Collections.Generic.Dictionary<Dorvolor.DataTypes.Enumerations.FastFindParameter, bool>)(this.GetValue(FastFindPatientSearchFieldsProperty)));
            }
            set {
                this.SetValue(FastFindPatientSearchFieldsProperty, value);
            }
        }

        public System.Collections.Generic.List<int> RecentPatientIds {
            get {
                return ((System.Collections.Generic.List<int>)(this.GetValue(RecentPatientIdsProperty)));
            }
            set {
                this.SetValue(RecentPatientIdsProperty, value);
            }
        }
        public bool ShowOperatorPhoto {
            get {
                return ((bool)(this.GetValue(ShowOperatorPhotoProperty)));
            }
            set {
                this.SetValue(ShowOperatorPhotoProperty, value);
            }
        }
        public bool ShowResponsiblePartyPhoto {
            get {
                return ((bool)(this.GetValue(ShowResponsiblePartyPhotoProperty)));
            }
            set {
                this.SetValue(ShowResponsiblePartyPhotoProperty, value);
            }
        }
        
        public System.Collections.Generic.List<string> FastFindRecentList {
            get {
                return ((System.Collections.Generic.List<string>)(this.GetValue(FastFindRecentListProperty)));
            }
            set {
                this.SetValue(FastFindRecentListProperty, value);
            }
        }

        public System.Collections.Generic.List<string> QuickMessages {
            get {
                return ((System.Collections.Generic.List<string>)(this.GetValue(QuickMessagesProperty)));
            }
            set {
                this.SetValue(QuickMessagesProperty, value);
            }
        }

        public bool AnniversaryYearType {
            get {
                return ((bool)(this.GetValue(AnniversaryYearTypeProperty)));
            }
            set {
                this.SetValue(AnniversaryYearTypeProperty, value);
            }
        }

        public bool CalendarYearType {
            get {
                return ((bool)(this.GetValue(CalendarYearTypeProperty)));
            }
            set {
                this.SetValue(CalendarYearTypeProperty, value);
            }
        }

        public bool LumpSumCalcMethod {
            get {
                return ((bool)(this.GetValue(LumpSumCalcMethodProperty)));
            }
            set {
                this.SetValue(LumpSumCalcMethodProperty, value);
            }
        }

        public bool AccrualCalcMethod {
            get {
                return ((bool)(this.GetValue(AccrualCalcMethodProperty)));
            }
            set {
                this.SetValue(AccrualCalcMethodProperty, value);
            }
        }

        public bool VacationCarryOver {
            get {
                return ((bool)(this.GetValue(VacationCarryOverProperty)));
            }
            set {
                this.SetValue(VacationCarryOverProperty, value);
            }
        }

        public bool CarryOverNoMax {
            get {
                return ((bool)(this.GetValue(CarryOverNoMaxProperty)));
            }
            set {
                this.SetValue(CarryOverNoMaxProperty, value);
            }
        }

        public bool CarryOverMaxHours {
            get {
                return ((bool)(this.GetValue(CarryOverMaxHoursProperty)));
            }
            set {
                this.SetValue(CarryOverMaxHoursProperty, value);
            }
        }

        public int CarryOverHours {
            get {
                return ((int)(this.GetValue(CarryOverHoursProperty)));
            }
            set {
                this.SetValue(CarryOverHoursProperty, value);
            }
        }

        public bool CombinePTOWellPay {
            get {
                return ((bool)(this.GetValue(CombinePTOWellPayProperty)));
            }
            set {
                this.SetValue(CombinePTOWellPayProperty, value);
            }
        }

        public Dorvolor.DataTypes.Enumerations.VacationAccrualTimeFrame AccrualType {
            get {
                return ((Dorvolor.DataTypes.Enumerations.VacationAccrualTimeFrame)(this.GetValue(AccrualTypeProperty)));
            }
            set {
                this.SetValue(AccrualTypeProperty, value);
            }
        }

        public bool IsHighImportanceDefault {
            get {
                return ((bool)(this.GetValue(IsHighImportanceDefaultProperty)));
            }
            set {
                this.SetValue(IsHighImportanceDefaultProperty, value);
            }
        }

        public bool IsToothChartAndImagesStacked {
            get {
                return ((bool)(this.GetValue(IsToothChartAndImagesStackedProperty)));
            }
            set {
                this.SetValue(IsToothChartAndImagesStackedProperty, value);
            }
        }

        public bool IsToothSizeEqual {
            get {
                return ((bool)(this.GetValue(IsToothSizeEqualProperty)));
            }
            set {
                this.SetValue(IsToothSizeEqualProperty, value);
            }
        }

        public Dorvolor.DataTypes.ToothNumberingType DefaultToothNumbering {
            get {
                return ((Dorvolor.DataTypes.ToothNumberingType)(this.GetValue(DefaultToothNumberingProperty)));
            }
            set {
                this.SetValue(DefaultToothNumberingProperty, value);
            }
        }

        public bool PracticeCorrespondenceHistoryFilterDisplayAll {
            get {
                return ((bool)(this.GetValue(PracticeCorrespondenceHistoryFilterDisplayAllProperty)));
            }
            set {
                this.SetValue(PracticeCorrespondenceHistoryFilterDisplayAllProperty, value);
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<Dorvolor.DataTypes.HistoryCategory> PracticeCorrespondenceHistoryFilter {
            get {
                return ((System.Collections.ObjectModel.ObservableCollection<Dorvolor.DataTypes.HistoryCategory>)(this.GetValue(PracticeCorrespondenceHistoryFilterProperty)));
            }
            set {
                this.SetValue(PracticeCorrespondenceHistoryFilterProperty, value);
            }
        }

        public Dorvolor.DataTypes.Money DefaultContractProposalAmount {
            get {
                return ((Dorvolor.DataTypes.Money)(this.GetValue(DefaultContractProposalAmountProperty)));
            }
            set {
                this.SetValue(DefaultContractProposalAmountProperty, value);
            }
        }

        [Obsolete("Moved to SettingsWrapper to be stored as a local setting")]
        public int DefaultNewPatientStatusId {
            get {
                return ((int)(this.GetValue(DefaultNewPatientStatusIdProperty)));
            }
            set {
                this.SetValue(DefaultNewPatientStatusIdProperty, value);
            }
        }

        [Obsolete("Moved to SettingsWrapper to be stored as a local setting")]
        public int DefaultNewPatientPhaseId {
            get {
                return ((int)(this.GetValue(DefaultNewPatientPhaseIdProperty)));
            }
            set {
                this.SetValue(DefaultNewPatientPhaseIdProperty, value);
            }
        }

        [Obsolete("Moved to SettingsWrapper to be stored as a local setting")]
        public int DefaultNewPatientOfficeId {
            get {
                return ((int)(this.GetValue(DefaultNewPatientOfficeIdProperty)));
            }
            set {
                this.SetValue(DefaultNewPatientOfficeIdProperty, value);
            }
        }

        [Obsolete("Moved to SettingsWrapper to be stored as a local setting")]
        public int DefaultNewPatientOrthodontistId {
            get {
                return ((int)(this.GetValue(DefaultNewPatientOrthodontistIdProperty)));
            }
            set {
                this.SetValue(DefaultNewPatientOrthodontistIdProperty, value);
            }
        }

        public bool PreLoadGlobalData {
            get {
                return ((bool)(this.GetValue(PreLoadGlobalDataProperty)));
            }
            set {
                this.SetValue(PreLoadGlobalDataProperty, value);
            }
        }

        public System.Collections.Generic.List<string> QatItemNames {
            get {
                return ((System.Collections.Generic.List<string>)(this.GetValue(QatItemNamesProperty)));
            }
            set {
                this.SetValue(QatItemNamesProperty, value);
            }
        }

        public bool IsQuickAccessToolbarBelow {
            get {
                return ((bool)(this.GetValue(IsQuickAccessToolbarBelowProperty)));
            }
            set {
                this.SetValue(IsQuickAccessToolbarBelowProperty, value);
            }
        }

        public bool DisablePromptWhenClosingAllNonActiveTabs {
            get {
                return ((bool)(this.GetValue(DisablePromptWhenClosingAllNonActiveTabsProperty)));
            }
            set {
                this.SetValue(DisablePromptWhenClosingAllNonActiveTabsProperty, value);
            }
        }

        public bool DisableCheckForUpdatesOnLogin {
            get {
                return ((bool)(this.GetValue(DisableCheckForUpdatesOnLoginProperty)));
            }
            set {
                this.SetValue(DisableCheckForUpdatesOnLoginProperty, value);
            }
        }

        public Dorvolor.DataTypes.Enumerations.NewPatientCreationAction DefaultNewPatientAction {
            get {
                return ((Dorvolor.DataTypes.Enumerations.NewPatientCreationAction)(this.GetValue(DefaultNewPatientActionProperty)));
            }
            set {
                this.SetValue(DefaultNewPatientActionProperty, value);
            }
        }

        public bool PersistPagesOnLogin {
            get {
                return ((bool)(this.GetValue(PersistPagesOnLoginProperty)));
            }
            set {
                this.SetValue(PersistPagesOnLoginProperty, value);
            }
        }

        public System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.OurBasePageStateHelper> PagesPersistedOnLogin {
            get {
                return ((System.Collections.Generic.List<Dorvolor.DataTypes.DataClasses.OurBasePageStateHelper>)(this.GetValue(PagesPersistedOnLoginProperty)));
            }
            set {
                this.SetValue(PagesPersistedOnLoginProperty, value);
            }
        }

        public System.Collections.Generic.List<double> MergeQueueColumnWidths {
            get {
                return ((System.Collections.Generic.List<double>)(this.GetValue(MergeQueueColumnWidthsProperty)));
            }
            set {
                this.SetValue(MergeQueueColumnWidthsProperty, value);
            }
        }

        public System.Collections.Generic.List<string> LexiconPersonal {
            get {
                return ((System.Collections.Generic.List<string>)(this.GetValue(LexiconPersonalProperty)));
            }
            set {
                this.SetValue(LexiconPersonalProperty, value);
            }
        }

        public bool DisableCaptureOnMergeQueueEdits {
            get { return ((bool)(this.GetValue(DisableCaptureOnMergeQueueEditsProperty))); }
            set { this.SetValue(DisableCaptureOnMergeQueueEditsProperty, value); }
        }

        public static bool IsLoaded {
            get {
                return _defaultInstance != null && _defaultInstance.HasBeenLoaded;
            }
        }
        #endregion

        public void AddRecentPatientId(int patientId) {

            for (int c = 0; c < RecentPatientIds.Count; c++) {
                if (RecentPatientIds[c] == patientId) {
                    RecentPatientIds.RemoveAt(c);
                    break;
                }
            }

            RecentPatientIds.Insert(0, patientId);

            while (RecentPatientIds.Count > 10) {
                RecentPatientIds.RemoveAt(RecentPatientIds.Count - 1);
            }
        }

        public static DorvolorMain Default{
            get {
                    
                if ((_defaultInstance == null)) {
                    _defaultInstance = LoadSettings<DorvolorMain>(new DorvolorMain(), DataTypes.Enumerations.SettingsType.Local);
                }

                return _defaultInstance;
            }
        }

        public override void Reload() {
            _defaultInstance = LoadSettings<DorvolorMain>(new DorvolorMain(), DataTypes.Enumerations.SettingsType.Local);
        }

        public override void Save() {
            OurSettingsBase.SaveSettings<DorvolorMain>(_defaultInstance);
        }

        public override void Reset() {
            _defaultInstance = LoadSettings<DorvolorMain>(new DorvolorMain(), DataTypes.Enumerations.SettingsType.Database);
        }

        public override void Clear() {
            _defaultInstance = null;
        }

        public override void Assign(OurSettingsBase sourceSettings, DataTypes.Enumerations.AssignSettingsType assignType) {
            DorvolorMain settingsAsType = sourceSettings as DorvolorMain;

            switch (assignType) {
                case DataTypes.Enumerations.AssignSettingsType.Imaging:
                    IsImageShadowsVisible = settingsAsType.IsImageShadowsVisible;
                    IsCardFlowReflectionsVisible = settingsAsType.IsCardFlowReflectionsVisible;
                    IsRedEyeAutoZoomEnabled = settingsAsType.IsRedEyeAutoZoomEnabled;
                    RedEyeAutoZoomValue = settingsAsType.RedEyeAutoZoomValue;
                    ImagingImportDeleteType = settingsAsType.ImagingImportDeleteType;
                    IsManualImport = settingsAsType.IsManualImport;
                    MorphFramesBetweenImages = settingsAsType.MorphFramesBetweenImages;
                    MorphFrameDelay = settingsAsType.MorphFrameDelay;
                    MorphImageDelay = settingsAsType.MorphImageDelay;
                    MorphQuality = settingsAsType.MorphQuality;
                    IsMorphLooped = settingsAsType.IsMorphLooped;
                    MergeQueueColumnWidths = settingsAsType.MergeQueueColumnWidths;
                    break;
                case DataTypes.Enumerations.AssignSettingsType.Messaging:
                    IsHighImportanceDefault = settingsAsType.IsHighImportanceDefault;
                    QuickMessages = settingsAsType.QuickMessages;
                    break;
                case DataTypes.Enumerations.AssignSettingsType.ToothChart:
                    IsToothChartAndImagesStacked = settingsAsType.IsToothChartAndImagesStacked;
                    IsToothSizeEqual = settingsAsType.IsToothSizeEqual;
                    DefaultToothNumbering = settingsAsType.DefaultToothNumbering;
                    break;
                case DataTypes.Enumerations.AssignSettingsType.Search:
                    IsFastFindImagesVisible = settingsAsType.IsFastFindImagesVisible;
                    IsSearchFieldsIncluded = settingsAsType.IsSearchFieldsIncluded;
                    IsSearchHighlighted = settingsAsType.IsSearchHighlighted;
                    IsFastFindStatusFilterEnabled = settingsAsType.IsFastFindStatusFilterEnabled;
                    FastFindStatusFilterIds = settingsAsType.FastFindStatusFilterIds;
                    FastFindPatientSearchFields = settingsAsType.FastFindPatientSearchFields;
                    FastFindDelimiter = settingsAsType.FastFindDelimiter;
                    break;
                case DataTypes.Enumerations.AssignSettingsType.Financial:
                    FinancialSettings = settingsAsType.FinancialSettings;
                    break;
                case DataTypes.Enumerations.AssignSettingsType.General:
                    ThemeControlTemplate = settingsAsType.ThemeControlTemplate;
                    ThemeColorPalette = settingsAsType.ThemeColorPalette;
                    PatientPanelsInstance.CollapsedPanelAlignment = settingsAsType.PatientPanelsInstance.CollapsedPanelAlignment;
                    PatientPanelsInstance.AnimatePatientPanels = settingsAsType.PatientPanelsInstance.AnimatePatientPanels;
                    ShowOperatorPhoto = settingsAsType.ShowOperatorPhoto;
                    DisableCheckForUpdatesOnLogin = settingsAsType.DisableCheckForUpdatesOnLogin;
                    break;
                case DataTypes.Enumerations.AssignSettingsType.PatientPanels:

                    PatientPanelsInstance.AlertPanelPosition = settingsAsType.PatientPanelsInstance.AlertPanelPosition;
                    PatientPanelsInstance.AlertPanelVisible = settingsAsType.PatientPanelsInstance.AlertPanelVisible;
                    PatientPanelsInstance.AppointmentPanelPosition = settingsAsType.PatientPanelsInstance.AppointmentPanelPosition;
                    PatientPanelsInstance.AppointmentPanelVisible = settingsAsType.PatientPanelsInstance.AppointmentPanelVisible;
                    PatientPanelsInstance.CorrespondencePanelPosition = settingsAsType.PatientPanelsInstance.CorrespondencePanelPosition;
                    PatientPanelsInstance.CorrespondencePanelVisible = settingsAsType.PatientPanelsInstance.CorrespondencePanelVisible;
                    PatientPanelsInstance.FamilyPanelPosition = settingsAsType.PatientPanelsInstance.FamilyPanelPosition;
                    PatientPanelsInstance.FamilyPanelVisible = settingsAsType.PatientPanelsInstance.FamilyPanelVisible;
                    PatientPanelsInstance.FinancialInfoPanelPosition = settingsAsType.PatientPanelsInstance.FinancialInfoPanelPosition;
                    PatientPanelsInstance.FinancialInfoPanelVisible = settingsAsType.PatientPanelsInstance.FinancialInfoPanelVisible;
                    PatientPanelsInstance.FindingsPanelPosition = settingsAsType.PatientPanelsInstance.FindingsPanelPosition;
                    PatientPanelsInstance.FindingsPanelVisible = settingsAsType.PatientPanelsInstance.FindingsPanelVisible;
                    PatientPanelsInstance.MilestonesPanelPosition = settingsAsType.PatientPanelsInstance.MilestonesPanelPosition;
                    PatientPanelsInstance.MilestonesPanelVisible = settingsAsType.PatientPanelsInstance.MilestonesPanelVisible;
                    PatientPanelsInstance.NotepadPanelPosition = settingsAsType.PatientPanelsInstance.NotepadPanelPosition;
                    PatientPanelsInstance.NotepadPanelVisible = settingsAsType.PatientPanelsInstance.NotepadPanelVisible;
                    PatientPanelsInstance.TransactionPanelPosition = settingsAsType.PatientPanelsInstance.TransactionPanelPosition;
                    PatientPanelsInstance.TransactionPanelVisible = settingsAsType.PatientPanelsInstance.TransactionPanelVisible;

                    PatientPanelsInstance.CorrespondenceHistoryFilter = settingsAsType.PatientPanelsInstance.CorrespondenceHistoryFilter;
                    PatientPanelsInstance.CorrespondenceHistoryFilterDisplayAll = settingsAsType.PatientPanelsInstance.CorrespondenceHistoryFilterDisplayAll;

                    PatientFolderSettings.PatInfoVisibleOnFinancialPage = settingsAsType.PatientFolderSettings.PatInfoVisibleOnFinancialPage;
                    PatientFolderSettings.PatInfoVisibleOnHomePage = settingsAsType.PatientFolderSettings.PatInfoVisibleOnHomePage;
                    PatientFolderSettings.PatInfoVisibleOnImagingPage = settingsAsType.PatientFolderSettings.PatInfoVisibleOnImagingPage;
                    PatientFolderSettings.PatInfoVisibleOnInsurancePage = settingsAsType.PatientFolderSettings.PatInfoVisibleOnInsurancePage;
                    PatientFolderSettings.PatInfoVisibleOnOnlineFormsPage = settingsAsType.PatientFolderSettings.PatInfoVisibleOnOnlineFormsPage;
                    PatientFolderSettings.PatInfoVisibleOnTxChartPage = settingsAsType.PatientFolderSettings.PatInfoVisibleOnTxChartPage;
                    PatientFolderSettings.PatInfoVisibleOnTxPlanPage = settingsAsType.PatientFolderSettings.PatInfoVisibleOnTxPlanPage;

                    PatientFolderSettings.TabHeight = settingsAsType.PatientFolderSettings.TabHeight;
                    break;
                case DataTypes.Enumerations.AssignSettingsType.HrManagerPanels:

                    HrPanelsInstance.ChecklistPanelPosition = settingsAsType.HrPanelsInstance.ChecklistPanelPosition;
                    HrPanelsInstance.ChecklistPanelVisible = settingsAsType.HrPanelsInstance.ChecklistPanelVisible;
                    HrPanelsInstance.CompensationHistoryPanelPosition = settingsAsType.HrPanelsInstance.CompensationHistoryPanelPosition;
                    HrPanelsInstance.CompensationHistoryPanelVisible = settingsAsType.HrPanelsInstance.CompensationHistoryPanelVisible;
                    HrPanelsInstance.CompensationPanelPosition = settingsAsType.HrPanelsInstance.CompensationPanelPosition;
                    HrPanelsInstance.CompensationPanelVisible = settingsAsType.HrPanelsInstance.CompensationPanelVisible;
                    HrPanelsInstance.CorrespondencePanelPosition = settingsAsType.HrPanelsInstance.CorrespondencePanelPosition;
                    HrPanelsInstance.CorrespondencePanelVisible = settingsAsType.HrPanelsInstance.CorrespondencePanelVisible;
                    HrPanelsInstance.EmergencyPanelPosition = settingsAsType.HrPanelsInstance.EmergencyPanelPosition;
                    HrPanelsInstance.EmergencyPanelVisible = settingsAsType.HrPanelsInstance.EmergencyPanelVisible;
                    HrPanelsInstance.FamilyPanelPosition = settingsAsType.HrPanelsInstance.FamilyPanelPosition;
                    HrPanelsInstance.FamilyPanelVisible = settingsAsType.HrPanelsInstance.FamilyPanelVisible;
                    HrPanelsInstance.NotepadPanelPosition = settingsAsType.HrPanelsInstance.NotepadPanelPosition;
                    HrPanelsInstance.NotepadPanelVisible = settingsAsType.HrPanelsInstance.NotepadPanelVisible;
                    HrPanelsInstance.OfficePanelPosition = settingsAsType.HrPanelsInstance.OfficePanelPosition;
                    HrPanelsInstance.OfficePanelVisible = settingsAsType.HrPanelsInstance.OfficePanelVisible;
                    HrPanelsInstance.PersonalPanelPosition = settingsAsType.HrPanelsInstance.PersonalPanelPosition;
                    HrPanelsInstance.PersonalPanelVisible = settingsAsType.HrPanelsInstance.PersonalPanelVisible;
                    break;
                case DataTypes.Enumerations.AssignSettingsType.RibbonSettings:
                    RibbonSettings = settingsAsType.RibbonSettings;
                    break;
                default:
                    throw new NotImplementedException();
            }            
        }

    }
}
