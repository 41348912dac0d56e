/*
 * Combines an account record from the local data model with the account and responsible records
 * fetched from OrthoBanc, and turns them into display strings for data binding. The computed
 * properties read the three backing fields on every get and cache nothing. Setting AccountFromEdge
 * or ResponsibleFromOrthoBanc raises PropertyChanged for each derived property that reads it, so a
 * bound view refreshes. AccountFromOrthoBanc raises only its own name, because no computed
 * property here reads it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Dorvolor.Client.Integrations.OrthoBanc.Accounts;
using Dorvolor.Client.Integrations.OrthoBanc.Responsibles;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;

namespace Dorvolor.Client.Integrations.OrthoBanc
{
    public class OrthoBancAccountWrapper : INotifyPropertyChanged
    {
        private OrthoBancAccount _accountFromEdge;
        private AccountResult _accountFromOrthoBanc;
        private ResponsibleResult _responsibleFromOrthoBanc;

        public OrthoBancAccount AccountFromEdge
        {
            get { return _accountFromEdge; }
            set
            {
                // Any new computed property that reads AccountFromEdge must be added to this list,
                // or bound views keep showing its old value.
                _accountFromEdge = value;
                RaisePropertyChanged("AccountFromEdge");
                RaisePropertyChanged("CreditCheckStatus");
                RaisePropertyChanged("ContractBalance");
                RaisePropertyChanged("ContractDescription");
                RaisePropertyChanged("IsTranzactionAccountLinked");
            }
        }

        public AccountResult AccountFromOrthoBanc
        {
            get { return _accountFromOrthoBanc; }
            set
            {
                _accountFromOrthoBanc = value;
                RaisePropertyChanged("AccountFromOrthoBanc");
            }
        }

        public string CreditCheckStatus
        {
            get
            {
                // Takes the later of the responsible's credit score date and the local last-check
                // date, with DateTime.MinValue standing for a missing record or a null date. For
                // example, if there is no responsible and the local date is set, the local date
                // wins.
                var fromResponsible = ResponsibleFromOrthoBanc != null ? ResponsibleFromOrthoBanc.CreditScoreDate : DateTime.MinValue;
                var linked = AccountFromEdge != null ? AccountFromEdge.LastCreditCheckDate ?? DateTime.MinValue : DateTime.MinValue;
                var mostRecent = fromResponsible > linked ? fromResponsible : linked;

                // MinValue here means neither side had a date. Any other value is formatted with
                // the current culture's short date pattern.
                if (mostRecent != DateTime.MinValue)
                    return mostRecent.ToShortDateString();
                else
                    return "Never requested.";
            }
        }

        public string OrthoBancResponsibleAddress
        {
            get
            {
                if (ResponsibleFromOrthoBanc == null)
                    return string.Empty;
                else
                {
                    // Each part is trimmed and gets its own separator only when it is non-blank,
                    // so blank parts leave no stray commas. For example, Address "A", blank
                    // Address2, City "C", State "S" and Zip "Z" give "A, C, S Z".
                    var add1  = !string.IsNullOrWhiteSpace(ResponsibleFromOrthoBanc.Address) ? ResponsibleFromOrthoBanc.Address.Trim() + ", " : string.Empty;
                    var add2  = !string.IsNullOrWhiteSpace(ResponsibleFromOrthoBanc.Address2) ? ResponsibleFromOrthoBanc.Address2.Trim() + ", " : string.Empty;
                    var city  = !string.IsNullOrWhiteSpace(ResponsibleFromOrthoBanc.City) ? ResponsibleFromOrthoBanc.City.Trim() + ", " : string.Empty;
                    var state = !string.IsNullOrWhiteSpace(ResponsibleFromOrthoBanc.State) ? ResponsibleFromOrthoBanc.State.Trim() + " " : string.Empty;
                    var zip   = !string.IsNullOrWhiteSpace(ResponsibleFromOrthoBanc.Zip) ? ResponsibleFromOrthoBanc.Zip.Trim() : string.Empty;
                    return add1 + add2 + city + state + zip;
                }
            }
        }

        public string OrthoBancResponsibleFullName
        {
            get
            {
                if (ResponsibleFromOrthoBanc == null)
                    return string.Empty;
                else
                {
                    // Uses the same pattern as the address: First "F", a blank middle initial and
                    // Last "L" give "F L".
                    var first  = !string.IsNullOrWhiteSpace(ResponsibleFromOrthoBanc.FirstName) ? ResponsibleFromOrthoBanc.FirstName.Trim() + " " : string.Empty;
                    var middle = !string.IsNullOrWhiteSpace(ResponsibleFromOrthoBanc.MiddleInitial) ? ResponsibleFromOrthoBanc.MiddleInitial.Trim() + " " : string.Empty;
                    var last  =  !string.IsNullOrWhiteSpace(ResponsibleFromOrthoBanc.LastName) ? ResponsibleFromOrthoBanc.LastName.Trim() : string.Empty;
                    return first + middle + last;
                }
            }
        }

        public ResponsibleResult ResponsibleFromOrthoBanc
        {
            get { return _responsibleFromOrthoBanc; }
            set
            {
                // ResponsibleStatus, CreditCheckStatus and both OrthoBanc display strings read
                // this field, so each one is announced again.
                _responsibleFromOrthoBanc = value;
                RaisePropertyChanged("ResponsibleFromOrthoBanc");
                RaisePropertyChanged("ResponsibleStatus");
                RaisePropertyChanged("CreditCheckStatus");
                RaisePropertyChanged("OrthoBancResponsibleAddress");
                RaisePropertyChanged("OrthoBancResponsibleFullName");
            }
        }

        public string ResponsibleStatus
        {
            get
            {
                // A missing responsible or a blank Enable counts as 'A'. Otherwise only the first
                // character of Enable is used, so "H" maps to Hold. The match is case-sensitive,
                // and an unmapped character such as 'h' shows as Active.
                return GetStatusValue(ResponsibleFromOrthoBanc == null || string.IsNullOrWhiteSpace(ResponsibleFromOrthoBanc.Enable)
                    ? 'A'
                    : ResponsibleFromOrthoBanc.Enable.First());
            }
        }

        public string ContractBalance
        {
            get
            {
                // Both contract properties need a ContractId. Without one they show this
                // placeholder rather than a zero balance or an empty description.
                if (AccountFromEdge == null || !AccountFromEdge.ContractId.HasValue)
                    return "(No linked contract)";

                // A linked contract whose ContractBalance is null is shown as Money of 0.
                return new Money(AccountFromEdge.ContractBalance.GetValueOrDefault()).ToString();
            }
        }

        public string ContractDescription
        {
            get
            {
                if (AccountFromEdge == null || !AccountFromEdge.ContractId.HasValue)
                    return "(No linked contract)";

                return AccountFromEdge.ContractDescription;
            }
        }

        public bool IsTranzactionAccountLinked
        {
            get
            {
                return AccountFromEdge != null && AccountFromEdge.TranzactionAccountId.HasValue;
            }
        }

        /// <summary>
        /// Maps a single status letter to its label. The default branch covers 'A' and every letter
        /// not listed, so unknown codes display as Active.
        /// </summary>
        internal static string GetStatusValue(char statusCode)
        {
            switch (statusCode)
            {
                case 'C':
                    return "Collections";
                case 'H':
                    return "Hold";
                case 'I':
                    return "Inactive";
                case 'O':
                    return "Online Hold";
                case 'P':
                    return "Pending";
                case 'S':
                    return "Suspended";
                case 'T':
                    return "Terminated";
                case 'W':
                    return "Withdrawn";
                default: //'A'
                    return "Active";
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string name)
        {
            // Copying the handler first means a subscriber removed on another thread between the
            // null check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
