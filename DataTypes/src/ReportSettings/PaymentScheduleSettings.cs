/*
 * Holds options for a payment schedule report that can be narrowed to one contract or to one
 * subgroup, but not both. Choosing a positive contract id clears the subgroup fields. A
 * notification for a positive subgroup id clears the contract fields. For report id 216, the file
 * name also follows the letterhead flag.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
    /// <summary>
    /// Report Id # 216
    /// </summary>
    [DataContract, Serializable]
    public class PaymentScheduleSettings : ReportSettings
    {
        #region Vars

        [DataMember] protected bool _usePatientOfficeAddress;
        [DataMember] protected int _contractId;
        [DataMember] protected string _contractDescr;
        [DataMember] protected bool _isLetterHead;
        #endregion
        #region Properties

        public PaymentScheduleSettings()
        {
        }

        /// <summary>
        /// The contract is reset before the base notification runs, so listeners hear about the
        /// contract change first. Clearing ContractId to 0 leaves the subgroup alone, so the two
        /// rules cannot loop. Example: with ContractId 5, a positive SubgroupId notification sets
        /// ContractId to 0 and ContractDescr to "".
        /// </summary>
        protected override void NotifyPropertyChanged(string propertyName)
        {
            //Force contractId to change to 0, if subgroupId > 0;
            if (propertyName == "SubgroupId" && this.SubgroupId > 0)
            {
                ContractId = 0;
                ContractDescr = "";
            }
            base.NotifyPropertyChanged(propertyName);
        }

        public bool UsePatientOfficeAddress
        {
            get
            {
                return _usePatientOfficeAddress;
            }
            set
            {
                if (value != _usePatientOfficeAddress)
                {
                    _usePatientOfficeAddress = value;
                    NotifyPropertyChanged("UsePatientOfficeAddress");
                }
            }
        }

        /// <summary>
        /// Counts as unfiltered only when neither a contract nor a subgroup is chosen; a negative
        /// id still counts as a filter.
        /// </summary>
        public override bool IsUnfiltered()
        {
            return this.ContractId == 0 && this.SubgroupId == 0;
        }

        public int ContractId
        {
            get
            {
                return _contractId;
            }
            set
            {
                if (value != _contractId)
                {
                    // The field changes first. The override reacts only to a positive SubgroupId,
                    // so clearing the subgroup to 0 here does not reset the contract just chosen.
                    _contractId = value;

                    //ChangeSubgroupId to 0, if contractId > 0;
                    if (_contractId > 0)
                    {
                        this.SubgroupId = 0;
                        this.SubgroupName = "";
                        this.SubgroupResponses = new Dictionary<int, string>();
                    }
                    NotifyPropertyChanged("ContractId");
                }
            }
        }

        public string ContractDescr
        {
            get
            {
                return _contractDescr;
            }
            set
            {
                if (value != _contractDescr)
                {
                    _contractDescr = value;
                    NotifyPropertyChanged("ContractDescr");
                }
            }
        }

        public bool IsLetterHead
        {
            get
            {
                return this._isLetterHead;
            }
            set
            {
                if (value != _isLetterHead)
                {
                    this._isLetterHead = value;
                    NotifyPropertyChanged("IsLetterHead");
                    // Passes the current name so that, for report ids other than 216, the name
                    // stays as it is.
                    this.SetReportFileName(this.ReportFileName);
                }
            }
        }

        #endregion Properties
        #region Overriden Methods

        public override void SetReportFileName(string reportFileName)
        {
            // Example: ReportId 216 gives the letterhead file when the flag is on and the plain
            // file when it is off. Any other id takes reportFileName as given, even null.
            if (this._isLetterHead && this.ReportId == 216)
                this.ReportFileName = "PaymentSchedule-LetterHead.rdlx";
            else if (this.ReportId == 216)
                this.ReportFileName = "PaymentSchedule.rdlx";
            else this.ReportFileName = reportFileName;
        }


        #endregion
    }



}
