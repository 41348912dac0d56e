using System;
using System.Linq;
using System.ComponentModel;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Manages the information for a single tooth.
    /// </summary>
    public class Tooth : INotifyPropertyChanged
    {
        protected string _number;
        protected ToothType _type;
        protected ToothAppliance _appliance;
        protected int _condition;
        protected string _note;
        /// <summary>
        /// The id for the note attached to this tooth.
        /// </summary>
        protected int? _noteId;

        /// <summary>
        /// The id is the permanent id for this tooth, and matches what is stored
        /// in the database. If the chart is set to any numbering other than Universal,
        /// the actual displayed number will be specified in the Number property.
        /// Teeth cannot change their Id (like the number might), so it is safe to 
        /// use this as a lookup and sorting property.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// A short identifier that is displayed in the chart. Do NOT place logic around this.
        /// It may be a different scheme than the Id if the numbering type is set to something other
        /// than Universal.
        /// </summary>
        public string Number
        {
            get { return _number; }
            set
            {
                if(value != _number)
                {
                    _number = value;
                    NotifyPropertyChanged("Number");
                }
            }
        }

        /// <summary>
        /// Set by ToothChart.CalculateToothNumbers and null until then. The change descriptions in
        /// this class append it.
        /// </summary>
        public string NumberFull { get; set; }

        public bool IsTop { get { return IsToothOnTop(this.Id); } }

        public bool IsRight { get { return IsToothOnRight(this.Id); } }

        /// <summary>
        /// The tooth at the same place in the opposite arch. Id 3 pairs with 30, both on the right
        /// per IsToothOnRight.
        /// </summary>
        public int MatchingId { get { return ToothChart.ToothCount - this.Id + 1; } }

        /// <summary>
        /// The broad type of tooth (primary, adult, or missing).
        /// </summary>
        public ToothType Type
        {
            get { return _type; }
            set 
            { 
                if (value != _type)
                {
                    _type = value;

                    switch (_type)
                    {
                        // If missing, remove all other traits (appliances and conditions)
                        case ToothType.Missing:
                            this.Appliance = ToothAppliance.None;
                            this.Condition = 0;
                            break;
                        case ToothType.Adult:
                            // If set to adult and it was impacted, remove the flag
                            if ((this.Condition & (int)ToothCondition.Impacted) == (int)ToothCondition.Impacted)
                            {
                                this.Condition = (this.Condition ^ (int)ToothCondition.Impacted);
                            }

                            break;
                        default:
                            // Otherwise, if it was an implant, remove the flag
                            if ((this.Condition & (int)ToothCondition.Implant) == (int)ToothCondition.Implant)
                            {
                                this.Condition = (this.Condition ^ (int)ToothCondition.Implant);
                            }
                            break;
                    }

                    // Written after the switch, so it replaces the text left by the nested
                    // Appliance and Condition assignments.
                    this.ChangeDescription = _type.ToString().AddSpaces() + " " + this.NumberFull;

                    NotifyPropertyChanged("Type");

                    // Notify so the numbering is updated
                    NotifyPropertyChanged("Number");
                }
            }
        }
        /// <summary>
        /// The appliance set for this tooth (if any).
        /// </summary>
        public ToothAppliance Appliance
        {
            get { return _appliance; }
            set 
            { 
                if(value != _appliance)
                {
                    // Built before _appliance is replaced so that a removal can name the old
                    // appliance.
                    if(value == ToothAppliance.None)
                        this.ChangeDescription = "Removed " + _appliance.ToString().AddSpaces() + " " + this.NumberFull;
                    else
                        this.ChangeDescription = value.ToString().AddSpaces() + " " + this.NumberFull;
                    _appliance = value;

                    NotifyPropertyChanged("Appliance");
                }
            }
        }
        /// <summary>
        /// An integer value that represents each condition as a flag.
        /// </summary>
        public int Condition
        {
            get { return _condition; }
            set
            {
                if (value != _condition)
                {
                    // The difference is taken as the one flag added (positive) or removed
                    // (negative). For example, adding a flag worth 8 to a value of 4 gives 12 and
                    // newFlag 8. It must be computed before _condition is overwritten, and the
                    // checks below read the new value.
                    int newFlag = value - _condition;

                    _condition = value;

                     if(newFlag > 0)
                     { 
                        // Get the condition from the int value
                        ToothCondition cond = (ToothCondition)newFlag;

                        // Each nested Condition assignment below re-enters this setter and raises
                        // its own notification. The outer call finishes last, so ChangeDescription
                        // names the flag the caller changed.
                        if (cond == ToothCondition.Implant)
                        {
                            // If the implant flag was set, remove all other selections
                            Condition = (int)ToothCondition.Implant;
                        }
                        else if (cond == ToothCondition.Pontics)
                        {
                            // If the pontics flag was set, remove all other selections
                            Condition = (int)ToothCondition.Pontics;
                        }
                        else
                        {

                            // Otherwise, remove any incompatible flag settings and set the new value 
                            if ((this.Condition & (int)ToothCondition.Implant) == (int)ToothCondition.Implant)
                            {
                                // Remove it
                                Condition = Condition ^ (int)ToothCondition.Implant;
                            }

                            if ((this.Condition & (int)ToothCondition.Pontics) == (int)ToothCondition.Pontics)
                            {
                                // Remove it
                                Condition = Condition ^ (int)ToothCondition.Pontics;
                            }

                            // Gold crown, porcelain crown and filling exclude one another: setting
                            // any one of them clears the other two.
                            if (cond == ToothCondition.CrownGold)
                            {
                                if ((this.Condition & (int)ToothCondition.CrownPorcelain) == (int)ToothCondition.CrownPorcelain)
                                {
                                    // Remove it
                                    Condition = Condition ^ (int)ToothCondition.CrownPorcelain;
                                }

                                if ((this.Condition & (int)ToothCondition.Filling) == (int)ToothCondition.Filling)
                                {
                                    // Remove it
                                    Condition = Condition ^ (int)ToothCondition.Filling;
                                }
                            }

                            if (cond == ToothCondition.CrownPorcelain)
                            {
                                if ((this.Condition & (int)ToothCondition.CrownGold) == (int)ToothCondition.CrownGold)
                                {
                                    // Remove it
                                    Condition = Condition ^ (int)ToothCondition.CrownGold;
                                }

                                if ((this.Condition & (int)ToothCondition.Filling) == (int)ToothCondition.Filling)
                                {
                                    // Remove it
                                    Condition = Condition ^ (int)ToothCondition.Filling;
                                }
                            }

                            if (cond == ToothCondition.Filling)
                            {
                                if ((this.Condition & (int)ToothCondition.CrownGold) == (int)ToothCondition.CrownGold)
                                {
                                    // Remove it
                                    Condition = Condition ^ (int)ToothCondition.CrownGold;
                                }

                                if ((this.Condition & (int)ToothCondition.CrownPorcelain) == (int)ToothCondition.CrownPorcelain)
                                {
                                    // Remove it
                                    Condition = Condition ^ (int)ToothCondition.CrownPorcelain;
                                }
                            }

                            if (cond == ToothCondition.CongenitallyMissing)
                            {
                                // Only have a congenitally missing tooth selected, no others.
                                Condition = (int)ToothCondition.CongenitallyMissing;

                                // Also force a missing congenitally tooth to have an appliance of none, since the tooth
                                // will be missing and cannot have any appliances.
                                this.Appliance = ToothAppliance.None;
                            }


                            if (cond == ToothCondition.Extracted)
                            {
                                // Only have the extraction flag set, no others.
                                Condition = (int)ToothCondition.Extracted;

                                // Also force an extraction toot to have an appliance of none, since the tooth
                                // will be removed.
                                this.Appliance = ToothAppliance.None;
                            }

                            if (cond == ToothCondition.ExtractionRequest)
                            {
                                // Raised in addition to, and before, the Condition notification.
                                NotifyPropertyChanged("ExtractionRequest");
                                // Force an extraction toot to have an appliance of none, since the tooth
                                // will be removed.
                                this.Appliance = ToothAppliance.None;
                            }

                            if (cond == ToothCondition.Keep)
                            {
                                // Force an keep toot to have an appliance of none, since sometines the appliances
                                // may be attached accidentally and we don't want them to be removed.
                                this.Appliance = ToothAppliance.None;
                            }

                        }
                    }

                    // A negative difference is negated to name the flag that was removed.
                    if(newFlag < 0)
                        this.ChangeDescription = "Removed " + ((ToothCondition)(-newFlag)).ToString().AddSpaces() + " " + this.NumberFull;
                    else
                        this.ChangeDescription = ((ToothCondition)newFlag).ToString().AddSpaces() + " " + this.NumberFull;

                    NotifyPropertyChanged("Condition");
                }
            }
        }
        public string Note
        {
            get { return _note; }
            set
            {
                if (value != _note)
                {
                    _note = value;
                    NotifyPropertyChanged("Note");    
                }
            }
        }

        /// <summary>
        /// This is the Id in the note table that this tooth's note
        /// references. It is used to connecto the tooth's note up
        /// to the actual note database record in the Notes table.
        /// </summary>
        public int? NoteId
        {
            get { return _noteId; }
            set
            {
                if (value != _noteId)
                {
                    _noteId = value;
                    NotifyPropertyChanged("NoteId");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating if a tooth is valid as a primary tooth.
        /// There are two primary molars that can make it back on each side,
        /// so this will allow those teeth for primary teeth. Otherwise, it
        /// it returns false, meaning the tooth is an adult only.
        /// </summary>
        public static bool IsPrimaryAllowed(int id)
        {
            // Ids 4 to 13 and 20 to 29, the same ranges that get letters in Universal numbering.
            return (id >= 4 && id <= 13) || (id >= 20 && id <=29);
        }

        public static bool IsToothOnRight(int toothId)
        {
            // With 32 teeth, Ids 1 to 8 and 25 to 32 are on the right, and Ids 9 to 24 on the
            // left.
            return (toothId <= ToothChart.ToothCount / 4) || (toothId > ToothChart.ToothCount - (ToothChart.ToothCount / 4));
        }

        public static bool IsToothOnTop(int toothId)
        {
            // Ids 1 to 16 are in the upper arch.
            return (toothId <= ToothChart.ToothCount / 2);
        }

        /// <summary>
        /// Cycles the type on each call. A PrimaryOnly chart alternates Missing and Primary. An
        /// AdultOnly chart, or an Id outside IsPrimaryAllowed, alternates Missing and Adult.
        /// Otherwise the cycle is Missing, Primary, Adult, then Missing again. Hidden teeth never
        /// change.
        /// </summary>
        public void ToggleType(ToothChartType chartType)
        {
            // Don't do anything to a hidden tooth
            if (Type == ToothType.Hidden) return;

            if (chartType == ToothChartType.PrimaryOnly)
            {
                if (Type == ToothType.Missing)
                    Type = ToothType.Primary;
                else
                    Type = ToothType.Missing;
            }
            else if (chartType == ToothChartType.AdultOnly
                || (!Tooth.IsPrimaryAllowed(this.Id)))
            {
                if (Type == ToothType.Missing)
                    Type = ToothType.Adult;
                else
                    Type = ToothType.Missing;
            }
            else
            {
                if (Type == ToothType.Missing)
                    Type = ToothType.Primary;
                else if (Type == ToothType.Primary)
                    Type = ToothType.Adult;
                else
                    Type = ToothType.Missing;
            }
        }

        /// <summary>
        /// Choosing the appliance already set clears it; choosing another replaces it.
        /// </summary>
        public void ToggleAppliance(ToothAppliance appliance)
        {
            // Don't do anything to a non applicable tooth (like hidden or unset
            // teeth).
            if (this.Type == ToothType.Hidden || this.Type == ToothType.Missing) return;


            // If the appliance is what was set, unset it
            if (this.Appliance == appliance) 
                this.Appliance = ToothAppliance.None;
            else
                this.Appliance = appliance;

        }

        /// <summary>
        /// Bonding needs a present tooth without the CongenitallyMissing, Extracted,
        /// ExtractionRequest or Impacted flag.
        /// </summary>
        public bool IsBondValid()
        {
            return ((this.Type != ToothType.Missing) &&
                           ((this.Condition & (int)ToothCondition.CongenitallyMissing) != (int)ToothCondition.CongenitallyMissing) &&
                           ((this.Condition & (int)ToothCondition.Extracted) != (int)ToothCondition.Extracted) &&
                           ((this.Condition & (int)ToothCondition.ExtractionRequest) != (int)ToothCondition.ExtractionRequest) &&
                           ((this.Condition & (int)ToothCondition.Impacted) != (int)ToothCondition.Impacted));
        }

        [field: NonSerialized]
        public string ChangeDescription;

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

    }
}
