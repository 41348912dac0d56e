/*
 * Settings for a widget that shows rows from a subgroup: which subgroup and its responses, which
 * output table, which columns with their headers, which column acts as a link and what the link
 * does, and how rows are ordered. A constructor taking a DefaultSubgroupWidgetType fills a
 * ready-made column set for known call-list types. Most serialized state is on the protected
 * fields, so a data-contract serializer writes them directly, bypassing the property setters and
 * their notifications; ExcludeColumnHeaders is the exception and is serialized through its
 * property. ChangeSubgroup swaps subgroup id, name and responses while raising a controlled set of
 * change events.
 */
using System;
using System.Collections.Generic;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.WidgetSettings
{
    public class SubgroupWidgetSettings : WidgetSettings
    {
        /// <summary>
        /// The widgetId constructors set the output table to 1 or 2, while the parameterless
        /// constructor leaves it at 0.
        /// </summary>
        [DataMember]
        protected int _outputTableId;
        [DataMember]
        protected int _subgroupId;
        [DataMember]
        protected string _subgroupName;
        /// <summary>
        /// Responses keyed by an int id; null unless supplied by a caller or preset by the
        /// upcoming-appointments default.
        /// </summary>
        [DataMember]
        protected Dictionary<int, string> _subgroupResponses;

        /// <summary>
        /// Private and not a DataMember itself; its value is serialized through the
        /// ExcludeColumnHeaders property instead.
        /// </summary>
        private bool _excludeColumnHeaders;
        /// <summary>
        /// Column map from data field name to header text, for example "paFullName" to "Patient
        /// Full Name"; null when no default type matched.
        /// </summary>
        [DataMember]
        protected Dictionary<string, string> _fields;
        /// <summary>
        /// Each default set picks "paFullName" as the link column, which is also a key in that
        /// set's column map; nothing here enforces that pairing for values set later.
        /// </summary>
        [DataMember]
        protected string _linkField;
        [DataMember]
        protected SubgroupLinkAction _linkAction;
        /// <summary>
        /// No constructor sets the order field or direction, so ordering starts with a null field
        /// and IsOrderDescending false.
        /// </summary>
        [DataMember]
        protected string _orderField;
        [DataMember]
        protected bool _isOrderDescending;

        /// <summary>
        /// Leaves every field at its type default, including an output table id of 0 and null maps;
        /// no link action is assigned.
        /// </summary>
        public SubgroupWidgetSettings() { }

        /// <summary>
        /// Starts from output table 1 and no link action; the typed constructor builds on this.
        /// </summary>
        public SubgroupWidgetSettings(string widgetId) : base(widgetId)
        {
            _outputTableId = 1;
            _linkAction = SubgroupLinkAction.None;
        }

        /// <summary>
        /// Chains to the widgetId constructor, then takes the subgroup id from the enum's numeric
        /// value and the name from its description text. The if-chain below picks a column set by
        /// groups of types; a type matched by none keeps table 1, no link action, and null columns
        /// and link field. For example, CallListRecall gets table 1, four columns and no link
        /// action, while CallListUpcomingAxsRequests gets the same table with the OpenTxHub link
        /// action.
        /// </summary>
        public SubgroupWidgetSettings(string widgetId, DefaultSubgroupWidgetType defaultType)
            : this(widgetId)
        {
            _subgroupId = (int)defaultType;
            _subgroupName = defaultType.ToDescriptionString();

            // Broken-appointment and delinquency lists share a six-column set with
            // responsible-party contact and contract balance columns, and the name link opens the
            // patient.
            if (defaultType == DefaultSubgroupWidgetType.CallListBrokenAppointments || defaultType == DefaultSubgroupWidgetType.CallListContractDelinquencyInformationOnly)
            {
                _outputTableId = 1; //Patient Info Table 
                _fields = new Dictionary<string, string>
                              {
                                  {"apTime", "Appointment Time"},
                                  {"paFullName","Patient Full Name"},
                                  {"rpFullName","ResParty Full Name"},
                                  {"rpPhone", "ResParty Phone"},
                                  {"coAmountDue", "Contract Amount Due"},
                                  {"coDaysPastDue", "Contract Days Past Due"},
                              };
                _linkField = "paFullName";
                _linkAction = SubgroupLinkAction.OpenPatient;
            }
            else if (defaultType == DefaultSubgroupWidgetType.CallListCompletedAxsRequests || defaultType == DefaultSubgroupWidgetType.CallListUpcomingAxsRequests)
            {
                // Completed and upcoming AXS request lists show the procedure code, and the name
                // link uses OpenTxHub rather than OpenPatient.
                _outputTableId = 1; //Patient Info Table 
                _fields = new Dictionary<string, string>
                              {
                                  {"apTime", "Appointment Time"},
                                  {"paFullName","Patient Full Name"},
                                  {"paPrimaryCode","Patient Primary Code"},
                                  {"prCode", "Procedure Code"}
                              };
                _linkField = "paFullName";
                _linkAction = SubgroupLinkAction.OpenTxHub;
            }
            else if (defaultType == DefaultSubgroupWidgetType.CallListClaimTypes)
            {
                _outputTableId = 1; //Patient Info Table 
                _fields = new Dictionary<string, string>
                              {
                                  {"paFullName","Patient Full Name"},
                                  {"paPrimaryCode","Patient Primary Code"},
                                  {"paPhone", "Patient Phone Number"},
                                  {"lapDate", "Appointment Last Kept Date" }
                              };
                _linkField = "paFullName";
                _linkAction = SubgroupLinkAction.None;
            }
            else if (defaultType == DefaultSubgroupWidgetType.CallListPatientCallbackInformation)
            {
                // Same four columns as the claim-types branch; each construction builds a new
                // dictionary, so editing one widget's map does not change another's.
                _outputTableId = 1; //Patient Info Table 
                _fields = new Dictionary<string, string>
                              {
                                  {"paFullName","Patient Full Name"},
                                  {"paPrimaryCode","Patient Primary Code"},
                                  {"paPhone", "Patient Phone Number"},
                                  {"lapDate", "Appointment Last Kept Date" }
                              };
                _linkField = "paFullName";
                _linkAction = SubgroupLinkAction.None;
            }
            else if (defaultType == DefaultSubgroupWidgetType.CallListPatientBirthdays)
            {
                // Birthday lists add the nickname and birthdate columns to the usual name and
                // code.
                _outputTableId = 1; //Patient Info Table 
                _fields = new Dictionary<string, string>
                              {
                                  {"apTime", "Appointment Time"},
                                  {"paFullName","Patient Full Name"},
                                  {"paNickName","Patient Nick Name"},
                                  {"paPrimaryCode","Patient Primary Code"},
                                  {"paBirthDate", "Patient Birthdate" }
                              };
                _linkField = "paFullName";
                _linkAction = SubgroupLinkAction.None;
            }
            else if (defaultType == DefaultSubgroupWidgetType.CallListInsuranceVerificationReport ||
                     defaultType == DefaultSubgroupWidgetType.CallListPastInsuranceVerificationReport ||
                     defaultType == DefaultSubgroupWidgetType.CallListUpcomingPatientAppointments)
            {
                // The only group that reads from output table 2; it adds appointment length to the
                // columns.
                _outputTableId = 2; //Appointment Info
                _fields = new Dictionary<string, string>
                              {
                                  {"apTime", "Appointment Time"},
                                  {"paFullName","Patient Full Name"},
                                  {"paPrimaryCode","Patient Primary Code"},
                                  {"prCode", "Procedure Code"},
                                  {"apLength", "Appointment Length"},

                              };
                _linkField = "paFullName";
                _linkAction = SubgroupLinkAction.None;
                // Only the upcoming-appointments type gets a preset response. The date string is
                // taken once, at construction, in the current culture's short date format, so a
                // widget keeps its creation day's date unless the responses are replaced.
                if (defaultType == DefaultSubgroupWidgetType.CallListUpcomingPatientAppointments)
                {
                    _subgroupResponses = new Dictionary<int, string>() { { 288, DateTime.Now.ToShortDateString() } }; //Appointment Date equal to today
                }
            }
            else if (defaultType == DefaultSubgroupWidgetType.CallListHomecare_Text)
            {
                // The homecare list shows email addresses for both the patient and the responsible
                // party.
                _outputTableId = 1; //Patient Info Table 
                _fields = new Dictionary<string, string>
                              {
                                  {"apTime", "Appointment Time"},
                                  {"prCode","Procedure Code"},
                                  {"paFullName","Patient Full Name"},
                                  {"paEmail", "Patient Email Address"},
                                  { "rpFullName", "ResParty Full Name" },
                                  {"rpEmail", "ResParty Email"},

                              };
                _linkField = "paFullName";
                _linkAction = SubgroupLinkAction.None;
            }
            else if (defaultType == DefaultSubgroupWidgetType.CallListLostPatients ||
                     defaultType == DefaultSubgroupWidgetType.CallListFuturePatients ||
                     defaultType == DefaultSubgroupWidgetType.CallListLapsedPatients ||
                     defaultType == DefaultSubgroupWidgetType.CallListRecall)
            {
                // Lost, future, lapsed and recall lists share a phone-and-appointment-date column
                // set.
                _outputTableId = 1; //Patient Info Table 
                _fields = new Dictionary<string, string>
                              {
                                  {"paFullName","Patient Full Name"},
                                  {"paPrimaryCode","Patient Primary Code"},
                                  {"paPhone", "Patient Phone Number"},
                                  {"apDate", "Appointment Date"}
                              };
                _linkField = "paFullName"; 
                _linkAction = SubgroupLinkAction.None;
            }
        }

        /// <summary>
        /// Like most setters here, this raises its change event only when the value actually
        /// differs.
        /// </summary>
        public int OutputTableId
        {
            get { return _outputTableId; }
            set
            {
                if (value != _outputTableId)
                {
                    _outputTableId = value;
                    NotifyPropertyChanged("OutputTableId");
                }
            }
        }

        public int SubgroupId
        {
            get { return _subgroupId; }
            set
            {
                if (value != _subgroupId)
                {
                    _subgroupId = value;
                    NotifyPropertyChanged("SubgroupId");
                }
            }
        }

        /// <summary>
        /// String inequality compares text, so assigning an equal name held in a different string
        /// instance raises nothing.
        /// </summary>
        public string SubgroupName
        {
            get { return _subgroupName; }
            set
            {
                if (value != _subgroupName)
                {
                    _subgroupName = value;
                    NotifyPropertyChanged("SubgroupName");
                }
            }
        }

        /// <summary>
        /// Dictionary inequality compares references, so editing the current dictionary in place
        /// and assigning it back raises no event; only a different instance does.
        /// </summary>
        public Dictionary<int, string> SubgroupResponses
        {
            get { return _subgroupResponses; }
            set
            {
                if (value != _subgroupResponses)
                {
                    _subgroupResponses = value;
                    NotifyPropertyChanged("SubgroupResponses");
                }
            }
        }

        /// <summary>
        /// Unlike the other properties here, this one is a DataMember and always raises its event,
        /// even when the value is unchanged.
        /// </summary>
        [DataMember]
        public bool ExcludeColumnHeaders
        {
            get { return _excludeColumnHeaders; }
            set
            {
                _excludeColumnHeaders = value;
                NotifyPropertyChanged("ExcludeColumnHeaders");
            }
        }

        /// <summary>
        /// Uses the same reference comparison as SubgroupResponses; see SetFieldsWithoutNotify for
        /// replacing the map silently.
        /// </summary>
        public Dictionary<string, string> Fields
        {
            get { return _fields; }
            set
            {
                if (value != _fields)
                {
                    _fields = value;
                    NotifyPropertyChanged("Fields");
                }
            }
        }

        public string LinkField
        {
            get { return _linkField; }
            set
            {
                if (value != _linkField)
                {
                    _linkField = value;
                    NotifyPropertyChanged("LinkField");
                }
            }
        }

        public SubgroupLinkAction LinkAction
        {
            get { return _linkAction; }
            set
            {
                if (value != _linkAction)
                {
                    _linkAction = value;
                    NotifyPropertyChanged("LinkAction");
                }
            }
        }

        public string OrderField
        {
            get { return _orderField; }
            set 
            {
                if (value != _orderField)
                {
                    _orderField = value;
                    NotifyPropertyChanged("OrderField");
                }
            }
        }

        public bool IsOrderDescending
        {
            get { return _isOrderDescending; }
            set 
            {
                if (value != _isOrderDescending)
                {
                    _isOrderDescending = value;
                    NotifyPropertyChanged("IsOrderDescending");
                }
            }
        }

        /// <summary>
        /// Replaces the column map without raising "Fields", so listeners to that property are not
        /// told the map changed.
        /// </summary>
        public void SetFieldsWithoutNotify(Dictionary<string, string> fields)
        {
            _fields = fields;
        }

        /// <summary>
        /// Updates the name first, raising "SubgroupName" only if the text differs, then handles id
        /// and responses together. Example: with current id 5, a call with id 7 raises
        /// "SubgroupName" if changed and "SubgroupId", but never "SubgroupResponses".
        /// </summary>
        public void ChangeSubgroup(int subgroupId, string subgroupName, Dictionary<int, string> subgroupResponses)
        {
            SubgroupName = subgroupName;

            // On a new id, responses are stored silently before the id is raised, so a listener
            // reacting to "SubgroupId" already reads the new responses.
            if (_subgroupId != subgroupId)
            {
                _subgroupResponses = subgroupResponses;
                SubgroupId = subgroupId;
            }
            else
            {
                // With the same id, responses go through the setter, which raises its event only
                // when a different dictionary instance is passed.
                SubgroupResponses = subgroupResponses;
            }
        }
    }
}
