using System;
#if REPORTS
#else
#endif
using System.Collections.Generic;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;
using System.Globalization;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract]
    public class ReferralsSettings : DoctorOfficeSettings
    {
        #region Variables

        [DataMember]
        protected DateTime _startDate;

        [DataMember]
        protected DateTime _startDate2;

        [DataMember]
        protected int _officeId;

        [DataMember]
        protected int _orthodontistId;

        [DataMember]
        protected bool _isLastMonth;

        [DataMember]
        protected bool _isPreviousMonth;

        [DataMember]
        protected bool _isMonthToDate;

        [DataMember]
        protected bool _isLastMonthToDate;

        [DataMember]
        protected bool _isLastYear;

        [DataMember]
        protected bool _isPreviousYear;

        [DataMember]
        protected bool _isYearToDate;

        [DataMember]
        protected bool _isLastYearToDate;

        [DataMember]
        protected bool _isAll;

        [DataMember]
        protected DateTime _endDate;

        [DataMember]
        protected DateTime _endDate2;

        [DataMember]
        public string _referralReportType;

        [DataMember]
        ReferralReportTypeEnum _referralReportType2;

        [DataMember]
        bool _isGroupByPractice;

        [DataMember]
        protected int _professionalId;

        [DataMember]
        protected List<int> _referralType;

        [DataMember]
        protected ReferralDateFilterType _dateFilter;
        #endregion

        #region Conceptualizers

        public ReferralsSettings()
        {
            _startDate = DateTime.Now;
            _endDate = DateTime.Now;
            _referralReportType2 = ReferralReportTypeEnum.Detail;
            _referralType = new List<int> { 1, 2, 3 };
            _isGroupByPractice = false;
            _dateFilter = ReferralDateFilterType.EntryDate;
        }
        #endregion

        #region Accessors/Mutators
        public DateTime StartDate
        {
            get { return _startDate; }

            set
            {
                if (value != _startDate)
                {
                    _startDate = value;
                    NotifyPropertyChanged("StartDate");
                }
            }
        }

        public DateTime StartDate2
        {
            get { if (_startDate2 == DateTime.MinValue) { IsPreviousMonth = true; } return _startDate2; }
            set
            {
                if (value != _startDate2)
                {
                    _startDate2 = value;
                    NotifyPropertyChanged("StartDate2");
                }
            }
        }

        public int OfficeId
        {
            get { return _officeId; }

            set
            {
                if (value != _officeId)
                {
                    _officeId = value;
                    NotifyPropertyChanged("OfficeId");
                }
            }
        }

        public int OrthodontistId
        {
            get { return _orthodontistId; }

            set
            {
                if (value != _orthodontistId)
                {
                    _orthodontistId = value;
                    NotifyPropertyChanged("OrthodontistId");
                }
            }
        }


        public bool IsLastMonth
        {
            get
            {
                if (_isLastMonth)
                {
                    StartDate = Convert.ToDateTime((DateTime.Now.AddMonths(-1).Month) + "/01/" + (DateTime.Now.AddMonths(-1).Year), CultureInfo.GetCultureInfo("en-US"));
                    EndDate = Convert.ToDateTime((DateTime.Now.Month) + "/01/" + DateTime.Now.Year, CultureInfo.GetCultureInfo("en-US")).AddDays(-1);
                }
                return _isLastMonth;
            }
            set
            {
                if (value != _isLastMonth)
                {
                    _isLastMonth = value;
                    if (_isLastMonth)
                    {
                        StartDate = Convert.ToDateTime((DateTime.Now.AddMonths(-1).Month) + "/01/" + (DateTime.Now.AddMonths(-1).Year), CultureInfo.GetCultureInfo("en-US"));
                        EndDate = Convert.ToDateTime((DateTime.Now.Month) + "/01/" + DateTime.Now.Year, CultureInfo.GetCultureInfo("en-US")).AddDays(-1);
                        IsMonthToDate = false;
                        IsYearToDate = false;
                        IsLastYear = false;
                        IsAll = false;
                    }
                    NotifyPropertyChanged("IsLastMonth");
                }
            }
        }

        public bool IsPreviousMonth
        {
            get
            {
                if (_isPreviousMonth)
                {
                    StartDate2 = Convert.ToDateTime((DateTime.Now.AddMonths(-2).Month) + "/01/" + (DateTime.Now.AddMonths(-2).Year), CultureInfo.GetCultureInfo("en-US"));
                    EndDate2 = Convert.ToDateTime((DateTime.Now.AddMonths(-1).Month) + "/01/" + (DateTime.Now.AddMonths(-1).Year), CultureInfo.GetCultureInfo("en-US")).AddDays(-1);
                }
                return _isPreviousMonth;
            }
            set
            {
                if (value != _isPreviousMonth)
                {
                    _isPreviousMonth = value;
                    if (_isPreviousMonth)
                    {
                        StartDate2 = Convert.ToDateTime((DateTime.Now.AddMonths(-2).Month) + "/01/" + (DateTime.Now.AddMonths(-2).Year), CultureInfo.GetCultureInfo("en-US"));
                        EndDate2 = Convert.ToDateTime((DateTime.Now.AddMonths(-1).Month) + "/01/" + (DateTime.Now.AddMonths(-1).Year), CultureInfo.GetCultureInfo("en-US")).AddDays(-1);
                        IsLastMonthToDate = false;
                        IsLastYearToDate = false;
                        IsPreviousYear = false;
                        IsAll = false;
                    }
                    NotifyPropertyChanged("IsPreviousMonth");
                }
            }
        }

        public bool IsMonthToDate
        {
            get
            {
                if (_isMonthToDate)
                {
                    StartDate = Convert.ToDateTime((DateTime.Now.Month) + "/01/" + DateTime.Now.Year, CultureInfo.GetCultureInfo("en-US"));
                    EndDate = DateTime.Now;
                }
                return _isMonthToDate;
            }
            set
            {
                if (value != _isMonthToDate)
                {
                    _isMonthToDate = value;
                    if (_isMonthToDate)
                    {
                        StartDate = Convert.ToDateTime((DateTime.Now.Month) + "/01/" + DateTime.Now.Year, CultureInfo.GetCultureInfo("en-US"));
                        EndDate = DateTime.Now;
                        IsLastMonth = false;
                        IsYearToDate = false;
                        IsLastYear = false;
                        IsAll = false;
                    }
                    NotifyPropertyChanged("IsMonthToDate");
                }
            }
        }

        public bool IsLastMonthToDate
        {
            get
            {
                if (_isLastMonthToDate)
                {
                    StartDate2 = Convert.ToDateTime((DateTime.Now.AddMonths(-1).Month) + "/01/" + (DateTime.Now.AddMonths(-1).Year), CultureInfo.GetCultureInfo("en-US"));
                    EndDate2 = DateTime.Now.AddMonths(-1);
                }
                return _isLastMonthToDate;
            }
            set
            {
                if (value != _isLastMonthToDate)
                {
                    _isLastMonthToDate = value;
                    if (_isLastMonthToDate)
                    {
                        StartDate2 = Convert.ToDateTime((DateTime.Now.AddMonths(-1).Month) + "/01/" + (DateTime.Now.AddMonths(-1).Year), CultureInfo.GetCultureInfo("en-US"));
                        EndDate2 = DateTime.Now.AddMonths(-1);
                        IsPreviousMonth = false;
                        IsLastYearToDate = false;
                        IsPreviousYear = false;
                        IsAll = false;
                    }

                    NotifyPropertyChanged("IsLastMonthToDate");
                }
            }
        }

        public bool IsLastYear
        {
            get
            {
                if (_isLastYear)
                {
                    StartDate = Convert.ToDateTime("01/01/" + (DateTime.Now.Year - 1), CultureInfo.GetCultureInfo("en-US"));
                    EndDate = Convert.ToDateTime("12/31/" + (DateTime.Now.Year - 1), CultureInfo.GetCultureInfo("en-US"));
                }
                return _isLastYear;
            }
            set
            {
                if (value != _isLastYear)
                {
                    _isLastYear = value;
                    if (_isLastYear)
                    {
                        StartDate = Convert.ToDateTime("01/01/" + (DateTime.Now.Year - 1), CultureInfo.GetCultureInfo("en-US"));
                        EndDate = Convert.ToDateTime("12/31/" + (DateTime.Now.Year - 1), CultureInfo.GetCultureInfo("en-US"));
                        IsLastMonth = false;
                        IsMonthToDate = false;
                        IsYearToDate = false;
                        IsAll = false;
                    }

                    NotifyPropertyChanged("IsLastYear");
                }
            }
        }

        public bool IsPreviousYear
        {
            get
            {
                if (_isPreviousYear)
                {
                    StartDate2 = Convert.ToDateTime("01/01/" + (DateTime.Now.Year - 2), CultureInfo.GetCultureInfo("en-US"));
                    EndDate2 = Convert.ToDateTime("12/31/" + (DateTime.Now.Year - 2), CultureInfo.GetCultureInfo("en-US"));
                }
                return _isPreviousYear;
            }
            set
            {
                if (value != _isPreviousYear)
                {
                    _isPreviousYear = value;
                    if (_isPreviousYear)
                    {
                        StartDate2 = Convert.ToDateTime("01/01/" + (DateTime.Now.Year - 2), CultureInfo.GetCultureInfo("en-US"));
                        EndDate2 = Convert.ToDateTime("12/31/" + (DateTime.Now.Year - 2), CultureInfo.GetCultureInfo("en-US"));
                        IsPreviousMonth = false;
                        IsLastMonthToDate = false;
                        IsLastYearToDate = false;
                        IsAll = false;
                    }

                    NotifyPropertyChanged("IsPreviousYear");
                }
            }
        }

        public bool IsYearToDate
        {
            get
            {
                if (_isYearToDate)
                {
                    StartDate = Convert.ToDateTime("01/01/" + DateTime.Now.Year, CultureInfo.GetCultureInfo("en-US"));
                    EndDate = DateTime.Now;
                }
                return _isYearToDate;
            }
            set
            {
                if (value != _isYearToDate)
                {
                    _isYearToDate = value;
                    if (_isYearToDate)
                    {
                        StartDate = Convert.ToDateTime("01/01/" + DateTime.Now.Year, CultureInfo.GetCultureInfo("en-US"));
                        EndDate = DateTime.Now;
                        IsLastMonth = false;
                        IsMonthToDate = false;
                        IsLastYear = false;
                        IsAll = false;
                    }

                    NotifyPropertyChanged("IsYearToDate");
                }
            }
        }

        public bool IsLastYearToDate
        {
            get
            {
                if (_isLastYearToDate)
                {
                    StartDate2 = Convert.ToDateTime("01/01/" + DateTime.Now.AddYears(-1).Year, CultureInfo.GetCultureInfo("en-US"));
                    EndDate2 = DateTime.Now.AddYears(-1);
                }
                return _isLastYearToDate;
            }
            set
            {
                if (value != _isLastYearToDate)
                {
                    _isLastYearToDate = value;
                    if (_isLastYearToDate)
                    {
                        StartDate2 = Convert.ToDateTime("01/01/" + DateTime.Now.AddYears(-1).Year, CultureInfo.GetCultureInfo("en-US"));
                        EndDate2 = DateTime.Now.AddYears(-1);
                        IsPreviousMonth = false;
                        IsLastMonthToDate = false;
                        IsPreviousYear = false;
                        IsAll = false;
                    }
                    NotifyPropertyChanged("IsLastYearToDate");
                }
            }
        }

        public bool IsAll
        {
            get
            {
                if (_isAll)
                {
                    StartDate = new DateTime(1900, 1, 1);
                    EndDate = DateTime.MaxValue;
                }
                return _isAll;
            }
            set
            {
                if (value != _isAll)
                {
                    _isAll = value;
                    if (_isAll)
                    {
                        StartDate = new DateTime(1900, 1, 1);
                        EndDate = DateTime.MaxValue;
                        IsLastMonth = false;
                        IsMonthToDate = false;
                        IsLastYear = false;
                        IsYearToDate = false;
                    }
                    NotifyPropertyChanged("IsAll");
                }
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }

            set
            {
                if (value != _endDate)
                {
                    _endDate = value;
                    NotifyPropertyChanged("EndDate");
                }
            }
        }

        public DateTime EndDate2
        {
            get
            {
                if (_endDate2 == DateTime.MinValue)
                {
                    IsPreviousMonth = true;
                }
                return _endDate2;
            }

            set
            {
                if (value != _endDate2)
                {
                    _endDate2 = value;
                    NotifyPropertyChanged("EndDate2");
                }
            }
        }

        public string ReferralReportType
        {
            get { return _referralReportType; }
            set
            {
                if (value != _referralReportType)
                {
                    _referralReportType = value;
                    NotifyPropertyChanged("referralReportType");
                    SetReportFileName(null);
                }
            }
        }

        public ReferralReportTypeEnum ReferralReportType2 
        {
            get { return _referralReportType2; }
            set
            {
                if (value != _referralReportType2)
                {
                    _referralReportType2 = value;
                    NotifyPropertyChanged("ReferralReportType2");
                    SetReportFileName(null);
                }
            }
        }

        public bool IsGroupByPractice
        {
            get { return _isGroupByPractice; }
            set
            {
                if (value != _isGroupByPractice)
                {
                    _isGroupByPractice = value;
                    NotifyPropertyChanged("IsGroupByPractice");
                    SetReportFileName(null);
                }
            }
        }

        public int ProfessionalId
        {
            get { return _professionalId; }

            set
            {
                if (value != _professionalId)
                {
                    _professionalId = value;
                    NotifyPropertyChanged("ProfessionalId");
                }
            }
        }

        public List<Int32> ReferralType
        {
            get
            {
                return _referralType;
            }

            set
            {
                if (value != (_referralType))
                {
                    _referralType = value;
                    NotifyPropertyChanged("RefferalType");
                }
            }
        }

        public ReferralDateFilterType DateFilter
        {
            get
            {
                return _dateFilter;
            }

            set
            {
                if (value != (_dateFilter))
                {
                    _dateFilter = value;
                    NotifyPropertyChanged("DateFilter");
                }
            }
        }

        #endregion

        #region Methods

        public override void SetReportFileName(string reportFileName)
        {
            switch (ReferralReportType2)
            {
                case ReferralReportTypeEnum.Dual:
                    if (_isGroupByPractice)
                        ReportFileName = "Referrals-Summary-DualDates-ByPractice.rdlx";
                    else ReportFileName = "Referrals-Summary-DualDates.rdlx";
                    break;
                case ReferralReportTypeEnum.Single:
                    if (_isGroupByPractice)
                        ReportFileName = "Referrals-Summary-ByPractice.rdlx";
                    else ReportFileName = "Referrals-Summary.rdlx";
                    break;
                case ReferralReportTypeEnum.Detail:
                    if (_isGroupByPractice)
                        ReportFileName = "Referrals-ByPractice.rdlx";
                    else ReportFileName = "Referrals.rdlx";
                    break;
                default:
                    ReportFileName = "Referrals.rdlx";
                    break;
            }
        }
        #endregion
    }
}
