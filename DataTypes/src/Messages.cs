/*
 * Serves UI text from one WPF resource dictionary, which is loaded from StatusMessages.xaml inside
 * the DataTypes assembly. Each public static property maps to one string key. On the first read,
 * its getter looks that key up, casts the result to string and stores it in a private static
 * backing field. Later reads return the stored string without touching the dictionary. The
 * dictionary is built by a static field initializer, so the XAML is loaded the first time any
 * member of the class is used. GettingTxPlanData is the one property with no backing field, and it
 * repeats the lookup on every read.
 */
#region

using System.Windows;

#endregion

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Being static, the class is never instantiated; callers read members such as Messages.Yes
    /// directly. Every cached string lives for the lifetime of the application domain, and nothing
    /// in this class clears or refreshes the caches.
    /// </summary>
    public static class Messages
    {
        #region Fields

        /// <summary>
        /// Setting Source in the object initializer makes WPF load and parse the XAML immediately,
        /// as part of the class's static initialization. If the resource cannot be found or parsed,
        /// the error surfaces as a TypeInitializationException on the first access to any Messages
        /// member, and the type stays unusable for the rest of the process. The field is public and
        /// writable. Assigning a different dictionary only affects properties that have not yet
        /// been read, because cached strings are never looked up again.
        /// </summary>
        public static ResourceDictionary resourceDictionary = new ResourceDictionary
        {
            Source = new System.Uri(@"pack://application:,,,/DataTypes;component/Resources/ResourceDictionaries/StatusMessages.xaml", System.UriKind.RelativeOrAbsolute)
        };

        /// <summary>
        /// Each backing field is named after its dictionary key with an underscore in front, and
        /// all of them start as null. Null means the property has not been fetched yet. So if a
        /// lookup yields null, nothing is cached and the same lookup runs again on the next read.
        /// </summary>
        private static string _active;
        private static string _activePatient;
        private static string _adjustment;
        private static string _after;
        private static string _all;
        private static string _and;
        private static string _annual;
        private static string _any;
        private static string _auto;
        private static string _before;
        private static string _cannotScheduleOnOverbookedCell;
        private static string _cannotScheduleOnPhantomCell;
        private static string _cannotScheduleOnProhibitedCell;
        private static string _chain;
        private static string _chair;
        private static string _chairPlural;
        private static string _changeBrightness;
        private static string _changeContrast;
        private static string _changedLateFee;
        private static string _changeGamma;
        private static string _changeHue;
        private static string _changeSaturation;
        private static string _changeSize;
        private static string _chargesToDate;
        private static string _chargeTimeLine;
        private static string _compare;
        private static string _completingMailMerge;
        private static string _confirmDelete;
        private static string _connectingToLogin;
        private static string _contactDetail;
        private static string _contactDetails;
        private static string _copy;
        private static string _couldNotLogin;
        private static string _couldNotSendMessage;
        private static string _creatingNewMergeDocument;
        private static string _custom;
        private static string _customColor;
        private static string _early;
        private static string _exitFullScreen;
        private static string _fileDoesNotExist;
        private static string _filesUploading;
        private static string _fileUnavailable;
        private static string _fillingTxChart;
        private static string _flip;
        private static string _forwardAbbreviation;
        private static string _freeRotate;
        private static string _from;
        private static string _gettingMessages;
        private static string _gettingOperatorList;
        private static string _gettingPresentationIp;
        private static string _gettingTxChartData;
        private static string _group;
        private static string _imagesChangedWarning;
        private static string _imageUnavailable;
        private static string _imaging;
        private static string _importFailed;
        private static string _importSuccessful;
        private static string _inactive;
        private static string _initialFee;
        private static string _installmentDue;
        /// <summary>
        /// Unlike most keys, this one begins with a capital letter. String keys are compared by
        /// exact spelling, so the XAML entry must use the same capitalization as the getter that
        /// reads it.
        /// </summary>
        private static string _InsufficientRightsWarningMessage;
        private static string _items;
        private static string _late;
        private static string _lateFee;
        private static string _layoutResetWarning;
        private static string _loading;
        private static string _loadingEditorPage;
        private static string _loadingGridTemplates;
        private static string _loadingImage;
        private static string _loadingSubgroupDetailChoices;
        private static string _loggingIn;
        private static string _minutesAbbreviation;
        private static string _mirror;
        private static string _missingPatientFamily;
        private static string _missingPatientOffice;
        private static string _missingPatientOrthodontist;
        private static string _month;
        private static string _monthLowerCase;
        private static string _months;
        private static string _move;
        private static string _na;
        private static string _nameMustBeUnique;
        private static string _newCustomColor;
        private static string _no;
        private static string _noDefaultPhase;
        private static string _noDefaultStatus;
        private static string _noMergeEnvelope;
        private static string _none;
        private static string _noneLowerCase;
        private static string _noPlan;
        private static string _noSelectedStyle;
        private static string _notClassified;
        private static string _onOrBeforeTodaysDate;
        private static string _onTime;
        private static string _openingMergeDocument;
        private static string _openStart;
        private static string _or;
        private static string _original;
        private static string _originalImageNotFound;
        private static string _patient;
        private static string _patients;
        private static string _patientsUpperCase;
        private static string _patientUpperCase;
        private static string _patUserDefinedListCaption;
        private static string _patUserDefinedTextCaption;
        private static string _payment;
        private static string _payments;
        private static string _paymentsToDate;
        private static string _paymentStructure;
        private static string _periodFee;
        private static string _primaryCodeAbbr;
        private static string _printSuccessful;
        private static string _professional;
        private static string _professionals;
        private static string _prohibited;
        private static string _quarter;
        private static string _queryReturnedNoRecords;
        /// <summary>
        /// Same capital-first rule as _InsufficientRightsWarningMessage: the key read into this
        /// field is "ReadOnly" with an uppercase R.
        /// </summary>
        private static string _ReadOnly;
        /// <summary>
        /// Backs the Ready property. The field and its key carry a Message suffix that the property
        /// name drops.
        /// </summary>
        private static string _readyMessage;
        private static string _receipt;
        private static string _redEyeRemoval;
        private static string _referrer;
        private static string _referrers;
        private static string _removed;
        private static string _replyAbbreviation;
        private static string _resize;
        private static string _responsibleParties;
        private static string _responsibleParty;
        private static string _restore;
        private static string _restricted;
        private static string _retentionFee;
        private static string _rotate;
        private static string _rpUserDefinedListCaption;
        private static string _rpUserDefinedTextCaption;
        private static string _runningMailMerge;
        private static string _saveChangesQuestion;
        private static string _saveFamilyChangesQuestion;
        private static string _saveNotepadChangesQuestion;
        private static string _saveFailed;
        private static string _saveSuccessful;
        private static string _search;
        private static string _secondaryCodeAbbr;
        private static string _selectImportLocation;
        private static string _semiAnnual;
        private static string _sendingMessage;
        private static string _sent;
        private static string _showFullScreen;
        private static string _singleImport;
        private static string _stop;
        private static string _swap;
        private static string _timePoint;
        private static string _timePointOverwriteWarning;
        private static string _timePoints;
        private static string _trim;
        private static string _unassigned;
        private static string _unreadMessage;
        private static string _unreadMessages;
        private static string _workflowAssign;
        private static string _workflowChangeStatus;
        private static string _workflowCreateTxChartEntry;
        private static string _workflowMakeAppointment;
        private static string _workflowMakeNotepadEntry;
        private static string _workflowMergeLetter;
        private static string _workflowNewPatient;
        private static string _workflowOpenPatient;
        private static string _workflowSetActualApplRemovalDate;
        private static string _workflowSendAppliance;
        private static string _workflowSetStartDate;
        private static string _workflowSetProgressDate;
        private static string _workflowPostMiscCharge;
        private static string _workflowProcessAppointment;
        private static string _workflowRunReport;
        private static string _workflowScript;
        private static string _workflowSelectContract;
        private static string _workflowNewStackEntry;
        private static string _workflowNewTask;
        private static string _workflowSendEmail;
        private static string _workflowSendMessage;
        private static string _workflowMessageBox;
        private static string _yes;

        #endregion

        /// <summary>
        /// Every cached getter below follows this pattern. The null-coalescing operator returns the
        /// field if it is set; otherwise the assignment stores the looked-up value and also yields
        /// it as the result. Example: the first read of Active finds _active null, fetches the
        /// "active" entry, stores it and returns it. A second read returns _active without touching
        /// resourceDictionary.
        /// </summary>
        public static string Active
        {
            get
            {
                // The explicit cast throws InvalidCastException if the entry under this key is
                // something other than a string. A null lookup result casts to null without error,
                // and nothing gets cached.
                return _active ?? (_active = (string)resourceDictionary["active"]);
            }
        }

        /// <summary>
        /// Reads its own key, "activePatient", and never the "active" entry. The two strings are
        /// fetched and cached independently of each other.
        /// </summary>
        public static string ActivePatient
        {
            get
            {
                return _activePatient ?? (_activePatient = (string)resourceDictionary["activePatient"]);
            }
        }

        public static string Adjustment
        {
            get
            {
                return _adjustment ?? (_adjustment = (string)resourceDictionary["adjustment"]);
            }
        }

        /// <summary>
        /// After and Before read separate keys, "after" and "before". Neither getter references the
        /// other, and this class never combines them.
        /// </summary>
        public static string After
        {
            get
            {
                return _after ?? (_after = (string)resourceDictionary["after"]);
            }
        }

        public static string All
        {
            get
            {
                return _all ?? (_all = (string)resourceDictionary["all"]);
            }
        }

        /// <summary>
        /// Short connective words like this one and Or are returned exactly as stored. No spacing
        /// or casing is added here, and this class does no joining into longer phrases.
        /// </summary>
        public static string And
        {
            get
            {
                return _and ?? (_and = (string)resourceDictionary["and"]);
            }
        }

        /// <summary>
        /// Annual, SemiAnnual, Quarter and Month are independent text entries. Nothing here maps
        /// them to numbers of months or orders them relative to each other.
        /// </summary>
        public static string Annual
        {
            get
            {
                return _annual ?? (_annual = (string)resourceDictionary["annual"]);
            }
        }

        public static string Any
        {
            get
            {
                return _any ?? (_any = (string)resourceDictionary["any"]);
            }
        }

        public static string Auto
        {
            get
            {
                return _auto ?? (_auto = (string)resourceDictionary["auto"]);
            }
        }

        public static string Before
        {
            get
            {
                return _before ?? (_before = (string)resourceDictionary["before"]);
            }
        }

        /// <summary>
        /// This property and the next two read three distinct keys that differ only in their middle
        /// word. A misspelled key in the XAML leaves just that one property without text, while the
        /// other two still resolve.
        /// </summary>
        public static string CannotScheduleOnOverbookedCell
        {
            get
            {
                return _cannotScheduleOnOverbookedCell ?? (_cannotScheduleOnOverbookedCell = (string)resourceDictionary["cannotScheduleOnOverbookedCell"]);
            }
        }

        public static string CannotScheduleOnPhantomCell
        {
            get
            {
                return _cannotScheduleOnPhantomCell ?? (_cannotScheduleOnPhantomCell = (string)resourceDictionary["cannotScheduleOnPhantomCell"]);
            }
        }

        public static string CannotScheduleOnProhibitedCell
        {
            get
            {
                return _cannotScheduleOnProhibitedCell ?? (_cannotScheduleOnProhibitedCell = (string)resourceDictionary["cannotScheduleOnProhibitedCell"]);
            }
        }

        public static string Chain
        {
            get
            {
                return _chain ?? (_chain = (string)resourceDictionary["chain"]);
            }
        }

        /// <summary>
        /// Chair and ChairPlural read two separate entries. The plural is not built by appending a
        /// suffix, so its text is exactly what the "chairPlural" entry holds.
        /// </summary>
        public static string Chair
        {
            get
            {
                return _chair ?? (_chair = (string)resourceDictionary["chair"]);
            }
        }

        public static string ChairPlural
        {
            get
            {
                return _chairPlural ?? (_chairPlural = (string)resourceDictionary["chairPlural"]);
            }
        }

        /// <summary>
        /// The Change* properties each read their own key. Adding another string follows the same
        /// three steps: a private null field, a getter using this pattern, and a matching key in
        /// StatusMessages.xaml.
        /// </summary>
        public static string ChangeBrightness
        {
            get
            {
                return _changeBrightness ?? (_changeBrightness = (string)resourceDictionary["changeBrightness"]);
            }
        }

        public static string ChangeContrast
        {
            get
            {
                return _changeContrast ?? (_changeContrast = (string)resourceDictionary["changeContrast"]);
            }
        }

        /// <summary>
        /// Note the extra d: the key is "changedLateFee", which sorts among the Change* group but
        /// belongs to none of it. It is also separate from the "lateFee" key behind LateFee, so the
        /// two texts never share a cache.
        /// </summary>
        public static string ChangedLateFee
        {
            get
            {
                return _changedLateFee ?? (_changedLateFee = (string)resourceDictionary["changedLateFee"]);
            }
        }

        public static string ChangeGamma
        {
            get
            {
                return _changeGamma ?? (_changeGamma = (string)resourceDictionary["changeGamma"]);
            }
        }

        public static string ChangeHue
        {
            get
            {
                return _changeHue ?? (_changeHue = (string)resourceDictionary["changeHue"]);
            }
        }

        public static string ChangeSaturation
        {
            get
            {
                return _changeSaturation ?? (_changeSaturation = (string)resourceDictionary["changeSaturation"]);
            }
        }

        public static string ChangeSize
        {
            get
            {
                return _changeSize ?? (_changeSize = (string)resourceDictionary["changeSize"]);
            }
        }

        /// <summary>
        /// Reads "chargesToDate". PaymentsToDate reads a different key, so the two texts are
        /// maintained separately.
        /// </summary>
        public static string ChargesToDate
        {
            get
            {
                return _chargesToDate ?? (_chargesToDate = (string)resourceDictionary["chargesToDate"]);
            }
        }

        public static string ChargeTimeLine
        {
            get
            {
                return _chargeTimeLine ?? (_chargeTimeLine = (string)resourceDictionary["chargeTimeLine"]);
            }
        }

        public static string Compare
        {
            get
            {
                return _compare ?? (_compare = (string)resourceDictionary["compare"]);
            }
        }

        /// <summary>
        /// One of several merge progress strings, along with CreatingNewMergeDocument,
        /// OpeningMergeDocument and RunningMailMerge. Each is an unrelated lookup, and this class
        /// imposes no ordering among them.
        /// </summary>
        public static string CompletingMailMerge
        {
            get
            {
                return _completingMailMerge ?? (_completingMailMerge = (string)resourceDictionary["completingMailMerge"]);
            }
        }

        /// <summary>
        /// Because the value is cached on first read, any later change to resourceDictionary, such
        /// as replacing this entry or merging in another dictionary, is not reflected in this
        /// property.
        /// </summary>
        public static string ConfirmDelete
        {
            get
            {
                return _confirmDelete ?? (_confirmDelete = (string)resourceDictionary["confirmDelete"]);
            }
        }

        public static string ConnectingToLogin
        {
            get
            {
                return _connectingToLogin ?? (_connectingToLogin = (string)resourceDictionary["connectingToLogin"]);
            }
        }

        /// <summary>
        /// Singular and plural forms come from separate keys, "contactDetail" and "contactDetails".
        /// This class never derives one from the other.
        /// </summary>
        public static string ContactDetail
        {
            get
            {
                return _contactDetail ?? (_contactDetail = (string)resourceDictionary["contactDetail"]);
            }
        }

        public static string ContactDetails
        {
            get
            {
                return _contactDetails ?? (_contactDetails = (string)resourceDictionary["contactDetails"]);
            }
        }

        public static string Copy
        {
            get
            {
                return _copy ?? (_copy = (string)resourceDictionary["copy"]);
            }
        }

        /// <summary>
        /// The key lookup happens on the first read of this property, not at class load. Only the
        /// dictionary itself is loaded up front, so a missing key surfaces when the property is
        /// first used rather than at startup.
        /// </summary>
        public static string CouldNotLogin
        {
            get
            {
                return _couldNotLogin ?? (_couldNotLogin = (string)resourceDictionary["couldNotLogin"]);
            }
        }

        public static string CouldNotSendMessage
        {
            get
            {
                return _couldNotSendMessage ?? (_couldNotSendMessage = (string)resourceDictionary["couldNotSendMessage"]);
            }
        }

        public static string CreatingNewMergeDocument
        {
            get
            {
                return _creatingNewMergeDocument ?? (_creatingNewMergeDocument = (string)resourceDictionary["creatingNewMergeDocument"]);
            }
        }

        /// <summary>
        /// Custom, CustomColor and NewCustomColor read three separate keys even though their names
        /// overlap. None of the three is derived from another.
        /// </summary>
        public static string Custom
        {
            get
            {
                return _custom ?? (_custom = (string)resourceDictionary["custom"]);
            }
        }

        public static string CustomColor
        {
            get
            {
                return _customColor ?? (_customColor = (string)resourceDictionary["customColor"]);
            }
        }

        /// <summary>
        /// Early, Late and OnTime read "early", "late" and "onTime". The inner capital T in
        /// "onTime" is part of the key and must match the XAML exactly.
        /// </summary>
        public static string Early
        {
            get
            {
                return _early ?? (_early = (string)resourceDictionary["early"]);
            }
        }

        public static string ExitFullScreen
        {
            get
            {
                return _exitFullScreen ?? (_exitFullScreen = (string)resourceDictionary["exitFullScreen"]);
            }
        }

        /// <summary>
        /// FileDoesNotExist, FilesUploading and FileUnavailable look alike but read three separate
        /// keys. Only the "s" and the word order tell "filesUploading" apart from the others.
        /// </summary>
        public static string FileDoesNotExist
        {
            get
            {
                return _fileDoesNotExist ?? (_fileDoesNotExist = (string)resourceDictionary["fileDoesNotExist"]);
            }
        }

        public static string FilesUploading
        {
            get
            {
                return _filesUploading ?? (_filesUploading = (string)resourceDictionary["filesUploading"]);
            }
        }

        public static string FileUnavailable
        {
            get
            {
                return _fileUnavailable ?? (_fileUnavailable = (string)resourceDictionary["fileUnavailable"]);
            }
        }

        public static string FillingTxChart
        {
            get
            {
                return _fillingTxChart ?? (_fillingTxChart = (string)resourceDictionary["fillingTxChart"]);
            }
        }

        /// <summary>
        /// Flip and Mirror read different keys, "flip" and "mirror". This class treats them as
        /// unrelated text entries.
        /// </summary>
        public static string Flip
        {
            get
            {
                return _flip ?? (_flip = (string)resourceDictionary["flip"]);
            }
        }

        /// <summary>
        /// Returns the stored abbreviation unchanged, and ReplyAbbreviation does the same. This
        /// class adds no punctuation, so any trailing period or separator has to be part of the
        /// XAML text.
        /// </summary>
        public static string ForwardAbbreviation
        {
            get
            {
                return _forwardAbbreviation ?? (_forwardAbbreviation = (string)resourceDictionary["forwardAbbreviation"]);
            }
        }

        public static string FreeRotate
        {
            get
            {
                return _freeRotate ?? (_freeRotate = (string)resourceDictionary["freeRotate"]);
            }
        }

        public static string From
        {
            get
            {
                return _from ?? (_from = (string)resourceDictionary["from"]);
            }
        }

        /// <summary>
        /// The Getting* properties read keys that begin with "getting". GettingPresentationIp keeps
        /// "Ip" with a lowercase p in both the property name and the key.
        /// </summary>
        public static string GettingMessages
        {
            get
            {
                return _gettingMessages ?? (_gettingMessages = (string)resourceDictionary["gettingMessages"]);
            }
        }

        public static string GettingOperatorList
        {
            get
            {
                return _gettingOperatorList ?? (_gettingOperatorList = (string)resourceDictionary["gettingOperatorList"]);
            }
        }

        public static string GettingPresentationIp
        {
            get
            {
                return _gettingPresentationIp ?? (_gettingPresentationIp = (string)resourceDictionary["gettingPresentationIp"]);
            }
        }

        /// <summary>
        /// Shares its key with GettingTxPlanData below. This property caches the value in
        /// _gettingTxChartData, while GettingTxPlanData fetches the same entry afresh on every
        /// read.
        /// </summary>
        public static string GettingTxChartData
        {
            get
            {
                return _gettingTxChartData ?? (_gettingTxChartData = (string)resourceDictionary["gettingTxChartData"]);
            }
        }

        /// <summary>
        /// No backing field exists for this property, so every read indexes the dictionary and
        /// casts again. It reads the "gettingTxChartData" key, the same entry GettingTxChartData
        /// uses. If resourceDictionary is changed after GettingTxChartData has been read, the
        /// change shows up here but not in GettingTxChartData. Giving this property distinct text
        /// would need its own key in the XAML.
        /// </summary>
        public static string GettingTxPlanData
        {
            get
            {
                // The cast can throw InvalidCastException in the same way as in the cached
                // getters, but here that can happen on any read, not just the first.
                return (string)resourceDictionary["gettingTxChartData"];
            }
        }

        public static string Group
        {
            get
            {
                return _group ?? (_group = (string)resourceDictionary["group"]);
            }
        }

        /// <summary>
        /// Warning texts are plain strings like every other entry. No severity, caption or button
        /// set is attached to them in this class.
        /// </summary>
        public static string ImagesChangedWarning
        {
            get
            {
                return _imagesChangedWarning ?? (_imagesChangedWarning = (string)resourceDictionary["imagesChangedWarning"]);
            }
        }

        public static string ImageUnavailable
        {
            get
            {
                return _imageUnavailable ?? (_imageUnavailable = (string)resourceDictionary["imageUnavailable"]);
            }
        }

        public static string Imaging
        {
            get
            {
                return _imaging ?? (_imaging = (string)resourceDictionary["imaging"]);
            }
        }

        /// <summary>
        /// ImportFailed, ImportSuccessful, PrintSuccessful, SaveFailed and SaveSuccessful are
        /// independent result texts. Each reads only its own key.
        /// </summary>
        public static string ImportFailed
        {
            get
            {
                return _importFailed ?? (_importFailed = (string)resourceDictionary["importFailed"]);
            }
        }

        public static string ImportSuccessful
        {
            get
            {
                return _importSuccessful ?? (_importSuccessful = (string)resourceDictionary["importSuccessful"]);
            }
        }

        public static string Inactive
        {
            get
            {
                return _inactive ?? (_inactive = (string)resourceDictionary["inactive"]);
            }
        }

        public static string InitialFee
        {
            get
            {
                return _initialFee ?? (_initialFee = (string)resourceDictionary["initialFee"]);
            }
        }

        public static string InstallmentDue
        {
            get
            {
                return _installmentDue ?? (_installmentDue = (string)resourceDictionary["installmentDue"]);
            }
        }

        /// <summary>
        /// Both the property name and the key start with a capital I, and the key ends in "Message"
        /// just like the property. The lookup string must match the XAML key character for
        /// character.
        /// </summary>
        public static string InsufficientRightsWarningMessage
        {
            get
            {
                return _InsufficientRightsWarningMessage ?? (_InsufficientRightsWarningMessage = (string)resourceDictionary["InsufficientRightsWarningMessage"]);
            }
        }

        public static string Items
        {
            get
            {
                return _items ?? (_items = (string)resourceDictionary["items"]);
            }
        }

        public static string Late
        {
            get
            {
                return _late ?? (_late = (string)resourceDictionary["late"]);
            }
        }

        public static string LateFee
        {
            get
            {
                return _lateFee ?? (_lateFee = (string)resourceDictionary["lateFee"]);
            }
        }

        public static string LayoutResetWarning
        {
            get
            {
                return _layoutResetWarning ?? (_layoutResetWarning = (string)resourceDictionary["layoutResetWarning"]);
            }
        }

        /// <summary>
        /// Loading and the four Loading* properties after it read separate keys. The longer
        /// messages do not embed or reuse the text of Loading.
        /// </summary>
        public static string Loading
        {
            get
            {
                return _loading ?? (_loading = (string)resourceDictionary["loading"]);
            }
        }

        public static string LoadingEditorPage
        {
            get
            {
                return _loadingEditorPage ?? (_loadingEditorPage = (string)resourceDictionary["loadingEditorPage"]);
            }
        }

        public static string LoadingGridTemplates
        {
            get
            {
                return _loadingGridTemplates ?? (_loadingGridTemplates = (string)resourceDictionary["loadingGridTemplates"]);
            }
        }

        public static string LoadingImage
        {
            get
            {
                return _loadingImage ?? (_loadingImage = (string)resourceDictionary["loadingImage"]);
            }
        }

        public static string LoadingSubgroupDetailChoices
        {
            get
            {
                return _loadingSubgroupDetailChoices ?? (_loadingSubgroupDetailChoices = (string)resourceDictionary["loadingSubgroupDetailChoices"]);
            }
        }

        public static string LoggingIn
        {
            get
            {
                return _loggingIn ?? (_loggingIn = (string)resourceDictionary["loggingIn"]);
            }
        }

        /// <summary>
        /// Like the other abbreviation properties, this returns the entry verbatim. Any number it
        /// sits beside in a display is not formatted here.
        /// </summary>
        public static string MinutesAbbreviation
        {
            get
            {
                return _minutesAbbreviation ?? (_minutesAbbreviation = (string)resourceDictionary["minutesAbbreviation"]);
            }
        }

        public static string Mirror
        {
            get
            {
                return _mirror ?? (_mirror = (string)resourceDictionary["mirror"]);
            }
        }

        /// <summary>
        /// The three MissingPatient* messages each have their own key. This class does not choose
        /// among them or compose them.
        /// </summary>
        public static string MissingPatientFamily
        {
            get
            {
                return _missingPatientFamily ?? (_missingPatientFamily = (string)resourceDictionary["missingPatientFamily"]);
            }
        }

        public static string MissingPatientOffice
        {
            get
            {
                return _missingPatientOffice ?? (_missingPatientOffice = (string)resourceDictionary["missingPatientOffice"]);
            }
        }

        public static string MissingPatientOrthodontist
        {
            get
            {
                return _missingPatientOrthodontist ?? (_missingPatientOrthodontist = (string)resourceDictionary["missingPatientOrthodontist"]);
            }
        }

        /// <summary>
        /// Month, MonthLowerCase and Months are three variants. MonthLowerCase is a stored entry,
        /// not Month passed through ToLower, so its casing is whatever the XAML holds.
        /// </summary>
        public static string Month
        {
            get
            {
                return _month ?? (_month = (string)resourceDictionary["month"]);
            }
        }

        public static string MonthLowerCase
        {
            get
            {
                return _monthLowerCase ?? (_monthLowerCase = (string)resourceDictionary["monthLowerCase"]);
            }
        }

        public static string Months
        {
            get
            {
                return _months ?? (_months = (string)resourceDictionary["months"]);
            }
        }

        public static string Move
        {
            get
            {
                return _move ?? (_move = (string)resourceDictionary["move"]);
            }
        }

        /// <summary>
        /// The key is the two letters "na". The property name is the same letters with only the
        /// first one capitalized.
        /// </summary>
        public static string Na
        {
            get
            {
                return _na ?? (_na = (string)resourceDictionary["na"]);
            }
        }

        /// <summary>
        /// Returns fixed text only. This class never checks names for uniqueness or inserts the
        /// offending name into the message.
        /// </summary>
        public static string NameMustBeUnique
        {
            get
            {
                return _nameMustBeUnique ?? (_nameMustBeUnique = (string)resourceDictionary["nameMustBeUnique"]);
            }
        }

        public static string NewCustomColor
        {
            get
            {
                return _newCustomColor ?? (_newCustomColor = (string)resourceDictionary["newCustomColor"]);
            }
        }

        /// <summary>
        /// No and Yes, the last property in the class, read the separate keys "no" and "yes".
        /// Neither getter touches the other's cache.
        /// </summary>
        public static string No
        {
            get
            {
                return _no ?? (_no = (string)resourceDictionary["no"]);
            }
        }

        public static string NoDefaultPhase
        {
            get
            {
                return _noDefaultPhase ?? (_noDefaultPhase = (string)resourceDictionary["noDefaultPhase"]);
            }
        }

        public static string NoDefaultStatus
        {
            get
            {
                return _noDefaultStatus ?? (_noDefaultStatus = (string)resourceDictionary["noDefaultStatus"]);
            }
        }

        public static string NoMergeEnvelope
        {
            get
            {
                return _noMergeEnvelope ?? (_noMergeEnvelope = (string)resourceDictionary["noMergeEnvelope"]);
            }
        }

        /// <summary>
        /// None and NoneLowerCase follow the same split as Month and MonthLowerCase: two stored
        /// entries, with no case conversion done in code.
        /// </summary>
        public static string None
        {
            get
            {
                return _none ?? (_none = (string)resourceDictionary["none"]);
            }
        }

        public static string NoneLowerCase
        {
            get
            {
                return _noneLowerCase ?? (_noneLowerCase = (string)resourceDictionary["noneLowerCase"]);
            }
        }

        public static string NoPlan
        {
            get
            {
                return _noPlan ?? (_noPlan = (string)resourceDictionary["noPlan"]);
            }
        }

        public static string NoSelectedStyle
        {
            get
            {
                return _noSelectedStyle ?? (_noSelectedStyle = (string)resourceDictionary["noSelectedStyle"]);
            }
        }

        public static string NotClassified
        {
            get
            {
                return _notClassified ?? (_notClassified = (string)resourceDictionary["notClassified"]);
            }
        }

        /// <summary>
        /// The key keeps the apostrophe-free spelling "onOrBeforeTodaysDate", and the XAML key must
        /// use that exact form.
        /// </summary>
        public static string OnOrBeforeTodaysDate
        {
            get
            {
                return _onOrBeforeTodaysDate ?? (_onOrBeforeTodaysDate = (string)resourceDictionary["onOrBeforeTodaysDate"]);
            }
        }

        public static string OnTime
        {
            get
            {
                return _onTime ?? (_onTime = (string)resourceDictionary["onTime"]);
            }
        }

        /// <summary>
        /// Reads "openingMergeDocument". NoMergeEnvelope and the other merge texts around it are
        /// unrelated lookups with their own caches.
        /// </summary>
        public static string OpeningMergeDocument
        {
            get
            {
                return _openingMergeDocument ?? (_openingMergeDocument = (string)resourceDictionary["openingMergeDocument"]);
            }
        }

        public static string OpenStart
        {
            get
            {
                return _openStart ?? (_openStart = (string)resourceDictionary["openStart"]);
            }
        }

        public static string Or
        {
            get
            {
                return _or ?? (_or = (string)resourceDictionary["or"]);
            }
        }

        public static string Original
        {
            get
            {
                return _original ?? (_original = (string)resourceDictionary["original"]);
            }
        }

        public static string OriginalImageNotFound
        {
            get
            {
                return _originalImageNotFound ?? (_originalImageNotFound = (string)resourceDictionary["originalImageNotFound"]);
            }
        }

        /// <summary>
        /// Patient, Patients, PatientUpperCase and PatientsUpperCase are four stored entries.
        /// Neither the plural nor the uppercase forms are computed from Patient.
        /// </summary>
        public static string Patient
        {
            get
            {
                return _patient ?? (_patient = (string)resourceDictionary["patient"]);
            }
        }

        public static string Patients
        {
            get
            {
                return _patients ?? (_patients = (string)resourceDictionary["patients"]);
            }
        }

        public static string PatientsUpperCase
        {
            get
            {
                return _patientsUpperCase ?? (_patientsUpperCase = (string)resourceDictionary["patientsUpperCase"]);
            }
        }

        public static string PatientUpperCase
        {
            get
            {
                return _patientUpperCase ?? (_patientUpperCase = (string)resourceDictionary["patientUpperCase"]);
            }
        }

        /// <summary>
        /// The Pat* and Rp* caption properties come in matching List and Text pairs. The prefixes
        /// are kept unchanged in both the property names and the keys.
        /// </summary>
        public static string PatUserDefinedListCaption
        {
            get
            {
                return _patUserDefinedListCaption ?? (_patUserDefinedListCaption = (string)resourceDictionary["patUserDefinedListCaption"]);
            }
        }

        public static string PatUserDefinedTextCaption
        {
            get
            {
                return _patUserDefinedTextCaption ?? (_patUserDefinedTextCaption = (string)resourceDictionary["patUserDefinedTextCaption"]);
            }
        }

        /// <summary>
        /// Singular Payment and plural Payments read separate keys. PaymentStructure and
        /// PaymentsToDate are further independent entries.
        /// </summary>
        public static string Payment
        {
            get
            {
                return _payment ?? (_payment = (string)resourceDictionary["payment"]);
            }
        }

        public static string Payments
        {
            get
            {
                return _payments ?? (_payments = (string)resourceDictionary["payments"]);
            }
        }

        public static string PaymentsToDate
        {
            get
            {
                return _paymentsToDate ?? (_paymentsToDate = (string)resourceDictionary["paymentsToDate"]);
            }
        }

        public static string PaymentStructure
        {
            get
            {
                return _paymentStructure ?? (_paymentStructure = (string)resourceDictionary["paymentStructure"]);
            }
        }

        public static string PeriodFee
        {
            get
            {
                return _periodFee ?? (_periodFee = (string)resourceDictionary["periodFee"]);
            }
        }

        /// <summary>
        /// PrimaryCodeAbbr and SecondaryCodeAbbr read "primaryCodeAbbr" and "secondaryCodeAbbr".
        /// The Abbr ending is kept in the keys as written.
        /// </summary>
        public static string PrimaryCodeAbbr
        {
            get
            {
                return _primaryCodeAbbr ?? (_primaryCodeAbbr = (string)resourceDictionary["primaryCodeAbbr"]);
            }
        }

        public static string PrintSuccessful
        {
            get
            {
                return _printSuccessful ?? (_printSuccessful = (string)resourceDictionary["printSuccessful"]);
            }
        }

        public static string Professional
        {
            get
            {
                return _professional ?? (_professional = (string)resourceDictionary["professional"]);
            }
        }

        public static string Professionals
        {
            get
            {
                return _professionals ?? (_professionals = (string)resourceDictionary["professionals"]);
            }
        }

        public static string Prohibited
        {
            get
            {
                return _prohibited ?? (_prohibited = (string)resourceDictionary["prohibited"]);
            }
        }

        public static string Quarter
        {
            get
            {
                return _quarter ?? (_quarter = (string)resourceDictionary["quarter"]);
            }
        }

        /// <summary>
        /// Fixed text only. This class adds no count or query detail to it.
        /// </summary>
        public static string QueryReturnedNoRecords
        {
            get
            {
                return _queryReturnedNoRecords ?? (_queryReturnedNoRecords = (string)resourceDictionary["queryReturnedNoRecords"]);
            }
        }

        /// <summary>
        /// Both the property and its key use a capital R, so an entry spelled "readOnly" in the
        /// XAML would not be found by this getter.
        /// </summary>
        public static string ReadOnly
        {
            get
            {
                return _ReadOnly ?? (_ReadOnly = (string)resourceDictionary["ReadOnly"]);
            }
        }

        /// <summary>
        /// The property is named Ready but reads the "readyMessage" key into _readyMessage.
        /// Searching for a key called "ready" will not lead here.
        /// </summary>
        public static string Ready
        {
            get
            {
                return _readyMessage ?? (_readyMessage = (string)resourceDictionary["readyMessage"]);
            }
        }

        public static string Receipt
        {
            get
            {
                return _receipt ?? (_receipt = (string)resourceDictionary["receipt"]);
            }
        }

        /// <summary>
        /// Reads the key "redEyeRemoval", with two inner capitals that must match the XAML.
        /// </summary>
        public static string RedEyeRemoval
        {
            get
            {
                return _redEyeRemoval ?? (_redEyeRemoval = (string)resourceDictionary["redEyeRemoval"]);
            }
        }

        /// <summary>
        /// Referrer and Referrers form another singular/plural pair, each backed by its own key and
        /// its own field.
        /// </summary>
        public static string Referrer
        {
            get
            {
                return _referrer ?? (_referrer = (string)resourceDictionary["referrer"]);
            }
        }

        public static string Referrers
        {
            get
            {
                return _referrers ?? (_referrers = (string)resourceDictionary["referrers"]);
            }
        }

        public static string Removed
        {
            get
            {
                return _removed ?? (_removed = (string)resourceDictionary["removed"]);
            }
        }

        public static string ReplyAbbreviation
        {
            get
            {
                return _replyAbbreviation ?? (_replyAbbreviation = (string)resourceDictionary["replyAbbreviation"]);
            }
        }

        public static string Resize
        {
            get
            {
                return _resize ?? (_resize = (string)resourceDictionary["resize"]);
            }
        }

        /// <summary>
        /// Declared plural first and singular second, the reverse of the Patient/Patients order.
        /// Declaration order has no effect on behaviour, since each getter stands alone.
        /// </summary>
        public static string ResponsibleParties
        {
            get
            {
                return _responsibleParties ?? (_responsibleParties = (string)resourceDictionary["responsibleParties"]);
            }
        }

        public static string ResponsibleParty
        {
            get
            {
                return _responsibleParty ?? (_responsibleParty = (string)resourceDictionary["responsibleParty"]);
            }
        }

        public static string Restore
        {
            get
            {
                return _restore ?? (_restore = (string)resourceDictionary["restore"]);
            }
        }

        /// <summary>
        /// Restricted and Prohibited are separate keys. The word Prohibited also appears inside the
        /// CannotScheduleOnProhibitedCell key, but that property never reads this one.
        /// </summary>
        public static string Restricted
        {
            get
            {
                return _restricted ?? (_restricted = (string)resourceDictionary["restricted"]);
            }
        }

        public static string RetentionFee
        {
            get
            {
                return _retentionFee ?? (_retentionFee = (string)resourceDictionary["retentionFee"]);
            }
        }

        public static string Rotate
        {
            get
            {
                return _rotate ?? (_rotate = (string)resourceDictionary["rotate"]);
            }
        }

        /// <summary>
        /// Rp* counterpart of the Pat* caption pair above. It has its own key and cache, so
        /// changing one caption leaves the other untouched.
        /// </summary>
        public static string RpUserDefinedListCaption
        {
            get
            {
                return _rpUserDefinedListCaption ?? (_rpUserDefinedListCaption = (string)resourceDictionary["rpUserDefinedListCaption"]);
            }
        }

        public static string RpUserDefinedTextCaption
        {
            get
            {
                return _rpUserDefinedTextCaption ?? (_rpUserDefinedTextCaption = (string)resourceDictionary["rpUserDefinedTextCaption"]);
            }
        }

        public static string RunningMailMerge
        {
            get
            {
                return _runningMailMerge ?? (_runningMailMerge = (string)resourceDictionary["runningMailMerge"]);
            }
        }

        /// <summary>
        /// The three Save*ChangesQuestion properties read distinct keys. SaveFailed is declared
        /// after them, out of alphabetical order, which only affects how the file reads.
        /// </summary>
        public static string SaveChangesQuestion
        {
            get
            {
                return _saveChangesQuestion ?? (_saveChangesQuestion = (string)resourceDictionary["saveChangesQuestion"]);
            }
        }

        public static string SaveFamilyChangesQuestion
        {
            get
            {
                return _saveFamilyChangesQuestion ?? (_saveFamilyChangesQuestion = (string)resourceDictionary["saveFamilyChangesQuestion"]);
            }
        }

        public static string SaveNotepadChangesQuestion
        {
            get
            {
                return _saveNotepadChangesQuestion ?? (_saveNotepadChangesQuestion = (string)resourceDictionary["saveNotepadChangesQuestion"]);
            }
        }

        public static string SaveFailed
        {
            get
            {
                return _saveFailed ?? (_saveFailed = (string)resourceDictionary["saveFailed"]);
            }
        }

        public static string SaveSuccessful
        {
            get
            {
                return _saveSuccessful ?? (_saveSuccessful = (string)resourceDictionary["saveSuccessful"]);
            }
        }

        public static string Search
        {
            get
            {
                return _search ?? (_search = (string)resourceDictionary["search"]);
            }
        }

        public static string SecondaryCodeAbbr
        {
            get
            {
                return _secondaryCodeAbbr ?? (_secondaryCodeAbbr = (string)resourceDictionary["secondaryCodeAbbr"]);
            }
        }

        /// <summary>
        /// SelectImportLocation and SingleImport are independent entries. Neither one shares a key
        /// with ImportFailed or ImportSuccessful.
        /// </summary>
        public static string SelectImportLocation
        {
            get
            {
                return _selectImportLocation ?? (_selectImportLocation = (string)resourceDictionary["selectImportLocation"]);
            }
        }

        public static string SemiAnnual
        {
            get
            {
                return _semiAnnual ?? (_semiAnnual = (string)resourceDictionary["semiAnnual"]);
            }
        }

        public static string SendingMessage
        {
            get
            {
                return _sendingMessage ?? (_sendingMessage = (string)resourceDictionary["sendingMessage"]);
            }
        }

        /// <summary>
        /// Reads "sent". Like every cached getter, the value fetched on first read is the one
        /// returned for the rest of the process.
        /// </summary>
        public static string Sent
        {
            get
            {
                return _sent ?? (_sent = (string)resourceDictionary["sent"]);
            }
        }

        public static string ShowFullScreen
        {
            get
            {
                return _showFullScreen ?? (_showFullScreen = (string)resourceDictionary["showFullScreen"]);
            }
        }

        public static string SingleImport
        {
            get
            {
                return _singleImport ?? (_singleImport = (string)resourceDictionary["singleImport"]);
            }
        }

        /// <summary>
        /// Returns a text entry only. Nothing in this class performs or signals any action.
        /// </summary>
        public static string Stop
        {
            get
            {
                return _stop ?? (_stop = (string)resourceDictionary["stop"]);
            }
        }

        public static string Swap
        {
            get
            {
                return _swap ?? (_swap = (string)resourceDictionary["swap"]);
            }
        }

        /// <summary>
        /// TimePoint, TimePoints and TimePointOverwriteWarning read three keys that share a prefix
        /// but are otherwise unrelated lookups.
        /// </summary>
        public static string TimePoint
        {
            get
            {
                return _timePoint ?? (_timePoint = (string)resourceDictionary["timePoint"]);
            }
        }

        public static string TimePointOverwriteWarning
        {
            get
            {
                return _timePointOverwriteWarning ?? (_timePointOverwriteWarning = (string)resourceDictionary["timePointOverwriteWarning"]);
            }
        }

        public static string TimePoints
        {
            get
            {
                return _timePoints ?? (_timePoints = (string)resourceDictionary["timePoints"]);
            }
        }

        /// <summary>
        /// Trim, Rotate, FreeRotate, Resize, Move, Swap and Copy each read their own single-word
        /// key. None of them falls back to another when its key is missing.
        /// </summary>
        public static string Trim
        {
            get
            {
                return _trim ?? (_trim = (string)resourceDictionary["trim"]);
            }
        }

        public static string Unassigned
        {
            get
            {
                return _unassigned ?? (_unassigned = (string)resourceDictionary["unassigned"]);
            }
        }

        /// <summary>
        /// UnreadMessage and UnreadMessages are separate entries. This class does not pick between
        /// them by count.
        /// </summary>
        public static string UnreadMessage
        {
            get
            {
                return _unreadMessage ?? (_unreadMessage = (string)resourceDictionary["unreadMessage"]);
            }
        }

        public static string UnreadMessages
        {
            get
            {
                return _unreadMessages ?? (_unreadMessages = (string)resourceDictionary["unreadMessages"]);
            }
        }

        /// <summary>
        /// Starts the Workflow* group, where each property reads the same name prefixed by
        /// "workflow" as its key. After WorkflowSetActualApplRemovalDate the group is no longer
        /// alphabetical, which changes nothing at runtime.
        /// </summary>
        public static string WorkflowAssign
        {
            get
            {
                return _workflowAssign ?? (_workflowAssign = (string)resourceDictionary["workflowAssign"]);
            }
        }

        public static string WorkflowChangeStatus
        {
            get
            {
                return _workflowChangeStatus ?? (_workflowChangeStatus = (string)resourceDictionary["workflowChangeStatus"]);
            }
        }

        public static string WorkflowCreateTxChartEntry
        {
            get
            {
                return _workflowCreateTxChartEntry ?? (_workflowCreateTxChartEntry = (string)resourceDictionary["workflowCreateTxChartEntry"]);
            }
        }

        public static string WorkflowMakeAppointment
        {
            get
            {
                return _workflowMakeAppointment ?? (_workflowMakeAppointment = (string)resourceDictionary["workflowMakeAppointment"]);
            }
        }

        public static string WorkflowMakeNotepadEntry
        {
            get
            {
                return _workflowMakeNotepadEntry ?? (_workflowMakeNotepadEntry = (string)resourceDictionary["workflowMakeNotepadEntry"]);
            }
        }

        public static string WorkflowMergeLetter
        {
            get
            {
                return _workflowMergeLetter ?? (_workflowMergeLetter = (string)resourceDictionary["workflowMergeLetter"]);
            }
        }

        public static string WorkflowNewPatient
        {
            get
            {
                return _workflowNewPatient ?? (_workflowNewPatient = (string)resourceDictionary["workflowNewPatient"]);
            }
        }

        public static string WorkflowOpenPatient
        {
            get
            {
                return _workflowOpenPatient ?? (_workflowOpenPatient = (string)resourceDictionary["workflowOpenPatient"]);
            }
        }

        /// <summary>
        /// Keeps the abbreviation "Appl" in both the property name and the key. The key must match
        /// exactly, including the capital A.
        /// </summary>
        public static string WorkflowSetActualApplRemovalDate
        {
            get
            {
                return _workflowSetActualApplRemovalDate ?? (_workflowSetActualApplRemovalDate = (string)resourceDictionary["workflowSetActualApplRemovalDate"]);
            }
        }

        public static string WorkflowSendAppliance
        {
            get
            {
                return _workflowSendAppliance ?? (_workflowSendAppliance = (string)resourceDictionary["workflowSendAppliance"]);
            }
        }

        public static string WorkflowSetStartDate
        {
            get
            {
                return _workflowSetStartDate ?? (_workflowSetStartDate = (string)resourceDictionary["workflowSetStartDate"]);
            }
        }

        public static string WorkflowSetProgressDate
        {
            get
            {
                return _workflowSetProgressDate ?? (_workflowSetProgressDate = (string)resourceDictionary["workflowSetProgressDate"]);
            }
        }

        public static string WorkflowPostMiscCharge
        {
            get
            {
                return _workflowPostMiscCharge ?? (_workflowPostMiscCharge = (string)resourceDictionary["workflowPostMiscCharge"]);
            }
        }

        public static string WorkflowProcessAppointment
        {
            get
            {
                return _workflowProcessAppointment ?? (_workflowProcessAppointment = (string)resourceDictionary["workflowProcessAppointment"]);
            }
        }

        public static string WorkflowRunReport
        {
            get
            {
                return _workflowRunReport ?? (_workflowRunReport = (string)resourceDictionary["workflowRunReport"]);
            }
        }

        /// <summary>
        /// Returns label text only. Nothing here runs or parses a script.
        /// </summary>
        public static string WorkflowScript
        {
            get
            {
                return _workflowScript ?? (_workflowScript = (string)resourceDictionary["workflowScript"]);
            }
        }

        public static string WorkflowSelectContract
        {
            get
            {
                return _workflowSelectContract ?? (_workflowSelectContract = (string)resourceDictionary["workflowSelectContract"]);
            }
        }

        public static string WorkflowNewStackEntry
        {
            get
            {
                return _workflowNewStackEntry ?? (_workflowNewStackEntry = (string)resourceDictionary["workflowNewStackEntry"]);
            }
        }

        public static string WorkflowNewTask
        {
            get
            {
                return _workflowNewTask ?? (_workflowNewTask = (string)resourceDictionary["workflowNewTask"]);
            }
        }

        public static string WorkflowSendEmail
        {
            get
            {
                return _workflowSendEmail ?? (_workflowSendEmail = (string)resourceDictionary["workflowSendEmail"]);
            }
        }

        public static string WorkflowSendMessage
        {
            get
            {
                return _workflowSendMessage ?? (_workflowSendMessage = (string)resourceDictionary["workflowSendMessage"]);
            }
        }

        public static string WorkflowMessageBox
        {
            get
            {
                return _workflowMessageBox ?? (_workflowMessageBox = (string)resourceDictionary["workflowMessageBox"]);
            }
        }

        /// <summary>
        /// Last of the cached properties. Like the others, its first read fills _yes and returns
        /// the value in one expression, so no separate initialization step has to be called
        /// beforehand.
        /// </summary>
        public static string Yes
        {
            get
            {
                return _yes ?? (_yes = (string)resourceDictionary["yes"]);
            }
        }
    }
}
