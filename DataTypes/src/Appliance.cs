/*
 * Describes an appliance type record that can be bound to a UI and serialized. The description and
 * inactive flag map to columns, and two workflow links are marked as foreign keys that hold whole
 * WorkflowSelection objects. Each setter stores the value and raises PropertyChanged only when the
 * value differs. Equals compares the plain fields directly and delegates the two workflow links to
 * WorkflowSelection.Equals.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
    [DataContract]
    [TableMapping("Appliance")]
    public class Appliance: INotifyPropertyChanged
    {
        #region Private Variables
        private string _description;
        private bool _isInactive;
        private WorkflowSelection _sentApplianceWorkflow;
        private WorkflowSelection _receivedApplianceWorkflow;
        #endregion

        #region Public Properties
        [DataMember]
        [PrimaryKey("acid")]
        public int Id { get; set; }

        [DataMember]
        [FieldMapping("acDescr", SqlDbType.NVarChar)]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (value != _description)
                {
                    _description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        [DataMember]
        [FieldMapping("acInactive", SqlDbType.TinyInt)]
        public bool IsInactive
        {
            get
            {
                return _isInactive;
            }
            set
            {
                if (value != _isInactive)
                {
                    _isInactive = value;
                    NotifyPropertyChanged("IsInactive");
                }
            }
        }

        /// <summary>
        /// Holds the linked WorkflowSelection object, not its id; the ForeignKey attribute names
        /// the acWKidSent column for it.
        /// </summary>
        [DataMember]
        [ForeignKey("acWKidSent")]
        public WorkflowSelection SentApplianceWorkflow
        {
            get
            {
                return _sentApplianceWorkflow;
            }
            set
            {
                // WorkflowSelection does not overload !=, so this is a reference comparison.
                // Assigning a different instance with the same Id and Name still replaces the
                // field and raises the event.
                if (value != _sentApplianceWorkflow)
                {
                    _sentApplianceWorkflow = value;
                    NotifyPropertyChanged("SentApplianceWorkflow");
                }
            }
        }

        [DataMember]
        [ForeignKey("acWKidCompleted")]
        public WorkflowSelection ReceivedApplianceWorkflow
        {
            get
            {
                return _receivedApplianceWorkflow;
            }
            set
            {
                if (value != _receivedApplianceWorkflow)
                {
                    _receivedApplianceWorkflow = value;
                    NotifyPropertyChanged("ReceivedApplianceWorkflow");
                }
            }
        }
        #endregion

        #region Inotifypropertychanged implementation
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
        #endregion

        /// <summary>
        /// Returns false for null or for an object that is not an Appliance; otherwise Id,
        /// Description and IsInactive must match exactly.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            Appliance c = obj as Appliance;
            if (c == null)
                return false;

            // Each workflow link matches when both sides are null, or when
            // WorkflowSelection.Equals agrees. The null test on this side avoids calling Equals on
            // a null reference. A null argument passed to that Equals returns false.
            if (this.Id == c.Id &&
                this.Description == c.Description &&
                this.IsInactive == c.IsInactive &&
                (this.SentApplianceWorkflow == null ? c.SentApplianceWorkflow == null : this.SentApplianceWorkflow.Equals(c.SentApplianceWorkflow)) &&
                (this.ReceivedApplianceWorkflow == null ? c.ReceivedApplianceWorkflow == null : this.ReceivedApplianceWorkflow.Equals(c.ReceivedApplianceWorkflow)))
                return true;

            return false;
        }
    }
}
