using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataModel
{
    // Scalar properties of the EventLog entity that the login windows (Dorvolor.Client.Login) fill:
    // the other half of the partial class in EdgeModel.Entities.cs.
    public partial class EventLog
    {
        [DataMember]
        public EventLogAction Action
        {
            get { return _action; }
            set
            {
                if (_action != value)
                {
                    _action = value;
                    OnPropertyChanged("Action");
                }
            }
        }
        private EventLogAction _action;

        [DataMember]
        public int AffectedOperatorId
        {
            get { return _affectedOperatorId; }
            set
            {
                if (_affectedOperatorId != value)
                {
                    _affectedOperatorId = value;
                    OnPropertyChanged("AffectedOperatorId");
                }
            }
        }
        private int _affectedOperatorId;

        [DataMember]
        public string Description
        {
            get { return _description; }
            set
            {
                if (_description != value)
                {
                    _description = value;
                    OnPropertyChanged("Description");
                }
            }
        }
        private string _description;
    }
}
