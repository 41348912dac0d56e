/*
 * Declares the application's shared enumerations, which other code uses as typed codes for UI
 * modes, report choices, financial records, integrations and workflows. Most carry no behavior of
 * their own: meaning is attached through attributes, such as Description and StringValue display
 * text, StaticData table and column names, FieldMapping column names, and the
 * PatientSqlRelationship marks on ReportTableType, which take their values from SqlRelationship.
 * Where members have explicit numbers, adding or reordering members leaves those numbers
 * unchanged, and implicit members count up by one from the member before them. A nested Workflows
 * namespace holds the workflow lookup and variable enums.
 */
namespace Dorvolor.DataTypes.Enumerations
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// Members are implicitly 0, 1 and 2, so default(MorphQuality) is Low; VolumeLevel has the same
    /// names and numbers but is a separate type, so moving a value between them needs an explicit
    /// cast.
    /// </summary>
    public enum MorphQuality
    {
        Low,
        Medium,
        High
    };

    /// <summary>
    /// Numbering starts at 1, so 0, the value of an unassigned field, matches no named member;
    /// GridBarAppointment is 2 and TreatmentSequenceAppointment is 3.
    /// </summary>
    public enum NeedsAppointmentType
    {
        ScheduledAppointment = 1,
        GridBarAppointment = 2,
        TreatmentSequenceAppointment = 3
    };

    /// <summary>
    /// The Description texts are labels with spaces, while the members themselves are 0
    /// (OpenFolder, the default) and 1 (Schedule).
    /// </summary>
    public enum NewPatientCreationAction
    {
        [Description("Open Folder")]
        OpenFolder,

        [Description("Schedule Appointment")]
        Schedule
    }

    public enum NewPatientDataGroup
    {
        Biographical,
        Address,
        ContactInfo
    }

    /// <summary>
    /// Seven implicit members numbered 0 to 6; Patient, the first, is what an unassigned field
    /// holds.
    /// </summary>
    public enum NotepadViewerEditorMode
    {
        Patient,
        ReferralOther,
        Insurance,
        Professional,
        Employer,
        Operator,
        OfficeContact
    }

    /// <summary>
    /// News is 0 and therefore the default; the three next-appointment events are 2, 3 and 4, and
    /// InvalidNotificationRegistration is 5.
    /// </summary>
    public enum NotificationType
    {
        News,
        Personal,
        NextAppointmentChange,
        NextAppointmentSignIn,
        NextAppointmentUndoSignIn,
        InvalidNotificationRegistration
    }

    public enum OfficeCalendarAppointmentType
    {
        OfficeCalendar,
        HrManager,
        Holiday,
        Anniversary,
        Birthday
    }

    /// <summary>
    /// Detail and ByCompany are 0 and 1 here, as in ScheduledInsuranceReportType, so the two enums
    /// share numbers for those members; Summary = 2 exists only in this one.
    /// </summary>
    [Serializable]
    public enum OpenInsuranceReportType
    {
        [Description("Detail")]
        Detail,
        [Description("By Company")]
        ByCompany,
        [Description("Summary")]
        Summary
    };

    /// <summary>
    /// Unknown is set to 1 and later members count up from it, so WinXp is 2 and Win8_1_64 is 11,
    /// and 0 is unnamed. Inside this namespace the simple name OperatingSystem resolves to this
    /// enum rather than System.OperatingSystem.
    /// </summary>
    public enum OperatingSystem
    {
        Unknown = 1,
        WinXp,
        WinXp_64,
        WinVista,
        WinVista_64,
        Win7,
        Win7_64,
        Win8,
        Win8_64,
        Win8_1,
        Win8_1_64
    }

    /// <summary>
    /// The undo members follow the forward actions in the same order (SignIn 0 to Exit 3,
    /// UndoSignIn 4 to UndoExit 7); UndoArriving is 8 with no forward counterpart here, and
    /// ChangeSeatingDetails is 9.
    /// </summary>
    [Serializable]
    public enum OperatoryAction
    {
        SignIn,
        Seat,
        CheckOut,
        Exit,
        UndoSignIn,
        UndoSeating,
        UndoCheckOut,
        UndoExit,
        UndoArriving,
        ChangeSeatingDetails
    }

    /// <summary>
    /// Each base section takes its own bit so sections combine with bitwise OR, e.g. Waiting |
    /// Seated = 3. All is 31 and covers only the first five sections; Late (32), Departed_Not_Late
    /// (64) and Departed_Scheduled (128) lie outside it, so value &amp; All strips them.
    /// </summary>
    [Flags]
    [Serializable]
    public enum OperatorySectionType
    {
        Waiting = 1,
        Seated = 2,
        CheckOut = 4,
        DrNeeded = 8,
        Arriving = 16,
        All = Waiting | Seated | CheckOut | DrNeeded | Arriving,
        Late = 32,
        Departed_Not_Late = 64,
        Departed_Scheduled = 128
    };

    /// <summary>
    /// Starts at 1: Checking = 1 up to AmericanExpress = 6, with 0 unnamed.
    /// </summary>
    public enum OrthoBancAccountType
    {
        Checking = 1,
        Visa,
        MasterCard,
        Savings,
        Discover,
        AmericanExpress
    }

    [Serializable]
    public enum OrthoBancIntegrationAction
    {
        GetPaymentPlanForm,
        OpenPatientAccountViewer,
        OpenDepositCenter
    }

    /// <summary>
    /// Success is 0 and so the default value; the error codes follow from UnhandledException = 1 to
    /// ClrException = 7.
    /// </summary>
    [Serializable]
    public enum OrthoBancStatusCode
    {
        Success,
        UnhandledException,
        MethodExecutionError,
        AuthenticationFailure,
        AuthorizationFailure,
        DataValidationError,
        SystemLockedException,
        ClrException
    }

    /// <summary>
    /// Active = 1, Deleted = 2, Posted = 3; 0 is unnamed.
    /// </summary>
    public enum OrthoBancTransactionStatus
    {
        Active = 1,
        Deleted,
        Posted
    }

    /// <summary>
    /// Payment = 1, Reversal = 2, Failed = 3.
    /// </summary>
    public enum OrthoBancTransactionType
    {
        Payment = 1,
        Reversal,
        Failed
    }

    /// <summary>
    /// Collapsed = 1, Normal = 2, Expanded = 3; 0 is unnamed.
    /// </summary>
    public enum OurBasePanelLayoutModes
    {
        Collapsed = 1,
        Normal,
        Expanded
    };

    public enum OurNotifyToolTipIcon
    {
        None,
        Info,
        Warning,
        Error
    };

    /// <summary>
    /// View is 0 and the default; the two edit modes are 1 and 2.
    /// </summary>
    [Serializable]
    public enum PatientFinancialMode
    {
        View,
        EditContractDetails,
        EditContractStructure
    };

    /// <summary>
    /// With DataContract on the type and EnumMember on every member, data contract serialization
    /// writes member names; StringValue holds a separate display label, which for TxChart is "Tx.
    /// Hub" rather than anything built from the member name.
    /// </summary>
    [DataContract]
    [Serializable]
    public enum PatientFolderSubPageType
    {
        [Attributes.StringValue("Home")]
        [EnumMember]
        Home,
        
        [Attributes.StringValue("Tx. Plan")]
        [EnumMember]
        TxPlan,

        [Attributes.StringValue("Tx. Hub")]
        [EnumMember]
        TxChart,

        [Attributes.StringValue("Findings")]
        [EnumMember]
        TxFindings,

        [Attributes.StringValue("Financial")]
        [EnumMember]
        Financial,

        [Attributes.StringValue("Imaging")]
        [EnumMember]
        Imaging,

        [Attributes.StringValue("Insurance")]
        [EnumMember]
        Insurance,

        [Attributes.StringValue("Online Forms")]
        [EnumMember]
        OnlineForms
    };

    /// <summary>
    /// Values are single bits (1, 2, 4, 8, 16), so several changes can be combined and tested with
    /// bitwise operators, e.g. StatusChanged | AddressChanged = 5.
    /// </summary>
    [Serializable]
    public enum PatientInfoChangeTracker
    {
        StatusChanged = 1,
        PhaseChanged = 2,
        AddressChanged = 4,
        OfficeChanged = 8,
        OrthodontistChanged = 16
    }

    /// <summary>
    /// StaticData is given two positional strings here, while other enums below use named
    /// TableName, PrimaryKeyColumnName and DescriptionColumnName arguments. Values run from
    /// SigninEarlyMinutes = 1 to ManualAppointmentConfirmationMode = 18.
    /// </summary>
    [Attributes.StaticData("pwstid", "pwstDescr")]
    public enum PatientRewardSettingType
    {
        SigninEarlyMinutes = 1,
        SigninEarlyPoints,
        SigninLateMinutes,
        SigninLatePoints,
        SchedulingNextAppointment,
        ConfirmingAppointment,
        KeepingDentalCheckup,
        OptingIntoElectronicCommunication,
        SigningIntoWebPortal,
        ReferringAnotherPatient,
        EarlyArrivalMessage,
        LateArrivalMessage,
        ReferralPointsOnlyForPrimary,
        PrizeRequestNotificationEmail,
        PatientRewardPointLabel,
        PrizeRequestOperatorIdsToNotify,
        UsingPracticeConnect,
        ManualAppointmentConfirmationMode
    };

    /// <summary>
    /// ResponsibleParty is 0 and the default.
    /// </summary>
    [Serializable]
    public enum PersonLabelMode
    {
        ResponsibleParty,
        Patient,
        Professional,
        ReferralOther
    };

    public enum PopupAnimationType
    {
        None,
        Bounce,
        Fade,
        Scroll,
        Slide
    }

    /// <summary>
    /// Twelve positions, three per side, grouped in the order Left, Top, Right, Bottom; LeftTop is
    /// 0 and BottomRight is 11.
    /// </summary>
    public enum PopupBasePosition
    {
        LeftTop,
        LeftCenter,
        LeftBottom,
        TopLeft,
        TopCenter,
        TopRight,
        RightTop,
        RightCenter,
        RightBottom,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    //
    // Summary:
    //     Describes the display style of the popup window.
    public enum PopupDisplayStyle
    {
        //
        // Summary:
        //     Displays a balloon popup window.
        Balloon,
        //
        // Summary:
        //     Displays a standard popup window.
        Standard
    }

    /// <summary>
    /// Manual is 0 and the default.
    /// </summary>
    public enum PopupMode
    {
        Manual,
        Hover,
        StayOpen
    }

    /// <summary>
    /// Auto is last (4), so the default value is Left, not Auto.
    /// </summary>
    public enum PopupPlacementPosition
    {
        Left,
        Top,
        Right,
        Bottom,
        Auto
    }

    /// <summary>
    /// None = 0 through BulkPayment = 4; the trailing comma after the last member is legal C#.
    /// </summary>
    public enum PostPaymentAction
    {
        None,
        PostPayment,
        PostCharge,
        AdjustCharge,
        BulkPayment,
    }

    /// <summary>
    /// Explicit 0 to 3; None's Description covers a case with no treatment boxes checked.
    /// </summary>
    public enum PreAuthorizationTreatmentType
    {
        [Description("No Checked Treatment Boxes")]
        None = 0,

        [Description("Full Treatment Case")]
        FullTreatment = 1,

        [Description("Limited Treatment Case")]
        LimitedTreatment = 2,

        [Description("Early Treatment Case")]
        EarlyTreatment = 3
    }

    /// <summary>
    /// None has no Description attribute, unlike FirstPageRow (1) and AllPages (2).
    /// </summary>
    public enum PrintHeaderPlacement
    {
        None,
        [Description("First page")]
        FirstPageRow,
        [Description("All pages")]
        AllPages
    }

    public enum ProcedureAnalysisReportType
    {
        [Description("Single Date Range")]
        Single,
        [Description("Dual Date Range")]
        Dual
    };

    public enum ProcedureEditType 
    {
        Regular,
        Recall
    }

    [Serializable]
    public enum ProcedureGroupType
    {
        /// <summary>
        /// Single = 1, Chain = 2, Group = 3; 0 is unnamed.
        /// </summary>
        Single = 1,
        Chain,
        Group
    };

    /// <summary>
    /// Other = 1 and the rest count up to Emergency = 9.
    /// </summary>
    public enum ProcedureType
    {
        Other = 1,
        Observation,
        Exam,
        Records,
        Consultation,
        Start,
        Adjustment,
        Debond,
        Emergency
    };

    /// <summary>
    /// Explicit 0 and 1; Edge is the default.
    /// </summary>
    public enum ProgramType
    {
        Edge = 0,
        TimeClock = 1
    };

    /// <summary>
    /// Numbers skip 7: MedicaidGroupIdNumber is 6 and BlueShieldIdNumber is 8, so casting 7 gives
    /// an unnamed value whose ToString is "7".
    /// </summary>
    [Serializable]
    public enum ProviderIdLinkType
    {
        [Description("None")]
        None = 0,

        [Description("Tax ID")]
        TaxIdNumber = 1,

        [Description("License")]
        License = 2,

        [Description("Medicaid ID")]
        MedicaidIdNumber = 3,

        [Description("Medicaid Speciality Code")]
        MedicaidSpecialityCode = 4,

        [Description("Medicaid Locator Code")]
        MedicaidLocatorCode = 5,

        [Description("Medicaid Group ID")]
        MedicaidGroupIdNumber = 6,

        [Description("Blue Shield ID")]
        BlueShieldIdNumber = 8,

        [Description("Delta ID")]
        DeltaIdNumber = 9,

        [Description("Provider Network ID")]
        ProviderNetworkId = 10,

        [Description("NPI")]
        NpiNumber = 11
    };

    /// <summary>
    /// None = 0 through PatientInsurance = 4.
    /// </summary>
    [Serializable]
    public enum QuickReportType
    { 
        None,
        AppointmentCard,
        Receipt,
        ScheduledInsurance,
        PatientInsurance
    };

    /// <summary>
    /// Portrait (4) and ThirdHeightPortrait (2) are different values although both Description
    /// texts mention portrait and third height.
    /// </summary>
    public enum ReceiptType
    {
        [Description("Business Card")]
        BusinessCard = 0,

        [Description("Third Height - Landscape")]
        ThirdHeightLandscape = 1,

        [Description("Third Height - Portrait")]
        ThirdHeightPortrait = 2,

        [Description("Full Sheet")]
        FullSheet = 3,

        [Description("Portrait - Third Height")]
        Portrait = 4
    };

    /// <summary>
    /// EntryDate is 0 and the default filter.
    /// </summary>
    [Serializable]
    public enum ReferralDateFilterType
    {
        [Description("Entry Date")]
        EntryDate,

        [Description("Start Date")]
        StartDate,

        [Description("Exam Date")]
        ExamDate
    }

    /// <summary>
    /// Single = 0, Dual = 1, Detail = 2.
    /// </summary>
    public enum ReferralReportTypeEnum
    {
        [Description("Summary - Single Date Range")]
        Single,

        [Description("Summary - Dual Date Range")]
        Dual,

        [Description("Detail")]
        Detail
    };

    /// <summary>
    /// Explicit 1 to 3; 0 is unnamed.
    /// </summary>
    [Serializable]
    public enum ReferrerType
    {
        Professional = 1,
        Patient = 2,
        Other = 3
    };

    /// <summary>
    /// Backed by byte, so values fit in 0 to 255; in an unchecked context (ReminderState)300 gives
    /// 44, and in a checked one the cast throws.
    /// </summary>
    public enum ReminderState : byte
    {
        Standard = 0,
        Inactive = 1,
        Custom = 2
    }

    /// <summary>
    /// None = 0 through Ledger = 11; only some members carry Description text, e.g.
    /// AppointmentHistory = 4.
    /// </summary>
    public enum ReportFormType
    {
        None,
        Insurance,
        
        [Description("Appointment Card")]
        AppointmentCard,
        
        Statement,
        
        [Description("Appointment History")]
        AppointmentHistory, 
        
        [Description("Financial History")]
        FinancialHistory,
        
        [Description("Payment Coupons")]
        PaymentCoupons, 
        
        [Description("Payment Schedule")]
        PaymentSchedule, 
        
        [Description("Proposal Coupons")]
        ProposalCoupons, 
        
        [Description("Proposal Schedule")]
        ProposalSchedule,
        
        Receipt,

        Ledger
    }

    /// <summary>
    /// Explicit, non-contiguous numbers (1, 2, 5, 6, 7, 12, 17, 35, 45, 47, 51, 56, 61, 63, 149,
    /// 159) that stay fixed if members are reordered. Each member's PatientSqlRelationship mark
    /// takes a SqlRelationship value, and no member uses ManyToMany.
    /// </summary>
    [Serializable]
    public enum ReportTableType
    {
        [PatientSqlRelationship(SqlRelationship.OneToOne)]
        Patient = 1,

        [PatientSqlRelationship(SqlRelationship.OneToMany)]
        Appointment = 2,

        [PatientSqlRelationship(SqlRelationship.None)]
        Insurance = 5,

        /// <summary>
        /// The only member also marked FastFind, with ExcludeFromFastFind = true.
        /// </summary>
        [PatientSqlRelationship(SqlRelationship.OneToMany)]
        [Attributes.FastFind(ExcludeFromFastFind = true)]
        InsuranceDetail = 6,

        [PatientSqlRelationship(SqlRelationship.OneToMany)]
        Contract = 7,

        [PatientSqlRelationship(SqlRelationship.OneToMany)]
        OnlineForm = 12,

        [PatientSqlRelationship(SqlRelationship.OneToMany)]
        ResponsibleParty = 17,

        [PatientSqlRelationship(SqlRelationship.OneToMany)]
        Professional = 35,

        [PatientSqlRelationship(SqlRelationship.OneToOne)]
        Family = 45,

        [PatientSqlRelationship(SqlRelationship.None)]
        Operator = 47,

        [PatientSqlRelationship(SqlRelationship.None)]
        Referral = 51,

        [PatientSqlRelationship(SqlRelationship.OneToMany)]
        PatientResParty = 56,

        [PatientSqlRelationship(SqlRelationship.None)]
        Employer = 61,

        [PatientSqlRelationship(SqlRelationship.OneToMany)]
        PatientProfessional = 63,

        [PatientSqlRelationship(SqlRelationship.None)]
        OfficeContact = 149,

        [PatientSqlRelationship(SqlRelationship.OneToMany)]
        PatientResPartyProfessional = 159
    };

    /// <summary>
    /// After Table = 4 the numbering jumps: Insurance = 13, then Form = 14 up to Audit = 18.
    /// </summary>
    [Attributes.StaticData( TableName = "ReportType",
        PrimaryKeyColumnName = "rtid",
        DescriptionColumnName = "rtName")]
    public enum ReportTypeEnum
    { 
        Financial = 1,
        Patient,
        Appointment,
        Table,
        Insurance = 13,
        Form,
        Referrer,
        Office,
        Label,
        Audit
    };

    /// <summary>
    /// NotDefined is 0 and the default.
    /// </summary>
    public enum RibbonBarState
    {
        NotDefined,
        Maximized,
        Minimized
    }

    /// <summary>
    /// None = 0, Convert = 1, Update = 2.
    /// </summary>
    public enum RunMode
    {
        None = 0,
        Convert,
        Update
    };

    /// <summary>
    /// Twain is 0 and the default; VatechPaxFlex3D is 3.
    /// </summary>
    public enum ScannerType
    {
        Twain = 0,
        KodakLegacy,
        VatechPaxReve3D,
        VatechPaxFlex3D
    }

    public enum ScheduledInsuranceReportType
    {
        [Description("Detail")]
        Detail,
        [Description("By Company")]
        ByCompany
    };

    /// <summary>
    /// Same eight members and Description texts as WorkflowTimeTriggerRecurrenceType, both numbered
    /// 0 to 7, so a cast between them by value lands on the member of the same name, e.g. Quarterly
    /// = 5.
    /// </summary>
    public enum ScheduledReminderRecurrenceType
    {
        [Description("Daily")]
        Daily,

        [Description("Weekly")]
        Weekly,

        [Description("Bi-Weekly")]
        BiWeekly,

        [Description("Monthly")]
        Monthly,

        [Description("Bi-Monthly")]
        BiMonthly,

        [Description("Quarterly")]
        Quarterly,

        [Description("Semi-Anually")]
        SemiAnually,

        [Description("Annually")]
        Annually
    };

    /// <summary>
    /// Only AppointmentOnly has a Description; None is last (2), so the default value is Full.
    /// </summary>
    [DataContract]
    public enum SchedulerShadingOption
    {
        [EnumMember]
        Full,

        [Description("Appointments Only")]
        [EnumMember]
        AppointmentOnly,

        [EnumMember]
        None
    }

    /// <summary>
    /// The client's settings classes load the operator's own values (the "op" settings fields)
    /// under the names aliased to UserSettings, and the practice-wide values (the "ur" fields)
    /// under the names aliased to Universal.
    /// </summary>
    [Serializable]
    public enum SettingsType
    {
        UserSettings = 0,
        RoleSettings = 1,
        Universal = 2,
        /// <summary>
        /// Only three distinct values exist. Operator, User, Local, Instance and Default equal
        /// UserSettings (0), and Application, Customer and Database equal Universal (2), so aliases
        /// compare equal, cannot be separate case labels in one switch, and ToString on 0 may
        /// return any of the six names sharing it.
        /// </summary>
        Operator = UserSettings,
        User = UserSettings,
        Local = UserSettings,
        Instance = UserSettings,
        Default = UserSettings,
        Application = Universal,
        Customer = Universal,
        Database = Universal
    }

    /// <summary>
    /// None is 0 and the default.
    /// </summary>
    [Serializable]
    public enum SignInAdditionalField
    {
        None,
        Address,
        Birthday,
        Phone
    }

    /// <summary>
    /// Auto is 0 and the default.
    /// </summary>
    public enum SignatureBoxMode
    {
        Auto,
        EPad,
        InkCanvas
    }

    /// <summary>
    /// Supplies the values for the PatientSqlRelationship marks on ReportTableType; None is 0.
    /// </summary>
    public enum SqlRelationship
    {
        None = 0,
        OneToOne,
        OneToMany,
        ManyToMany
    }

    [Serializable]
    public enum StaticTransactionAdjustment
    {
        ViewPointMiscChargeReversal = 1,
        ViewPointReceiptReversal,
        IncorrectAmount,
        AccountTransfer,
        Refund,
        InsufficientFunds,
        UnintendedPosting,
        /// <summary>
        /// Numbers run 1 to 7, skip 8, then VPProposalAdjustment and RefundTransfer both equal 9:
        /// they compare equal, cannot both be case labels in one switch, and ToString on 9 may
        /// return either name.
        /// </summary>
        VPProposalAdjustment = 9,
        RefundTransfer = 9
    }

    /// <summary>
    /// Other = 1, then NewPatient = 2 up to Retention = 9; Other, Dismissed and Retention have no
    /// Description.
    /// </summary>
    [Attributes.StaticData(TableName = "StatusCategory",
        PrimaryKeyColumnName = "stcid",
        DescriptionColumnName = "stcDescr")]
    public enum StatusCategoryEnum
    { 
        Other = 1,

        [Description("New Patient")]
        NewPatient,

        [Description("Recall Observation")]
        RecallObservation,

        [Description("Active Phase I")]
        ActivePhaseI,

        [Description("Active Phase II")]
        ActivePhaseII,

        [Description("Active Full Case")]
        ActiveFullCase,

        [Description("Active Limited")]
        ActiveLimited,

        Dismissed,

        Retention
    }

    [Attributes.StaticData("sgetid", "sgetDescription")]
    public enum SubgroupElementType
    {
        /// <summary>
        /// None = 0 carries ExcludeFromStaticData = true, and the remaining types run from Numeric
        /// = 1 to TinyIntYesNo = 5.
        /// </summary>
        [Attributes.StaticData(ExcludeFromStaticData = true)]
        None = 0,

        Numeric,

        String,

        DateTime,

        StringYesNo,

        TinyIntYesNo
    };

    /// <summary>
    /// None is last (5), so the default value is OpenPatient.
    /// </summary>
    public enum SubgroupLinkAction
    {
        OpenPatient,
        OpenTxHub,
        OpenFinance,
        OpenResParty,
        OpenProfessional,
        None
    }

    /// <summary>
    /// DefaultBlue is 0 and the default theme; Robot is 8.
    /// </summary>
    [Serializable]
    public enum ThemesEnum
    {
        DefaultBlue,
        DefaultBlack,
        DefaultSilver,
        OrangeBlack,
        BlueBlack,
        GreenBlack,
        BackToBasics,
        Crayon,
        Robot
    }

    /// <summary>
    /// Values are not in period-length order (Monthly = 1, Quarterly = 2, Yearly = 3, AllTime = 4,
    /// Daily = 5, Weekly = 6), so comparing values does not compare period lengths. Each member's
    /// FieldMapping names its own column.
    /// </summary>
    public enum TimeFrame
    {
        [Attributes.FieldMapping("chsdMonthlyDefault")]
        Monthly = 1,
        [Attributes.FieldMapping("chsdQuarterlyDefault")]
        Quarterly,
        [Attributes.FieldMapping("chsdYearlyDefault")]
        Yearly,
        [Attributes.FieldMapping("chsdAllTimeDefault")]
        AllTime,
        [Attributes.FieldMapping("chsdDailyDefault")]
        Daily,
        [Attributes.FieldMapping("chsdWeeklyDefault")]
        Weekly
    };

    /// <summary>
    /// ClockOut is 0, so it is the default.
    /// </summary>
    public enum TimeclockAction
    {
        ClockOut,
        ClockIn
    }

    /// <summary>
    /// Receipt = 1 through MiscellaneousChargeAdjustment = 6, whose Description reads "Charge
    /// adjustment".
    /// </summary>
    [Serializable]
    public enum TransactionType
    {
        [Description("Receipt")]
        Receipt = 1,
        [Description("Receipt adjustment")]
        ReceiptAdjustment,
        [Description("Contract charge")]
        ContractCharge,
        [Description("Contract adjustment")]
        ContractAdjustment,
        [Description("Misc. charge")]
        MiscellaneousCharge,
        [Description("Charge adjustment")]
        MiscellaneousChargeAdjustment
    }

    /// <summary>
    /// MiscellaneousCharge = 1, TreatmentFee = 2 (described as a contract adjustment), Receipt = 3.
    /// </summary>
    [Serializable]
    public enum TranzactionAdjustmentType
    {
        [Description("Misc. Charge Adjustment")]
        MiscellaneousCharge = 1,
        [Description("Contract Adjustment")]
        TreatmentFee,
        [Description("Receipt Adjustment")]
        Receipt
    }

    /// <summary>
    /// The explicit 8 and 9 on the Vanco members equal what implicit numbering would give after
    /// Transfer = 7; None = 0 has no Description.
    /// </summary>
    [Serializable]
    public enum TranzactionReceiptType
    {
        None = 0,
        [Description("Cash")]
        Cash,
        [Description("Check")]
        Check,
        [Description("Credit Card")]
        CreditCard,
        [Description("PIN Debit")]
        DebitCard,
        [Description("Elec. Transfer")]
        ElectronicTransfer,
        [Description("Money Order")]
        MoneyOrder,
        [Description("Transfer")]
        Transfer,
        [Description("Vanco Credit Card")]
        VancoCreditCard = 8,
        [Description("Vanco EFT")]
        VancoEft = 9
    }

    /// <summary>
    /// Adjustment = 1 through PatientResponsibility = 6.
    /// </summary>
    [Serializable]
    public enum TreatmentFeeType
    { 
        [Description("Treatment Adjustment")]
        Adjustment = 1,
        [Description("Initial Fee")]
        InitialFee,
        [Description("Period Fee")]
        PeriodFee,
        [Description("Retention Fee")]
        RetentionFee,
        [Description("Treatment Adjustment Offset")]
        AdjustmentOffset,
        [Description("Patient Responsibility")]
        PatientResponsibility
    }

    /// <summary>
    /// Weekly = 1 through Annual = 5; only BiWeekly and SemiAnnual have Description text.
    /// </summary>
    [Attributes.StaticData("vtfid", "vtfDescr")]
    public enum VacationAccrualTimeFrame
    {
        [EnumMember]
        Weekly = 1,
        [EnumMember]
        [Description("Bi-Weekly")]
        BiWeekly,
        [EnumMember]
        Monthly,
        [EnumMember]
        [Description("Semi-Annual")]
        SemiAnnual,
        [EnumMember]
        Annual
    }

    [Serializable]
    [Attributes.StaticData(TableName = "VacationType",
        PrimaryKeyColumnName = "vtid",
        DescriptionColumnName = "vtDescr")]
    public enum VacationTypeEnumeration
    {
        /// <summary>
        /// PTO = 1, WellPay = 2; 0 is unnamed.
        /// </summary>
        PTO = 1,
        WellPay
    }

    public enum VancoAccountType
    {
        Checking,
        Savings,
        CreditCard
    }

    public enum VancoCreditCardStatus
    {
        Processed,
        Error,
        Failed
    }

    /// <summary>
    /// Login = 0 through ValidateIFrameCredentials = 10.
    /// </summary>
    public enum VancoRequestType
    {
        Login,
        Logout,
        EFTGetPaymentMethod,
        EFTAddTransaction,
        EFTAddCompleteTransaction,
        EFTAddEditPaymentMethod,
        EFTAddEditCustomer,
        EFTCustomerInfo,
        EFTBatchCustomerInfo,
        EFTTransactionHistory,
        ValidateIFrameCredentials
    }

    public enum VancoTransactionType
    {
        Credit,
        Debit
    }

    [Serializable]
    public enum VolumeLevel
    {
        Low,
        Medium,
        High
    }

    public enum WallpaperType
    {
        None,
        TransparentCurves,
        RobotBackground,
        DecorativeSwirls
    }

    /// <summary>
    /// The contract namespace is fixed in the attribute, so the serialized contract does not follow
    /// the CLR namespace if that changes; members are pinned to 0 through 5.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Dorvolor.DataTypes.Enumerations")]
    public enum WebPortalLoginType
    {
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        Operator = 1,
        [EnumMember]
        Patient = 2,
        [EnumMember]
        ResponsibleParty = 3,
        [EnumMember]
        Professional = 4,
        [EnumMember]
        TemporaryPassword = 5
    }

    /// <summary>
    /// Each member's WebServerFolder attribute gives a display name, a relative URL and
    /// AppendDbIdentifier = true; all three members set that flag.
    /// </summary>
    public enum WebServerFolders
    {
        [Attributes.WebServerFolder(FullName = "Sound Files", RelativeUrl = "/Media/Customer/", AppendDbIdentifier = true)]
        SoundFiles = 0,
        [Attributes.WebServerFolder(FullName = "Email Logo and graphics", RelativeUrl = "/Emails/Images/Customer/", AppendDbIdentifier = true)]
        EmailGraphics = 1,
        [Attributes.WebServerFolder(FullName = "Email custom templates (User Specific)", RelativeUrl = "/Emails/CustomerTemplates/", AppendDbIdentifier = true)]
        EmailCustomTemplates = 2
    }

    /// <summary>
    /// Explicit 0 to 3; MergeDocument is the default and Unknown is 3, not 0.
    /// </summary>
    public enum WordDocumentType
    {
        MergeDocument = 0,
        MergedDocument = 1,
        QueueDocument = 2,
        Unknown = 3,
    }

    /// <summary>
    /// Unknown = 1, NotInstalled = 2, then versions up to Word2013x64 = 12; 0 is unnamed.
    /// </summary>
    public enum WordVersion
    {
        Unknown = 1,
        NotInstalled,
        Word97,
        Word98,
        Word2000,
        WordXp,
        Word2003,
        Word2007,
        Word2010,
        Word2010x64,
        Word2013,
        Word2013x64
    }

    /// <summary>
    /// FindPatientDisplay = 1 through DisplayTxChart = 16.
    /// </summary>
    [Serializable]
    public enum WorkflowClientEventsOLD
    {
        FindPatientDisplay = 1,
        FindPatientReturnData,
        OpenPatient,
        OpenOperatory,
        OpenGrid,
        OpenMessageCenter,
        OpenMessageReturnData,
        OpenSendMessage,
        OpenSendMessageReturnData,
        SendMessageReturnData,
        OpenReport,
        DisplaySubgroupFind,
        DisplaySubgroupReturnData,
        DisplayScheduleAppointment,
        ScheduleAppointment,
        DisplayTxChart
    }

    namespace Workflows
    {
        /// <summary>
        /// Implicit numbering runs OpenPatient = 1 to OperatoryExit = 21; 22 is skipped, then
        /// TransactionExcludedFromDepositSlip = 23 and ApplianceCheckedIn = 24.
        /// </summary>
        [Serializable]
        public enum WorkflowLookup
        {
            OpenPatient = 1,
            CreateTxChartEntry,
            NewOperator,
            OpenTxChart,
            CreateContract,
            ContractChanged,
            ContractPaidInFull,
            NewPatient,
            ExtractionRequest,
            NeedsAppointment,
            AppointmentMade,
            AppointmentMissed,
            AppointmentCancelled,
            AppointmentChanged,
            AppointmentKept,
            AppointmentDeleted,
            EditTxChartEntry,
            OperatorySignIn,
            OperatorySeat,
            OperatoryCheckout,
            OperatoryExit,
            TransactionExcludedFromDepositSlip = 23,
            ApplianceCheckedIn = 24
        }

        /// <summary>
        /// Each StringValue holds an @-prefixed token except None, which holds "(None)"; None sits
        /// at 5, not 0, so default(WorkflowVariables) is PatientId.
        /// </summary>
        [Serializable]
        public enum WorkflowVariables
        {
            [Attributes.StringValue("@PatientId")]
            PatientId,
            [Attributes.StringValue("@AppointmentId")]
            AppointmentId,
            [Attributes.StringValue("@AppointmentProcedureId")]
            AppointmentProcedureId,
            [Attributes.StringValue("@NextAppointmentNumberOfWeeks")]
            NextAppointmentNumberOfWeeks,
            [Attributes.StringValue("@StatusId")]
            StatusId,
            [Attributes.StringValue("(None)")]
            None,
            [Attributes.StringValue("@ContractAdjustedAmount")]
            ContractAdjustedAmount,
            [Attributes.StringValue("@NextAppointmentNumberOfDays")]
            NextAppointmentNumberOfDays,
            [Attributes.StringValue("@ContractId")]
            ContractId,
            [Attributes.StringValue("@CorrespondenceHistoryId")]
            CorrespondenceHistoryId,
            [Attributes.StringValue("@CorrespondenceHistoryName")]
            CorrespondenceHistoryName,
            [Attributes.StringValue("@ContractAllocatedAmount")]
            ContractAllocatedAmount,
            [Attributes.StringValue("@ContractFirstContractFeeDate")]
            ContractFirstContractFeeDate,
            [Attributes.StringValue("@ContractAdjustmentAmount")]
            ContractAdjustmentAmount,
            [Attributes.StringValue("@ContractInitialFeeAmount")]
            ContractInitialFeeAmount,
            [Attributes.StringValue("@ContractPeriodFeeAmount")]
            ContractPeriodFeeAmount,
            [Attributes.StringValue("@ContractPeriodFeeCount")]
            ContractPeriodFeeCount,
            [Attributes.StringValue("@ContractRetentionFeeAmount")]
            ContractRetentionFeeAmount,
            [Attributes.StringValue("@Destination")]
            Destination
        }
    }

    /// <summary>
    /// ContinueWorkflowWithDictionary = 1 through ContinueWorkflowWithLong = 3.
    /// </summary>
    [Serializable]
    public enum WorkflowReturnsOLD
    {
        ContinueWorkflowWithDictionary = 1,
        ContinueWorkflowWithPAID,
        ContinueWorkflowWithLong
    }

    /// <summary>
    /// Daily is 0 and the default.
    /// </summary>
    public enum WorkflowTimeTriggerRecurrenceType
    {
        [Description("Daily")]
        Daily,

        [Description("Weekly")]
        Weekly,

        [Description("Bi-Weekly")]
        BiWeekly,

        [Description("Monthly")]
        Monthly,

        [Description("Bi-Monthly")]
        BiMonthly,

        [Description("Quarterly")]
        Quarterly,

        [Description("Semi-Anually")]
        SemiAnually,

        [Description("Annually")]
        Annually
    };

    /// <summary>
    /// OpenPatient = 1 through ExitPatientUndo = 16; each undo member directly follows its action,
    /// e.g. SignInPatient = 9, SignInPatientUndo = 10.
    /// </summary>
    [Serializable]
    public enum WorkflowsOLD
    {
        OpenPatient = 1,
        OpenOperatory,
        OpenGrid,
        OpenMessageCenter,
        OpenSendMessage,
        OpenReport,
        ScheduleAppointment,
        OpenTxChart,
        SignInPatient,
        SignInPatientUndo,
        SeatPatient,
        SeatPatientUndo,
        CheckOutPatient,
        CheckOutPatientUndo,
        ExitPatient,
        ExitPatientUndo
    }
}
