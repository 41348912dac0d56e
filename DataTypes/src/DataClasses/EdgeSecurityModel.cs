/*
 * Holds one access level per application feature as a two-bit EdgeSecurityMode, and sorts the
 * features into classifications that each have a group property able to override its members.
 * Reflection over the EdgeSecurityInfo attributes builds two lazily cached static maps, and the
 * other routines work from them: one maps each attributed property to its attribute, the other
 * maps each classification to its group property. Member getters call CheckAgainstGroupSetting, so
 * a group that is not Undefined masks its members' stored values, and group setters re-raise
 * PropertyChanged for those members. CreateSecurityBits and CreateSecurityModel convert between a
 * model and a packed byte array, where each property's PropertyOrdinal picks its bit slot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ExtensionMethods;


namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// Marked as a data contract, so each DataMember property is read through its getter when
    /// serialized. For member properties that getter applies the group override unless
    /// IsSerializing is set. PropertyChanged notifications let bound views refresh effective values
    /// when a group changes.
    /// </summary>
    [DataContract()]
    public class EdgeSecurityModel : INotifyPropertyChanged
    {
        #region Private members

        /// <summary>
        /// Two bits per setting allow four distinct modes in each slot. SettingsPerByte and BitMask
        /// are derived from this width, so changing one without the others breaks the packed
        /// layout.
        /// </summary>
        private const int BitsPerSecuritySetting = 2;
        /// <summary>
        /// Eight bits divided by BitsPerSecuritySetting. ordinal / SettingsPerByte picks the byte,
        /// and ordinal % SettingsPerByte picks the slot inside it.
        /// </summary>
        private const int SettingsPerByte = 4;
        /// <summary>
        /// Keeps only the low BitsPerSecuritySetting bits once a slot has been shifted down to bit
        /// 0.
        /// </summary>
        private const byte BitMask = 0x03;  //0000 0011
        /// <summary>
        /// Filled lazily by SecurityPropertyAttributes. Holds each public property that carries
        /// exactly one EdgeSecurityInfo attribute, group properties included.
        /// </summary>
        private static Dictionary<PropertyInfo, EdgeSecurityInfoAttribute> _securityPropertyAttributes;
        /// <summary>
        /// Filled lazily by ClassificationProperties. Maps a classification to the single property
        /// whose attribute has IsSecurityGroup set.
        /// </summary>
        private static Dictionary<EdgeSecurityType, PropertyInfo> _classificationProperties;
        /// <summary>
        /// -1 marks the value as not yet computed. GetSecurityPropertyAttributes raises it to the
        /// largest PropertyOrdinal it sees, and CreateSecurityBits sizes its output from it.
        /// </summary>
        private static int _maxOridinal = -1;

        #endregion

        #region Property Changed
        /// <summary>
        /// Raised by every setter. Group setters also raise it for each member of the group,
        /// because the members' effective values depend on the group.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            // The handler is copied to a local first, so a subscriber removed on another thread
            // between the null check and the call cannot leave a null delegate to invoke.
            var temp = PropertyChanged;
            if (temp != null)
                temp(this, new PropertyChangedEventArgs(name));
        }

        #endregion

        #region Private methods


        /// <summary>
        /// This method recalculates all properties based off a single classification (ie. scheduling)
        /// </summary>
        /// <param name="groupPropertyName"></param>
        private void FireChildSecuritySettingsChanged(string groupPropertyName)
        {
            //the below should get the security group property name (that just changed) and find the classification type of the changed group (example "SchedulingGroup")
            var classificationsForChangedProperty = ClassificationProperties.Where(securityAttribute => securityAttribute.Value.Name == groupPropertyName).Select(securityAttribute => securityAttribute.Key);

            // Only a name that maps to exactly one classification group is handled. A name that is
            // not a group property gives zero matches, and the method returns without notifying
            // anything.
            if (classificationsForChangedProperty.Count() != 1)
                return;

            // The classification found here is the key shared by the group and its members in
            // SecurityPropertyAttributes.
            EdgeSecurityType ClassificationForChangedProperty = classificationsForChangedProperty.First();

            // Now that we have the classification (ie. Office, Scheduling, PatientFinancial) of the group this method will recalc all widgets in that group and fire off a property changed event
            List<string> propertyChanged = SecurityPropertyAttributes.Where(property => (property.Value.IsSecurityGroup == false && property.Value.Classification == ClassificationForChangedProperty)).Select(property => property.Key.Name).ToList();

            // Each non-group property of that classification is notified. For example, setting
            // SchedulingGroup notifies Scheduler, AppliedTemplates, SchedulingEditors,
            // TemplateSchedules, AppointmentReports and AllowScheduleOverbooking, whose getters
            // now return either the group mode or their own value.
            propertyChanged.ForEach(propertyName => RaisePropertyChanged(propertyName));
        }

        /// <summary>
        /// Finds the property whose PropertyOrdinal matches and reads it through its getter, so the
        /// result is the effective value after the group override. An unknown ordinal gives
        /// NoAccess. For ordinal 2 this reads Scheduler, which on a new model returns ReadOnly
        /// because SchedulingGroup starts at ReadOnly.
        /// </summary>
        public EdgeSecurityMode GetSecurityModeByPropertyOrdinal(int ordinalId)
        {
            if (SecurityPropertyAttributes == null)
                return EdgeSecurityMode.NoAccess;

            // Query form of FirstOrDefault. With no match the result is a default pair whose Key
            // is null, which the next check catches.
            var attribute = (from entry in SecurityPropertyAttributes where entry.Value.PropertyOrdinal == ordinalId select entry).FirstOrDefault();

            if (attribute.Key == null)
                return EdgeSecurityMode.NoAccess;

            // Reading through the getter rather than the field means both the IsSerializing switch
            // and the group override apply to the returned value.
            return (EdgeSecurityMode)attribute.Key.GetValue(this, null);


        }

        /// <summary>
        /// Builds a "classification - property" label for the ordinal, using the
        /// ToDescriptionString extension on both the classification enum and the PropertyInfo. An
        /// unknown ordinal yields an empty string.
        /// </summary>
        public string GetDescriptionByPropertyOrdinal(int ordinalId)
        {
            var entry = SecurityPropertyAttributes.Where(kvp => kvp.Value.PropertyOrdinal == ordinalId).FirstOrDefault();

            // When nothing matches, FirstOrDefault on a dictionary returns the default
            // KeyValuePair, whose key and value are both null. Comparing against it catches that
            // case before the null Value would be dereferenced.
            if (Equals(entry, default(KeyValuePair<PropertyInfo, EdgeSecurityInfoAttribute>)))
            {
                return string.Empty;
            }

            // The attribute supplies the classification half of the label; the PropertyInfo
            // supplies the property half.
            var attribute = entry.Value;
            var propertyInfo = entry.Key;
            return string.Format("{0} - {1}", attribute.Classification.ToDescriptionString(), propertyInfo.ToDescriptionString()); ;
        }

        #endregion

        #region Static private methods

        /// <summary>
        /// Computes the effective mode of a property from its stored value. The name is matched to
        /// its classification, the classification to its group property, and a group that is not
        /// Undefined replaces the value. Example: AppliedTemplates stores the enum's zero value,
        /// but on a new model SchedulingGroup is ReadOnly, so the getter returns ReadOnly. Once
        /// SchedulingGroup is set to Undefined, the stored value shows through.
        /// </summary>
        private EdgeSecurityMode CheckAgainstGroupSetting(string propertyName, EdgeSecurityMode propertyValue)
        {
            // Matching is by property name, so the string literal each getter passes must equal
            // that property's own name. A mismatch finds no classification and returns the stored
            // value unchanged.
            var classifications = SecurityPropertyAttributes.Where(securityAttribute => securityAttribute.Key.Name == propertyName).Select(
                    securityAttribute => securityAttribute.Value.Classification);

            // this security property does not belong to a classification, the propertyValue
            // can be returned now since it won't have a group.
            if (classifications.Count() != 1)
            {
                return propertyValue;
            }

            // Exactly one classification was found, so First cannot throw here.
            EdgeSecurityType classification = classifications.First();

            // First throws InvalidOperationException if the classification has no group property,
            // so every classification used by a member needs one.
            var securityGroupProperty = ClassificationProperties.First(securityAttribute => securityAttribute.Key == classification);

            // the group property itself is returned as is.
            if (securityGroupProperty.Value.Name == propertyName)
            {
                return propertyValue;
            }

            // Reads the group through its own getter, which returns its field directly, so this
            // call never recurses back into CheckAgainstGroupSetting.
            EdgeSecurityMode groupMode = (EdgeSecurityMode)securityGroupProperty.Value.GetValue(this, null);

            // A group that is not set to custom overrides the settings of its members.
            if (groupMode != EdgeSecurityMode.Undefined)
            {
                // Example: on a new model GeneralGroup is FullAccess, so Messaging, MailMerge,
                // Reporting, PracticeCorrespondence, Stacks and Tasks all read FullAccess,
                // whatever their fields hold.
                return groupMode;
            }

            return propertyValue;
        }
       
        /// <summary>
        /// Validates the attribute map. It throws InvalidOperationException if two properties share
        /// a PropertyOrdinal, naming the first duplicated ordinal and its properties, or if any
        /// ordinal is negative. Unique ordinals matter because each one owns a bit slot in the
        /// packed array.
        /// </summary>
        private static void CheckForValidSecurityPropertyAttributes()
        {
            var securityPropertyAttributes = SecurityPropertyAttributes;

            // all ordinal values need to be unique
            var ordinalCount = securityPropertyAttributes.Values.Select(attrib => attrib.PropertyOrdinal).Distinct();

            // If the entry count differs from the count of distinct ordinals, at least one ordinal
            // repeats.
            if (securityPropertyAttributes.Count() != ordinalCount.Count())
            {
                // Only the first group of repeated ordinals is reported, even if several ordinals
                // are duplicated.
                var duplicates = securityPropertyAttributes.Values.GroupBy(attrib => attrib.PropertyOrdinal).Where(g => g.Count() > 1).First();

                // Contains compares attribute instances, which picks out the properties whose
                // attribute is in the repeated group.
                var names = securityPropertyAttributes.Where(attrib => duplicates.Contains(attrib.Value)).Select(attrib => attrib.Key.Name).ToList();

                throw new InvalidOperationException(string.Format("Security property with ordinal of {0} exists more than once. \nProperties: {1}", duplicates.Key, names.GetDelimitedString(", ", string.Empty)));
            }

            // the ordinals need to be positive
            var invalidOrdinalEntries = securityPropertyAttributes.Where(attrib => attrib.Value.PropertyOrdinal < 0).ToList();

            // A negative ordinal has no valid slot in the packed layout, so the first such
            // property is reported by name.
            if (invalidOrdinalEntries.Count() > 0)
            {
                throw new InvalidOperationException(String.Format("Security property has an invalid property ordinal (i.e. < 0). Property: {0}", invalidOrdinalEntries.First().Key.Name));
            }
        }

        /// <summary>
        /// Reflects over the public properties and keeps each one that has exactly one
        /// EdgeSecurityInfo attribute, looking only at attributes declared on the property itself.
        /// It throws ArgumentException when the Summary has no content, or when there isn't exactly
        /// one Description with content. It also raises _maxOridinal as a side effect, which is why
        /// MaxOridinal calls it. Each call reflects again and returns a new dictionary; only
        /// SecurityPropertyAttributes caches the result.
        /// </summary>
        private static Dictionary<PropertyInfo, EdgeSecurityInfoAttribute> GetSecurityPropertyAttributes()
        {
            var results = new Dictionary<PropertyInfo, EdgeSecurityInfoAttribute>();
            // GetProperties with no flags returns only public properties, so the private
            // IsSerializing never enters the map.
            var properties = typeof(EdgeSecurityModel).GetProperties();

            foreach (var property in properties)
            {
                var attribs = property.GetCustomAttributes(typeof(EdgeSecurityInfoAttribute), false);
                // Properties without the attribute are skipped, so only security settings end up
                // in the map.
                if (attribs.Length == 1)
                {
                    //
                    //  Enforce that all property attributes are properly set.
                    //
                    var attrib = attribs[0] as EdgeSecurityInfoAttribute;

                    // One bad attribute stops the whole build, so the first access to
                    // SecurityPropertyAttributes throws rather than returning a partial map.
                    if (!attrib.Summary.HasContent())
                    {
                        throw new ArgumentException(String.Format("EdgeSecurityInfo attribute on {0} is missing a summary value", property.Name));
                    }


                    var descriptionAttribs = property.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    // Exactly one Description attribute is required, and it must have content.
                    // Duplicate descriptions across properties are allowed.
                    if (descriptionAttribs.Length != 1 || !(descriptionAttribs[0] as DescriptionAttribute).Description.HasContent())
                    {
                        throw new ArgumentException(String.Format("Description attribute on {0} is either missing or doesn't have a description value", property.Name));
                    }

                    // Running maximum. For the properties on this class it ends at 128
                    // (OfficeFinancialMailMergeSubgrouping).
                    if (attrib.PropertyOrdinal > _maxOridinal)
                    {
                        _maxOridinal = attrib.PropertyOrdinal;
                    }
                    // Keyed by PropertyInfo, so each property appears once whatever its ordinal.
                    results[property] = attrib;
                }
            }

            return results;
        }

        /// <summary>
        /// Throws InvalidOperationException naming the first EdgeSecurityType value that has no
        /// group property, so every enum value needs a property marked IsSecurityGroup.
        /// </summary>
        private static void CheckForSecurityClassifitionProperties()
        {
            // Check to see that the number of classifications matches the available number of groups. 
            var missingClassifications = Enum.GetValues(typeof(EdgeSecurityType)).Cast<EdgeSecurityType>().Where(type => !ClassificationProperties.ContainsKey(type));

            if (missingClassifications.Count() > 0)
            {
                throw new InvalidOperationException(String.Format("Missing security property with EdgeSecurityInfo attribute, classification of {0} and IsSecurityGroup = true.", missingClassifications.First()));
            }
        }

        /// <summary>
        /// Collects the group properties, those with IsSecurityGroup true, keyed by classification.
        /// A second group property for the same classification throws InvalidOperationException,
        /// because CheckAgainstGroupSetting and FireChildSecuritySettingsChanged expect one group
        /// per classification.
        /// </summary>
        private static Dictionary<EdgeSecurityType, PropertyInfo> GetSecurityClassificationAttributes()
        {
            var results = new Dictionary<EdgeSecurityType, PropertyInfo>();
            var properties = typeof(EdgeSecurityModel).GetProperties();

            foreach (var property in properties)
            {
                var attribs = property.GetCustomAttributes(typeof(EdgeSecurityInfoAttribute), false);
                if (attribs.Length == 1)
                {
                    // Check to see if the attribute applies to a High level classification, if the attrib.IsSecurityGroup is true.
                    var attrib = attribs[0] as EdgeSecurityInfoAttribute;
                    
                    // Non-group members are not recorded here. They are found through
                    // SecurityPropertyAttributes by their classification.
                    if (attrib.IsSecurityGroup)
                    {
                        if (results.ContainsKey(attrib.Classification))
                        {
                            throw new InvalidOperationException(String.Format("There are multiple properties with an EdgeSecurityGroup attribute and a classification of {0}", attrib.Classification.ToString()));
                        }
                        results[attrib.Classification] = property;
                    }
                }
            }
            return results;
        }

        #endregion

        #region Static public methods

        /// <summary>
        /// Create a security model based on the property ordinal settings specified in a byte array.
        /// </summary>
        /// <param name="securityBits"></param>
        /// <returns></returns>
        public static EdgeSecurityModel CreateSecurityModel(byte[] securityBits)
        {
            // Touching SecurityPropertyAttributes first builds the attribute map, so attribute
            // errors surface even when securityBits is null.
            var attribs = SecurityPropertyAttributes;
            if (securityBits == null)
            {
                // A null array yields a model with every field at its declared initializer value.
                return new EdgeSecurityModel();
            }

            var result = new EdgeSecurityModel();

            // Both groups and members are decoded. The group override is applied when a member is
            // read, not when it is set, so the order in which the dictionary yields entries does
            // not change the result.
            foreach (var entry in attribs)
            {
                // Returns null when the array is too short for this ordinal, which leaves the
                // property at its default.
                EdgeSecurityMode? m = ExtractSecuritySetting(securityBits, entry.Value.PropertyOrdinal);
                if (m.HasValue)
                {
                    // Setting through reflection runs the property setter, so each decoded value
                    // raises PropertyChanged, and group values also notify their members. The
                    // nullable holds a value here, so it boxes as the plain enum that SetValue
                    // needs.
                    entry.Key.SetValue(result, m, null);
                }
            }

            return result;
        }

        /// <summary>
        /// Extract a specific security setting from an array of bytes.  The ordinal value specifies the setting to retrieve.
        /// </summary>
        /// <param name="securityBits"></param>
        /// <param name="ordinal"></param>
        /// <returns></returns>
        private static EdgeSecurityMode? ExtractSecuritySetting(byte[] securityBits, int ordinal)
        {
            // Example: ordinal 54 (ModifySecurity) gives byte 54 / 4 = 13.
            int byteOrdinal = ordinal / SettingsPerByte;

            // An array shorter than this byte, such as an empty one, yields null instead of an
            // index error.
            if (securityBits.Length <= byteOrdinal)
            {
                return null;
            }

            byte secByte = securityBits[byteOrdinal];

            //
            // Shift the security settings if they fall in the upper bits of the byte
            //
            int shiftAmount = (ordinal % SettingsPerByte) * BitsPerSecuritySetting;

            // Since we're using UAB's we should only ever need to work between the lowest BitsPerSecuritySetting bits so we don't need to explicitly clear
            // higher order bits prior to masking
            secByte >>= shiftAmount;

            // Continuing ordinal 54: the slot is 54 % 4 = 2, so the shift is 2 * 2 = 4. Bits 4 and
            // 5 of byte 13 move down to bits 0 and 1 and are masked with 0x03. The two-bit number
            // is cast directly to EdgeSecurityMode, so it must hold the same underlying value
            // CreateSecurityBits wrote.
            byte value = (byte)(secByte & BitMask);
            return (EdgeSecurityMode)value;
        }

        /// <summary>
        /// Generate a byte array represention of the security model.
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public static byte[] CreateSecurityBits(EdgeSecurityModel model)
        {
            // A null model throws ArgumentNullException without a parameter name.
            if (model == null)
            {
                throw new ArgumentNullException();
            }
            //
            // Put the model in serializing mode so that group settings aren't enforced when
            // retrieving the property values.
            //
            model.IsSerializing = true;

            // The byte count is the ceiling of (MaxOridinal + 1) / 4. With the highest ordinal at
            // 128 there are 129 slots: 129 / 4 is 32 with remainder 1, so 33 bytes, and ordinal
            // 128 lands in byte 32 at shift 0.
            int maxByteOrdinal = (MaxOridinal + 1) / SettingsPerByte;
            maxByteOrdinal += (MaxOridinal + 1) % SettingsPerByte == 0 ? 0 : 1;

            // A new array starts zeroed, which InsertSecuritySetting relies on because it only ORs
            // bits in.
            byte[] results = new byte[maxByteOrdinal];

            // Group properties are packed too, so a decoded model gets its group settings back
            // along with the members' own values.
            foreach (var entry in SecurityPropertyAttributes)
            {
                int entryOrdinal = entry.Value.PropertyOrdinal;
                // Example: ordinal 112 (AllowScheduleOverbooking) goes to byte 112 / 4 = 28.
                int byteOrdinal = entryOrdinal / SettingsPerByte;

                var current = results[byteOrdinal];
                // Reads the raw field because IsSerializing is set, so members keep their own
                // values even when a group masks them. A group's own value is stored in its own
                // slot.
                EdgeSecurityMode setMode = (EdgeSecurityMode)entry.Key.GetValue(model, null);

                // Each entry writes its slot once. Two properties with the same ordinal would OR
                // their values together.
                results[byteOrdinal] = InsertSecuritySetting(current, setMode, entryOrdinal);
            }

            // Reached only if every getter returned normally. If one throws, IsSerializing stays
            // true and this model's member getters keep returning raw values.
            model.IsSerializing = false;
            return results;
        }

        /// <summary>
        /// Create a new security settings byte containing the security level specified by propertySetting.  The ordinal defines the app
        /// </summary>
        /// <param name="securityByte"></param>
        /// <param name="propertySetting"></param>
        /// <param name="ordinal"></param>
        /// <returns></returns>
        private static byte InsertSecuritySetting(byte securityByte, EdgeSecurityMode propertySetting, int ordinal)
        {
            // Since we're using UAB's we should only ever need to worry about the lowest BitsPerSecuritySetting bits
            
            //
            //  Shift the security settings if they fall in the lower bits of the byte
            //
            int shiftAmount = (ordinal % SettingsPerByte) * BitsPerSecuritySetting;

            // No need to worry about preserving any upper bits yet
            int convertToUAB = ((int)propertySetting) << shiftAmount;

            // Example: a mode at ordinal 54 is shifted left by 4 and ORed into byte 13, keeping
            // bits already set for ordinals 52, 53 and 55. OR cannot clear bits, so this slot must
            // start at zero, and a value wider than two bits would spill into the next slot.
            return (byte)(securityByte | convertToUAB);
        }

        #endregion

        #region Static public properties

        /// <summary>
        /// True only while CreateSecurityBits runs. Member getters then skip
        /// CheckAgainstGroupSetting, so stored values rather than effective ones are packed.
        /// </summary>
        private bool IsSerializing { get; set; }


        /// <summary>
        /// Dictionary containing group and widget security property info <-> EdgeSecurityInfoAttribute
        /// </summary>
        public static Dictionary<PropertyInfo, EdgeSecurityInfoAttribute> SecurityPropertyAttributes
        {
            get
            {
                // Built on first access, so the validation inside GetSecurityPropertyAttributes
                // runs at that moment, and its exceptions come out of whichever member first
                // touched this property.
                if (_securityPropertyAttributes == null)
                {
                    _securityPropertyAttributes = GetSecurityPropertyAttributes();
                }

                return _securityPropertyAttributes;
            }
        }

        /// <summary>
        /// Dictionary containing group property info <-> EdgeSecurityType
        /// </summary>
        static Dictionary<EdgeSecurityType, PropertyInfo> ClassificationProperties
        {
            get
            {
                // Built on first access; duplicate group classifications throw at that point.
                if (_classificationProperties == null)
                {
                    _classificationProperties = GetSecurityClassificationAttributes();
                }
                return _classificationProperties;
            }
        }

        static int MaxOridinal
        {
            get
            {
                // A negative value means no scan has run yet. GetSecurityPropertyAttributes sets
                // _maxOridinal as a side effect and its returned dictionary is discarded. Once
                // SecurityPropertyAttributes has been built, this branch is skipped.
                if (_maxOridinal < 0)
                {
                    GetSecurityPropertyAttributes();
                }

                return _maxOridinal;
            }

            set { _maxOridinal = value; }
        }

        #endregion

        #region Security properties

        #region Practice Administration

        /// <summary>
        /// Group for PracticeAdministration. Ordinal 50 packs into byte 12 at shift 4. It starts
        /// Undefined, so on a new model each member's own default shows through.
        /// </summary>
        [Description("Practice Administration")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PracticeAdministration, PropertyOrdinal = 50, IsSecurityGroup = true, Summary = "Controls access to all office, employee, and security features within Edge")]
        [DataMember()]
        public EdgeSecurityMode PracticeAdministrationGroup
        {
            // Group getters return the field directly with no IsSerializing check, since a group
            // is never overridden by anything.
            get { return _practiceAdministrationGroup; }
            set
            {
                // The field is stored before any notification, so handlers that re-read members
                // already see the new group value.
                _practiceAdministrationGroup = value;
                RaisePropertyChanged("PracticeAdministrationGroup");
                // Runs after the group's own notification, so listeners hear about the group
                // before its members.
                FireChildSecuritySettingsChanged("PracticeAdministrationGroup");
            }
        }
        private EdgeSecurityMode _practiceAdministrationGroup = EdgeSecurityMode.Undefined;

        /// <summary>
        /// Ordinal 54 packs into byte 13 at shift 4, sharing that byte with ModifyEmployee (52),
        /// RoleEditor (53) and HrManager (55).
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PracticeAdministration, PropertyOrdinal = 54, Summary = "Access to security editor.")]
        [DataMember()]
        [Description("Security Editor")]
        public EdgeSecurityMode ModifySecurity
        {
            // This is the member getter pattern used throughout: the raw field while packing,
            // otherwise the effective value from CheckAgainstGroupSetting.
            get { return IsSerializing ? _modifySecurity : CheckAgainstGroupSetting("ModifySecurity", _modifySecurity); }
            // Member setters store only the member's own value and notify for it. They leave the
            // group alone, so while the group is not Undefined the getter keeps returning the
            // group mode.
            set { _modifySecurity = value; RaisePropertyChanged("ModifySecurity"); }
        }
        /// <summary>
        /// No initializer, so this starts at the enum's zero value.
        /// </summary>
        private EdgeSecurityMode _modifySecurity;

        /// <summary>
        /// Ordinal 52 packs into byte 13 at shift 0, the lowest two bits of that byte.
        /// </summary>
        [Description("Operator Editor")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PracticeAdministration, PropertyOrdinal = 52, Summary = "Allows creation of new operators and the ability to edit any existing operator.  Full access is required.")]
        public EdgeSecurityMode ModifyEmployee
        {
            get { return IsSerializing ? _modifyEmployee : CheckAgainstGroupSetting("ModifyEmployee", _modifyEmployee); }
            set { _modifyEmployee = value; RaisePropertyChanged("ModifyEmployee"); }
        }
        private EdgeSecurityMode _modifyEmployee;

        /// <summary>
        /// Ordinal 55 packs into byte 13 at shift 6, the top two bits. Its ReadOnly default is
        /// visible while PracticeAdministrationGroup stays Undefined.
        /// </summary>
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PracticeAdministration, PropertyOrdinal = 55, Summary = "Access to HR Manager.")]
        [Description("HR Manager")]
        public EdgeSecurityMode HrManager
        {
            get { return IsSerializing ? _hrManager : CheckAgainstGroupSetting("HrManager", _hrManager); }
            set { _hrManager = value; RaisePropertyChanged("HrManager"); }
        }
        private EdgeSecurityMode _hrManager = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 56 packs into byte 14 at shift 0. With no initializer it starts at the enum's
        /// zero value.
        /// </summary>
        [DataMember()]
        [Description("HR Manager Compensation")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PracticeAdministration, PropertyOrdinal = 56, Summary = "Access to HR Manager compensation.")]
        public EdgeSecurityMode HrManagerCompensation
        {
            get { return IsSerializing ? _hrManagerCompensation : CheckAgainstGroupSetting("HrManagerCompensation", _hrManagerCompensation); }
            set { _hrManagerCompensation = value; RaisePropertyChanged("HrManagerCompensation"); }
        }
        private EdgeSecurityMode _hrManagerCompensation;

        /// <summary>
        /// Ordinal 57 packs into byte 14 at shift 2.
        /// </summary>
        [DataMember()]
        [Description("HR Manager Calendar")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PracticeAdministration, PropertyOrdinal = 57, Summary = "Access to HR Manager office calendar.")]
        public EdgeSecurityMode HrManagerCalendar
        {
            get { return IsSerializing ? _hrManagerCalendar : CheckAgainstGroupSetting("HrManagerCalendar", _hrManagerCalendar); }
            set { _hrManagerCalendar = value; RaisePropertyChanged("HrManagerCalendar"); }
        }
        private EdgeSecurityMode _hrManagerCalendar = EdgeSecurityMode.ReadOnly;
      
        /// <summary>
        /// Ordinal 51 packs into byte 12 at shift 6, next to its group's own slot at shift 4 in the
        /// same byte.
        /// </summary>
        [DataMember()]
        [Description("Office Editors")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PracticeAdministration, PropertyOrdinal = 51, Summary = "Access to office, orthodontist, and assistant editors.")]
        public EdgeSecurityMode OfficeEditors
        {
            get { return IsSerializing ? _officeEditors : CheckAgainstGroupSetting("OfficeEditors", _officeEditors); }
            set { _officeEditors = value; RaisePropertyChanged("OfficeEditors"); }
        }
        private EdgeSecurityMode _officeEditors = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 53 packs into byte 13 at shift 2.
        /// </summary>
        [DataMember()]
        [Description("Role Editor")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PracticeAdministration, PropertyOrdinal = 53, Summary = "Access to role editor.")]
        public EdgeSecurityMode RoleEditor
        {
            get { return IsSerializing ? _roleEditor : CheckAgainstGroupSetting("RoleEditor", _roleEditor); }
            set { _roleEditor = value; RaisePropertyChanged("RoleEditor"); }
        }
        private EdgeSecurityMode _roleEditor;

        /// <summary>
        /// Ordinal 113 packs into byte 28 at shift 2. The classification, not how close the ordinal
        /// is to the group's, decides which group overrides it.
        /// </summary>
        [DataMember()]
        [EdgeSecurityInfo(PropertyOrdinal = 113, Classification = EdgeSecurityType.PracticeAdministration, Summary = "Assign user options to other users.")]
        [Description("User Options Assignment")]
        public EdgeSecurityMode UserOptionsAssignment
        {
            get { return IsSerializing ? _userOptionsAssignment : CheckAgainstGroupSetting("UserOptionsAssignment", _userOptionsAssignment); }
            set { _userOptionsAssignment = value; RaisePropertyChanged("UserOptionsAssignment"); }
        }
        private EdgeSecurityMode _userOptionsAssignment = EdgeSecurityMode.NoAccess;

        /// <summary>
        /// Ordinal 119 packs into byte 29 at shift 6. Its FullAccess default shows while the group
        /// is Undefined.
        /// </summary>
        [DataMember()]
        [Description("User Options Editor")]
        [EdgeSecurityInfo(PropertyOrdinal = 119, Classification = EdgeSecurityType.PracticeAdministration, Summary = "Allow access to change User Options")]
        public EdgeSecurityMode UserOptionsEditor
        {
            get { return IsSerializing ? _userOptionsEditor : CheckAgainstGroupSetting("UserOptionsEditor", _userOptionsEditor); }
            set { _userOptionsEditor = value; RaisePropertyChanged("UserOptionsEditor"); }
        }
        private EdgeSecurityMode _userOptionsEditor = EdgeSecurityMode.FullAccess;


        #endregion

        #region Imaging

        /// <summary>
        /// Group for Imaging. Ordinal 8 packs into byte 2 at shift 0. It starts Undefined, so
        /// members read their own values on a new model.
        /// </summary>
        [Description("Imaging")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Imaging, PropertyOrdinal = 8, IsSecurityGroup = true, Summary = "Control access to imaging in Edge")]
        public EdgeSecurityMode ImagingGroup
        {
            get { return _imagingGroup; }
            set
            {
                _imagingGroup = value;
                RaisePropertyChanged("ImagingGroup");
                FireChildSecuritySettingsChanged("ImagingGroup");
            }
        }
        private EdgeSecurityMode _imagingGroup = EdgeSecurityMode.Undefined;

        /// <summary>
        /// Ordinal 9 packs into byte 2 at shift 2.
        /// </summary>
        [Description("Imaging Editors")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Imaging, PropertyOrdinal = 9, Summary = "Access to imaging editors")]
        public EdgeSecurityMode ImagingEditors
        {
            get { return IsSerializing ? _imagingEditors : CheckAgainstGroupSetting("ImagingEditors", _imagingEditors); }
            set { _imagingEditors = value; RaisePropertyChanged("ImagingEditors"); }
        }
        private EdgeSecurityMode _imagingEditors = EdgeSecurityMode.ReadOnly;
        
        /// <summary>
        /// Ordinal 13 packs into byte 3 at shift 2.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Imaging, PropertyOrdinal = 13, Summary = "Access to patient images.")]
        [DataMember()]
        [Description("Images")]
        public EdgeSecurityMode PatientImages
        {
            get { return IsSerializing ? _patientImages : CheckAgainstGroupSetting("PatientImages", _patientImages); }
            set { _patientImages = value; RaisePropertyChanged("PatientImages"); }
        }
        private EdgeSecurityMode _patientImages = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 12 packs into byte 3 at shift 0. With no initializer it starts at the enum's
        /// zero value.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Imaging, PropertyOrdinal = 12, Summary = "Access to import images")]
        [DataMember()]
        [Description("Import Images")]
        public EdgeSecurityMode ImportImages
        {
            get { return IsSerializing ? _importImages : CheckAgainstGroupSetting("ImportImages", _importImages); }
            set { _importImages = value; RaisePropertyChanged("ImportImages"); }
        }
        private EdgeSecurityMode _importImages;
        
        /// <summary>
        /// Ordinal 102 packs into byte 25 at shift 4, far from its group's slot but still governed
        /// by ImagingGroup through its classification.
        /// </summary>
        [Description("Archive Images")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Imaging, PropertyOrdinal = 102, Summary = "Access to image archiving")]
        public EdgeSecurityMode ArchiveImages
        {
            get { return IsSerializing ? _archiveImages : CheckAgainstGroupSetting("ArchiveImages", _archiveImages); }
            set { _archiveImages = value; RaisePropertyChanged("ArchiveImages"); }
        }
        private EdgeSecurityMode _archiveImages;

        /// <summary>
        /// Ordinal 11 packs into byte 2 at shift 6, so byte 2 holds the Imaging group and two other
        /// Imaging members as well.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Imaging, PropertyOrdinal = 11, Summary = "Access to SmartCepth")]
        [Description("MelsaFen")]
        [DataMember()]
        public EdgeSecurityMode MelsaFen
        {
            get { return IsSerializing ? _melsaFen : CheckAgainstGroupSetting("MelsaFen", _melsaFen); }
            set { _melsaFen = value; RaisePropertyChanged("MelsaFen"); }
        }
        private EdgeSecurityMode _melsaFen = EdgeSecurityMode.ReadOnly;

        #endregion

        #region Scheduling

        /// <summary>
        /// Group for Scheduling. Ordinal 1 packs into byte 0 at shift 2. It starts ReadOnly rather
        /// than Undefined, so on a new model each Scheduling member reads ReadOnly until the group
        /// is set to Undefined.
        /// </summary>
        [Description("Scheduling")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Scheduling, PropertyOrdinal = 1, IsSecurityGroup = true, Summary = "Control access to all scheduling functions within Edge")]
        [DataMember()]
        public EdgeSecurityMode SchedulingGroup
        {
            get { return _schedulingGroup; }
            set
            {
                _schedulingGroup = value;
                RaisePropertyChanged("SchedulingGroup");
                FireChildSecuritySettingsChanged("SchedulingGroup");
            }
        }
        private EdgeSecurityMode _schedulingGroup = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 2 packs into byte 0 at shift 4.
        /// </summary>
        [Description("Scheduler")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Scheduling, PropertyOrdinal = 2, Summary = "Full access is required to schedule appointments.  Read-only will allow viewing the scheduler only.")]
        public EdgeSecurityMode Scheduler
        {
            get { return IsSerializing ? _scheduler : CheckAgainstGroupSetting("Scheduler", _scheduler); }
            set { _scheduler = value; RaisePropertyChanged("Scheduler"); }
        }
        private EdgeSecurityMode _scheduler = EdgeSecurityMode.ReadOnly;
        
        /// <summary>
        /// Ordinal 4 packs into byte 1 at shift 0.
        /// </summary>
        [Description("Applied Templates")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Scheduling, PropertyOrdinal = 4, Summary = "Edit applied templates.")]
        [DataMember()]
        public EdgeSecurityMode AppliedTemplates
        {
            get { return IsSerializing ? _appliedTemplates : CheckAgainstGroupSetting("AppliedTemplates", _appliedTemplates); }
            set { _appliedTemplates = value; RaisePropertyChanged("AppliedTemplates"); }
        }
        private EdgeSecurityMode _appliedTemplates;

        /// <summary>
        /// Ordinal 5 packs into byte 1 at shift 2.
        /// </summary>
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Scheduling, PropertyOrdinal = 5, Summary = "Access to scheduling editors.")]
        [Description("Scheduling Editors")]
        public EdgeSecurityMode SchedulingEditors
        {
            get { return IsSerializing ? _schedulingEditors : CheckAgainstGroupSetting("SchedulingEditors", _schedulingEditors); }
            set { _schedulingEditors = value; RaisePropertyChanged("SchedulingEditors"); }
        }
        private EdgeSecurityMode _schedulingEditors = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 6 packs into byte 1 at shift 4.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Scheduling, PropertyOrdinal = 6, Summary = "Edit template schedules.")]
        [DataMember()]
        [Description("Template Schedules")]
        public EdgeSecurityMode TemplateSchedules
        {
            get { return IsSerializing ? _templateSchedules : CheckAgainstGroupSetting("TemplateSchedules", _templateSchedules); }
            set { _templateSchedules = value; RaisePropertyChanged("TemplateSchedules"); }
        }
        private EdgeSecurityMode _templateSchedules;
        
        /// <summary>
        /// Ordinal 7 packs into byte 1 at shift 6, so ordinals 4 to 7 fill byte 1 exactly.
        /// </summary>
        [DataMember()]
        [Description("Appointment Reporting")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Scheduling, PropertyOrdinal = 7, Summary = "Access to appointment reporting.")]
        public EdgeSecurityMode AppointmentReports
        {
            get { return IsSerializing ? _appointmentReports : CheckAgainstGroupSetting("AppointmentReports", _appointmentReports); }
            set { _appointmentReports = value; RaisePropertyChanged("AppointmentReports"); }
        }
        private EdgeSecurityMode _appointmentReports;

        /// <summary>
        /// Ordinal 112 packs into byte 28 at shift 0. Its FullAccess default is masked by
        /// SchedulingGroup's ReadOnly on a new model.
        /// </summary>
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Scheduling, PropertyOrdinal = 112, Summary = "Controls whether or not multiple appointments can occupy the same Scheduler cell.")]
        [Description("Allow overbooking in Scheduler")]
        public EdgeSecurityMode AllowScheduleOverbooking
        {
            get { return IsSerializing ? _allowScheduleOverbooking : CheckAgainstGroupSetting("AllowScheduleOverbooking", _allowScheduleOverbooking); }
            set { _allowScheduleOverbooking = value; RaisePropertyChanged("AllowScheduleOverbooking"); }
        }
        private EdgeSecurityMode _allowScheduleOverbooking = EdgeSecurityMode.FullAccess;

        #endregion

        #region Patient Financial

        /// <summary>
        /// Group for PatientFinancial. Ordinal 21 packs into byte 5 at shift 2. It starts NoAccess,
        /// so every PatientFinancial member reads NoAccess on a new model.
        /// </summary>
        [Description("Patient Financial")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientFinancial, PropertyOrdinal = 21, IsSecurityGroup = true, Summary = "Controls access to patient specific financials")]
        [DataMember()]
        public EdgeSecurityMode PatientFinancialGroup
        {
            get { return _patientFinancialGroup; }
            set
            {
                _patientFinancialGroup = value;
                RaisePropertyChanged("PatientFinancialGroup");
                FireChildSecuritySettingsChanged("PatientFinancialGroup");
            }
        }
        private EdgeSecurityMode _patientFinancialGroup = EdgeSecurityMode.NoAccess;

        /// <summary>
        /// Ordinal 22 packs into byte 5 at shift 4.
        /// </summary>
        [DataMember()]
        [Description("Post Receipts And Charges")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientFinancial, PropertyOrdinal = 22, Summary = "Post receipts and charges.")]
        public EdgeSecurityMode PostReceiptsAndCharges
        {
            get { return IsSerializing ? _postReceiptsAndCharges : CheckAgainstGroupSetting("PostReceiptsAndCharges", _postReceiptsAndCharges); }
            set { _postReceiptsAndCharges = value; RaisePropertyChanged("PostReceiptsAndCharges"); }
        }
        private EdgeSecurityMode _postReceiptsAndCharges;

        /// <summary>
        /// Ordinal 23 packs into byte 5 at shift 6.
        /// </summary>
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientFinancial, PropertyOrdinal = 23, Summary = "Adjust charges.")]
        [Description("Adjust Charges")]
        public EdgeSecurityMode AdjustCharges
        {
            get { return IsSerializing ? _adjustCharges : CheckAgainstGroupSetting("AdjustCharges", _adjustCharges); }
            set { _adjustCharges = value; RaisePropertyChanged("AdjustCharges"); }
        }
        private EdgeSecurityMode _adjustCharges;

        /// <summary>
        /// Ordinal 24 packs into byte 6 at shift 0.
        /// </summary>
        [Description("Adjust Receipts")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientFinancial, PropertyOrdinal = 24, Summary = "Adjust receipts.")]
        public EdgeSecurityMode AdjustReceipts
        {
            get { return IsSerializing ? _adjustReceipts : CheckAgainstGroupSetting("AdjustReceipts", _adjustReceipts); }
            set { _adjustReceipts = value; RaisePropertyChanged("AdjustReceipts"); }
        }
        private EdgeSecurityMode _adjustReceipts;

        /// <summary>
        /// Ordinal 25 packs into byte 6 at shift 2.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientFinancial, PropertyOrdinal = 25, Summary = "Issue refunds.")]
        [DataMember()]
        [Description("Issue Refunds")]
        public EdgeSecurityMode IssueRefunds
        {
            get { return IsSerializing ? _issueRefunds : CheckAgainstGroupSetting("IssueRefunds", _issueRefunds); }
            set { _issueRefunds = value; RaisePropertyChanged("IssueRefunds"); }
        }
        private EdgeSecurityMode _issueRefunds;

        /// <summary>
        /// Ordinal 26 packs into byte 6 at shift 4. Its ReadOnly default stays hidden behind the
        /// group's NoAccess until the group becomes Undefined.
        /// </summary>
        [DataMember()]
        [Description("Patient Ledger")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientFinancial, PropertyOrdinal = 26, Summary = "View patient ledger.")]
        public EdgeSecurityMode ViewPatientLedger
        {
            get { return IsSerializing ? _viewPatientLedger : CheckAgainstGroupSetting("ViewPatientLedger", _viewPatientLedger); }
            set { _viewPatientLedger = value; RaisePropertyChanged("ViewPatientLedger"); }
        }
        private EdgeSecurityMode _viewPatientLedger = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 104 packs into byte 26 at shift 0. Its Description text equals the group's; the
        /// attribute only has to be present with content, not unique.
        /// </summary>
        [DataMember()]
        [Description("Patient Financial")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientFinancial, PropertyOrdinal = 104, Summary = "View patient financial.")]
        public EdgeSecurityMode ViewPatientFinancial
        {
            get { return IsSerializing ? _viewPatientFinancial : CheckAgainstGroupSetting("ViewPatientFinancial", _viewPatientFinancial); }
            set { _viewPatientFinancial = value; RaisePropertyChanged("ViewPatientFinancial"); }
        }
        private EdgeSecurityMode _viewPatientFinancial = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 27 packs into byte 6 at shift 6.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientFinancial, PropertyOrdinal = 27, Summary = "Access to patient financial reporting.")]
        [DataMember()]
        [Description("Patient Financial Reporting")]
        public EdgeSecurityMode FinancialReporting
        {
            get { return IsSerializing ? _financialReporting : CheckAgainstGroupSetting("FinancialReporting", _financialReporting); }
            set { _financialReporting = value; RaisePropertyChanged("FinancialReporting"); }
        }
        private EdgeSecurityMode _financialReporting;

        /// <summary>
        /// Ordinal 28 packs into byte 7 at shift 0.
        /// </summary>
        [DataMember()]
        [Description("Payments on File")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientFinancial, PropertyOrdinal = 28, Summary = "Controls ability to create, modify and delete a payment on file.")]
        public EdgeSecurityMode ModifyPaymentsOnFile
        {
            get { return IsSerializing ? _modifyPaymentsOnFile : CheckAgainstGroupSetting("ModifyPaymentsOnFile", _modifyPaymentsOnFile); }
            set { _modifyPaymentsOnFile = value; RaisePropertyChanged("ModifyPaymentsOnFile"); }
        }
        private EdgeSecurityMode _modifyPaymentsOnFile;

        /// <summary>
        /// Ordinal 29 packs into byte 7 at shift 2.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientFinancial, PropertyOrdinal = 29, Summary = "Controls ability to create a new contract and to delete empty unused contracts.")]
        [DataMember()]
        [Description("Create/Delete Contracts")]
        public EdgeSecurityMode CreateContract
        {
            get { return IsSerializing ? _createContract : CheckAgainstGroupSetting("CreateContract", _createContract); }
            set { _createContract = value; RaisePropertyChanged("CreateContract"); }
        }
        private EdgeSecurityMode _createContract;

        /// <summary>
        /// Ordinal 30 packs into byte 7 at shift 4.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientFinancial, PropertyOrdinal = 30, Summary = "Controls ability to edit an existing contract.")]
        [DataMember()]
        [Description("Edit Contract")]
        public EdgeSecurityMode EditContract
        {
            get { return IsSerializing ? _editContract : CheckAgainstGroupSetting("EditContract", _editContract); }
            set { _editContract = value; RaisePropertyChanged("EditContract"); }
        }
        private EdgeSecurityMode _editContract;

        /// <summary>
        /// Ordinal 31 packs into byte 7 at shift 6, so ordinals 28 to 31 fill byte 7.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientFinancial, PropertyOrdinal = 31, Summary = "Controls ability to create and edit a contract proposal.  Creating a contract from a proposal is controlled by the 'Create Contract' security setting.")]
        [DataMember()]
        [Description("Contract Proposals")]
        public EdgeSecurityMode CreateContractProposals
        {
            get { return IsSerializing ? _createContractProposals : CheckAgainstGroupSetting("CreateContractProposals", _createContractProposals); }
            set { _createContractProposals = value; RaisePropertyChanged("CreateContractProposals"); }
        }
        private EdgeSecurityMode _createContractProposals;
        
        /// <summary>
        /// Ordinal 115 packs into byte 28 at shift 6.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientFinancial, PropertyOrdinal = 115, Summary = "Controls the ability to change the total amount of a contract after it has been created.")]
        [Description("ChangeTreatmentFee")]
        [DataMember()]
        public EdgeSecurityMode ChangeTreatmentFee
        {
            get { return IsSerializing ? _changeTreatmentFee : CheckAgainstGroupSetting("ChangeTreatmentFee", _changeTreatmentFee); }
            set { _changeTreatmentFee = value; RaisePropertyChanged("ChangeTreatmentFee"); }
        }
        private EdgeSecurityMode _changeTreatmentFee;

        /// <summary>
        /// Ordinal 122 packs into byte 30 at shift 4.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientFinancial, PropertyOrdinal = 122, Summary = "Controls the ability to delete/change contract fees that are in the past.")]
        [Description("Change Past Contract Fees")]
        [DataMember()]
        public EdgeSecurityMode ChangePastContractFees
        {
            get { return IsSerializing ? _changePastContractFees : CheckAgainstGroupSetting("ChangePastContractFees", _changePastContractFees); }
            set { _changePastContractFees = value; RaisePropertyChanged("ChangePastContractFees"); }
        }
        private EdgeSecurityMode _changePastContractFees;

        #endregion

        #region Office Financial

        /// <summary>
        /// Group for OfficeFinancial. Ordinal 33 packs into byte 8 at shift 2. It starts NoAccess,
        /// masking its members on a new model.
        /// </summary>
        [DataMember()]
        [Description("Office Financial")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.OfficeFinancial, PropertyOrdinal = 33, IsSecurityGroup = true, Summary = "Controls access to office wide financial aspects of Edge")]
        public EdgeSecurityMode OfficeFinancialGroup
        {
            get { return _officeFinancialGroup; }
            set
            {
                _officeFinancialGroup = value;
                RaisePropertyChanged("OfficeFinancialGroup");
                FireChildSecuritySettingsChanged("OfficeFinancialGroup");
            }
        }
        private EdgeSecurityMode _officeFinancialGroup = EdgeSecurityMode.NoAccess;

        /// <summary>
        /// Ordinal 34 packs into byte 8 at shift 4.
        /// </summary>
        [Description("Post Late Fees")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.OfficeFinancial, PropertyOrdinal = 34, Summary = "Allows viewing and posting of late fees")]
        [DataMember()]
        public EdgeSecurityMode PostLateFees
        {
            get { return IsSerializing ? _postLateFees : CheckAgainstGroupSetting("PostLateFees", _postLateFees); }
            set { _postLateFees = value; RaisePropertyChanged("PostLateFees"); }
        }
        private EdgeSecurityMode _postLateFees = EdgeSecurityMode.NoAccess;

        /// <summary>
        /// Ordinal 35 packs into byte 8 at shift 6.
        /// </summary>
        [Description("Post Auto Receipts")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.OfficeFinancial, PropertyOrdinal = 35, Summary = "Allows current auto-receipts to be viewed and posted")]
        public EdgeSecurityMode PostAutoReceipts
        {
            get { return IsSerializing ? _postAutoReceipts : CheckAgainstGroupSetting("PostAutoReceipts", _postAutoReceipts); }
            set { _postAutoReceipts = value; RaisePropertyChanged("PostAutoReceipts"); }
        }
        private EdgeSecurityMode _postAutoReceipts = EdgeSecurityMode.NoAccess;

        /// <summary>
        /// Ordinal 38 packs into byte 9 at shift 4.
        /// </summary>
        [Description("Finalize Transaction Report")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.OfficeFinancial, PropertyOrdinal = 38, Summary = "Full access is required to finalize a transaction report.")]
        public EdgeSecurityMode FinalizeTransactionReport
        {
            get { return IsSerializing ? _finalizeTransactionReport : CheckAgainstGroupSetting("FinalizeTransactionReport", _finalizeTransactionReport); }
            set { _finalizeTransactionReport = value; RaisePropertyChanged("FinalizeTransactionReport"); }
        }
        private EdgeSecurityMode _finalizeTransactionReport = EdgeSecurityMode.NoAccess;
       
        /// <summary>
        /// Classified as Insurance, so InsuranceGroup governs and notifies it, not
        /// OfficeFinancialGroup, even though it sits among the office financial settings. Ordinal
        /// 40 packs into byte 10 at shift 0.
        /// </summary>
        [DataMember()]
        [Description("Insurance Editors")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Insurance, PropertyOrdinal = 40, Summary = "Control access to the insurance editors")]
        public EdgeSecurityMode InsuranceEditors
        {
            get { return IsSerializing ? _insuranceEditors : CheckAgainstGroupSetting("InsuranceEditors", _insuranceEditors); }
            set { _insuranceEditors = value; RaisePropertyChanged("InsuranceEditors"); }
        }
        private EdgeSecurityMode _insuranceEditors;

        /// <summary>
        /// Ordinal 36 packs into byte 9 at shift 0.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.OfficeFinancial, PropertyOrdinal = 36, Summary = "Control access to the financial editors")]
        [DataMember()]
        [Description("Financial Editors")]
        public EdgeSecurityMode FinancialEditors
        {
            get { return IsSerializing ? _financialEditors : CheckAgainstGroupSetting("FinancialEditors", _financialEditors); }
            set { _financialEditors = value; RaisePropertyChanged("FinancialEditors"); }
        }
        private EdgeSecurityMode _financialEditors;

        /// <summary>
        /// Ordinal 37 packs into byte 9 at shift 2.
        /// </summary>
        [DataMember()]
        [Description("Office Financial Reports")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.OfficeFinancial, PropertyOrdinal = 37, Summary = "Control access to office financial reports (Transaction Report, A/R Aging, etc.)")]
        public EdgeSecurityMode OfficeFinancialReports
        {
            get { return IsSerializing ? _officeFinancialReports : CheckAgainstGroupSetting("OfficeFinancialReports", _officeFinancialReports); }
            set { _officeFinancialReports = value; RaisePropertyChanged("OfficeFinancialReports"); }
        }
        private EdgeSecurityMode _officeFinancialReports;

        /// <summary>
        /// Ordinal 128 is the highest on this class, so it sets the packed array length to 33 bytes
        /// and sits alone in the last byte.
        /// </summary>
        [Description("Office Financial Mail Merge and Subgrouping")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.OfficeFinancial, PropertyOrdinal = 128, Summary = "Controls access to office financial mail merge documents and subgrouping")]
        public EdgeSecurityMode OfficeFinancialMailMergeSubgrouping
        {
            get { return IsSerializing ? _officeFinancialMailMergeSubgrouping : CheckAgainstGroupSetting("OfficeFinancialMailMergeSubgrouping", _officeFinancialMailMergeSubgrouping); }
            set { _officeFinancialMailMergeSubgrouping = value; RaisePropertyChanged("OfficeFinancialMailMergeSubgrouping"); }
        }
        private EdgeSecurityMode _officeFinancialMailMergeSubgrouping;

        /// <summary>
        /// Ordinal 98 packs into byte 24 at shift 4. The blank line between the attributes and the
        /// property has no effect on them.
        /// </summary>
        [DataMember()]
        [Description("Change Posting Date")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.OfficeFinancial, PropertyOrdinal = 98, Summary = "Allows posting transaction to dates other than the current date")]

        public EdgeSecurityMode ChangePostingDate
        {
            get { return IsSerializing ? _changePostingDate : CheckAgainstGroupSetting("ChangePostingDate", _changePostingDate); }
            set { _changePostingDate = value; RaisePropertyChanged("ChangePostingDate"); }
        }
        private EdgeSecurityMode _changePostingDate = EdgeSecurityMode.NoAccess;

        /// <summary>
        /// Ordinal 99 packs into byte 24 at shift 6.
        /// </summary>
        [Description("Change Deposit Slip Status")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.OfficeFinancial, PropertyOrdinal = 99, Summary = "Allows a receipt to be included or excluded from the current deposit slip")]
        public EdgeSecurityMode ChangeDepositSlipStatus
        {
            get { return IsSerializing ? _changeDepositSlipStatus : CheckAgainstGroupSetting("ChangeDepositSlipStatus", _changeDepositSlipStatus); }
            set { _changeDepositSlipStatus = value; RaisePropertyChanged("ChangeDepositSlipStatus"); }
        }
        private EdgeSecurityMode _changeDepositSlipStatus = EdgeSecurityMode.NoAccess;

        /// <summary>
        /// Ordinal 120 packs into byte 30 at shift 0.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.OfficeFinancial, PropertyOrdinal = 120, Summary = "Controls access to the system wide financial settings.")]
        [Description("System Financial Editors")]
        [DataMember()]
        public EdgeSecurityMode SystemFinancialEditors
        {
            get { return IsSerializing ? _systemFinancialEditors : CheckAgainstGroupSetting("SystemFinancialEditors", _systemFinancialEditors); }
            set { _systemFinancialEditors = value; RaisePropertyChanged("SystemFinancialEditors"); }
        }
        private EdgeSecurityMode _systemFinancialEditors;

        /// <summary>
        /// Ordinal 121 packs into byte 30 at shift 2. Its FullAccess default is masked by the
        /// group's NoAccess on a new model.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.OfficeFinancial, PropertyOrdinal = 121, Summary = "This setting only applies to users that have access to change posting dates.  When set to no access, the posting date can only be changed to a date in the current month.")]
        [Description("Change Posting Date Outside Current Month")]
        [DataMember()]
        public EdgeSecurityMode ChangePostingDateOutsideCurrentMonth
        {
            get { return IsSerializing ? _changePostingDateOutsideCurrentMonth : CheckAgainstGroupSetting("ChangePostingDateOutsideCurrentMonth", _changePostingDateOutsideCurrentMonth); }
            set { _changePostingDateOutsideCurrentMonth = value; RaisePropertyChanged("ChangePostingDateOutsideCurrentMonth"); }
        }
        private EdgeSecurityMode _changePostingDateOutsideCurrentMonth = EdgeSecurityMode.FullAccess;

        #endregion

        #region Insurance

        /// <summary>
        /// Group for Insurance. Ordinal 39 packs into byte 9 at shift 6, sharing byte 9 with
        /// OfficeFinancial ordinals 36 to 38; bytes are shared across classifications. It starts
        /// Undefined.
        /// </summary>
        [Description("Insurance")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Insurance, PropertyOrdinal = 39, IsSecurityGroup = true, Summary = "Controls access to Insurance functions within Edge")]
        [DataMember()]
        public EdgeSecurityMode InsuranceGroup
        {
            get { return _insuranceGroup; }
            set
            {
                _insuranceGroup = value;
                RaisePropertyChanged("InsuranceGroup");
                FireChildSecuritySettingsChanged("InsuranceGroup");
            }
        }
        private EdgeSecurityMode _insuranceGroup = EdgeSecurityMode.Undefined;

        /// <summary>
        /// Ordinal 103 packs into byte 25 at shift 6.
        /// </summary>
        [Description("Patient Insurance Details")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Insurance, PropertyOrdinal = 103, Summary = "Full access is required to create, edit, or delete an insurance detail.")]
        [DataMember()]
        public EdgeSecurityMode CreateDeleteInsuranceDetail
        {
            get { return IsSerializing ? _createDeleteInsuranceDetail : CheckAgainstGroupSetting("CreateDeleteInsuranceDetail", _createDeleteInsuranceDetail); }
            set { _createDeleteInsuranceDetail = value; RaisePropertyChanged("CreateDeleteInsuranceDetail"); }
        }
        private EdgeSecurityMode _createDeleteInsuranceDetail;

        /// <summary>
        /// Ordinal 43 packs into byte 10 at shift 6.
        /// </summary>
        [Description("Electronic Insurance")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Insurance, PropertyOrdinal = 43, Summary = "Access to electronic insurance.  Read-only access allows for submitting claims to the queue.  Full-access is required to delete or submit claims from the queue.")]
        public EdgeSecurityMode ElectronicInsurance
        {
            get { return IsSerializing ? _electronicInsurance : CheckAgainstGroupSetting("ElectronicInsurance", _electronicInsurance); }
            set { _electronicInsurance = value; RaisePropertyChanged("ElectronicInsurance"); }
        }
        private EdgeSecurityMode _electronicInsurance;

        /// <summary>
        /// Ordinal 44 packs into byte 11 at shift 0. Its FullAccess default shows while
        /// InsuranceGroup is Undefined.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Insurance, PropertyOrdinal = 44, Summary = "Allow the operator to submit paper insurance claims")]
        [Description("Paper Insurance Submission")]
        [DataMember()]
        public EdgeSecurityMode PaperInsuranceSubmission
        {
            get { return IsSerializing ? _paperInsuranceSubmission : CheckAgainstGroupSetting("PaperInsuranceSubmission", _paperInsuranceSubmission); }
            set { _paperInsuranceSubmission = value; RaisePropertyChanged("PaperInsuranceSubmission"); }
        }
        private EdgeSecurityMode _paperInsuranceSubmission = EdgeSecurityMode.FullAccess;

        #endregion

        #region Person Tracker

        /// <summary>
        /// Group for PatientTracker. Ordinal 45 packs into byte 11 at shift 2. It starts ReadOnly,
        /// so members read ReadOnly on a new model.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientTracker, PropertyOrdinal = 45, IsSecurityGroup = true, Summary = "Controls access to Patient Tracker within Edge")]
        [DataMember()]
        [Description("Patient Tracker")]
        public EdgeSecurityMode PatientTrackerGroup
        {
            get { return _patientTrackerGroup; }
            set
            {
                _patientTrackerGroup = value;
                RaisePropertyChanged("PatientTrackerGroup");
                FireChildSecuritySettingsChanged("PatientTrackerGroup");
            }
        }
        private EdgeSecurityMode _patientTrackerGroup = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 46 packs into byte 11 at shift 4.
        /// </summary>
        [DataMember()]
        [Description("Sign-In")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientTracker, PropertyOrdinal = 46, Summary = "Open Sign-In.")]
        public EdgeSecurityMode SignIn
        {
            get { return IsSerializing ? _signIn : CheckAgainstGroupSetting("SignIn", _signIn); }
            set { _signIn = value; RaisePropertyChanged("SignIn"); }
        }
        private EdgeSecurityMode _signIn;

        /// <summary>
        /// Ordinal 48 packs into byte 12 at shift 0, in the same byte as the PracticeAdministration
        /// group at shift 4.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientTracker, PropertyOrdinal = 48, Summary = "Open Patient Tracker.")]
        [DataMember()]
        [Description("Patient Tracker")]
        public EdgeSecurityMode PatientTracker
        {
            get { return IsSerializing ? _patientTracker : CheckAgainstGroupSetting("PatientTracker", _patientTracker); }
            set { _patientTracker = value; RaisePropertyChanged("PatientTracker"); }
        }
        private EdgeSecurityMode _patientTracker = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 49 packs into byte 12 at shift 2.
        /// </summary>
        [Description("Patient Tracker Editors")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientTracker, PropertyOrdinal = 49, Summary = "Access to Patient Tracker editors.")]
        [DataMember()]
        public EdgeSecurityMode PatientTrackerEditors
        {
            get { return IsSerializing ? _patientTrackerEditors : CheckAgainstGroupSetting("PatientTrackerEditors", _patientTrackerEditors); }
            set { _patientTrackerEditors = value; RaisePropertyChanged("PatientTrackerEditors"); }
        }
        private EdgeSecurityMode _patientTrackerEditors = EdgeSecurityMode.ReadOnly;

        #endregion

        #region Time Clock

        /// <summary>
        /// Group for TimeClock. Ordinal 58 packs into byte 14 at shift 4. It starts Undefined.
        /// </summary>
        [Description("Time Clock")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.TimeClock, PropertyOrdinal = 58, IsSecurityGroup = true, Summary = "Controls access to time-clock features.")]
        [DataMember()]
        public EdgeSecurityMode TimeClockGroup
        {
            get { return _timeClockGroup; }
            set
            {
                _timeClockGroup = value;
                RaisePropertyChanged("TimeClockGroup");
                FireChildSecuritySettingsChanged("TimeClockGroup");
            }
        }
        private EdgeSecurityMode _timeClockGroup = EdgeSecurityMode.Undefined;

        /// <summary>
        /// Ordinal 111 packs into byte 27 at shift 6.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.TimeClock, PropertyOrdinal = 111, Summary = "Access to sign in and out")]
        [Description("Time Clock Sign In/Out")]
        [DataMember()]
        public EdgeSecurityMode TimeClockSignInOut
        {
            get { return IsSerializing ? _timeClockSignInOut : CheckAgainstGroupSetting("TimeClockSignInOut", _timeClockSignInOut); }
            set { _timeClockSignInOut = value; RaisePropertyChanged("TimeClockSignInOut"); }
        }
        private EdgeSecurityMode _timeClockSignInOut = EdgeSecurityMode.FullAccess;
        
        /// <summary>
        /// Ordinal 61 packs into byte 15 at shift 2. The backing field's casing differs from the
        /// property's, but only the literal passed to CheckAgainstGroupSetting has to match the
        /// property name, and it does.
        /// </summary>
        [DataMember()]
        [Description("All Employee Time Sheets")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.TimeClock, PropertyOrdinal = 61, Summary = "Access to all employee time sheets.")]
        public EdgeSecurityMode EmployeeTimeSheet
        {
            get { return IsSerializing ? _employeeTimesheet : CheckAgainstGroupSetting("EmployeeTimeSheet", _employeeTimesheet); }
            set { _employeeTimesheet = value; RaisePropertyChanged("EmployeeTimeSheet"); }
        }
        private EdgeSecurityMode _employeeTimesheet;

        /// <summary>
        /// Ordinal 60 packs into byte 15 at shift 0.
        /// </summary>
        [Description("Personal Time Sheet")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.TimeClock, PropertyOrdinal = 60, Summary = "Edit personal time sheet.")]
        [DataMember()]
        public EdgeSecurityMode PersonalTimeSheet
        {
            get { return IsSerializing ? _personalTimeSheet : CheckAgainstGroupSetting("PersonalTimeSheet", _personalTimeSheet); }
            set { _personalTimeSheet = value; RaisePropertyChanged("PersonalTimeSheet"); }
        }
        private EdgeSecurityMode _personalTimeSheet = EdgeSecurityMode.FullAccess;

        /// <summary>
        /// Ordinal 59 packs into byte 14 at shift 6.
        /// </summary>
        [DataMember()]
        [Description("Time Clock Category Editor")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.TimeClock, PropertyOrdinal = 59, Summary = "Access to time clock category editor")]
        public EdgeSecurityMode TimeClockEditors
        {
            get { return IsSerializing ? _timeClockEditors : CheckAgainstGroupSetting("TimeClockEditors", _timeClockEditors); }
            set { _timeClockEditors = value; RaisePropertyChanged("TimeClockEditors"); }
        }
        private EdgeSecurityMode _timeClockEditors = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 62 packs into byte 15 at shift 4.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.TimeClock, PropertyOrdinal = 62, Summary = "Print timesheets.")]
        [Description("Print Time Sheets")]
        [DataMember()]
        public EdgeSecurityMode PrintTimeSheets
        {
            get { return IsSerializing ? _printTimeSheets : CheckAgainstGroupSetting("PrintTimeSheets", _printTimeSheets); }
            set { _printTimeSheets = value; RaisePropertyChanged("PrintTimeSheets"); }
        }
        private EdgeSecurityMode _printTimeSheets;
        #endregion

        #region Treatment

        /// <summary>
        /// Group for Treatment. Ordinal 63 packs into byte 15 at shift 6, after three TimeClock
        /// settings in the same byte. It starts Undefined.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Treatment, PropertyOrdinal = 63, IsSecurityGroup = true, Summary = "Controls access to treatment functionality")]
        [DataMember()]
        [Description("Treatment")]
        public EdgeSecurityMode TreatmentGroup
        {
            get { return _treatmentGroup; }
            set
            {
                _treatmentGroup = value;
                RaisePropertyChanged("TreatmentGroup");
                FireChildSecuritySettingsChanged("TreatmentGroup");
            }
        }
        private EdgeSecurityMode _treatmentGroup = EdgeSecurityMode.Undefined;

        /// <summary>
        /// Ordinal 64 packs into byte 16 at shift 0.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Treatment, PropertyOrdinal = 64, Summary = "Access to Tx. Hub editors.")]
        [Description("Treatment Hub Editors")]
        [DataMember()]
        public EdgeSecurityMode TxHubEditors
        {
            get { return IsSerializing ? _txHubEditors : CheckAgainstGroupSetting("TxHubEditors", _txHubEditors); }
            set { _txHubEditors = value; RaisePropertyChanged("TxHubEditors"); }
        }
        private EdgeSecurityMode _txHubEditors;

        /// <summary>
        /// Ordinal 65 packs into byte 16 at shift 2.
        /// </summary>
        [Description("Findings Editors")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Treatment, PropertyOrdinal = 65, Summary = "Access to Findings editors.")]
        public EdgeSecurityMode FindingsEditors
        {
            get { return IsSerializing ? _findingsEditors : CheckAgainstGroupSetting("FindingsEditors", _findingsEditors); }
            set { _findingsEditors = value; RaisePropertyChanged("FindingsEditors"); }
        }
        private EdgeSecurityMode _findingsEditors = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 67 packs into byte 16 at shift 6.
        /// </summary>
        [DataMember()]
        [Description("Treatment Hub")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Treatment, PropertyOrdinal = 67, Summary = "View and change Tx. Chart and Tx. Plan.")]
        public EdgeSecurityMode TxHub
        {
            get { return IsSerializing ? _txHub : CheckAgainstGroupSetting("TxHub", _txHub); }
            set { _txHub = value; RaisePropertyChanged("TxHub"); }
        }
        private EdgeSecurityMode _txHub;


        /// <summary>
        /// Ordinal 69 packs into byte 17 at shift 2.
        /// </summary>
        [DataMember()]
        [Description("SignTxHubEntries")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Treatment, PropertyOrdinal = 69, Summary = "Sign Tx. Chart Entries")]
        public EdgeSecurityMode SignTxHubEntries
        {
            get { return IsSerializing ? _signTxHubEntries : CheckAgainstGroupSetting("SignTxHubEntries", _signTxHubEntries); }
            set { _signTxHubEntries = value; RaisePropertyChanged("SignTxHubEntries"); }
        }
        private EdgeSecurityMode _signTxHubEntries;

        /// <summary>
        /// Ordinal 68 packs into byte 17 at shift 0.
        /// </summary>
        [Description("Treatment Sequence")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Treatment, PropertyOrdinal = 68, Summary = "View and change Tx. Sequence.")]
        [DataMember()]
        public EdgeSecurityMode TxSequence
        {
            get { return IsSerializing ? _txSequence : CheckAgainstGroupSetting("TxSequence", _txSequence); }
            set { _txSequence = value; RaisePropertyChanged("TxSequence"); }
        }
        private EdgeSecurityMode _txSequence;

        /// <summary>
        /// Ordinal 66 packs into byte 16 at shift 4.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Treatment, PropertyOrdinal = 66, Summary = "View and change Findings.")]
        [DataMember()]
        [Description("Findings")]
        public EdgeSecurityMode Findings
        {
            get { return IsSerializing ? _findings : CheckAgainstGroupSetting("Findings", _findings); }
            set { _findings = value; RaisePropertyChanged("Findings"); }
        }
        private EdgeSecurityMode _findings;

        /// <summary>
        /// Ordinal 114 packs into byte 28 at shift 4.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.Treatment, PropertyOrdinal = 114, Summary = "View and change treatment start date.")]
        [DataMember()]
        [Description("Treatment Start Date")]
        public EdgeSecurityMode TreatmentStartDate
        {
            get { return IsSerializing ? _treatmentStartDate : CheckAgainstGroupSetting("TreatmentStartDate", _treatmentStartDate); }
            set { _treatmentStartDate = value; RaisePropertyChanged("TreatmentStartDate"); }
        }
        private EdgeSecurityMode _treatmentStartDate;

        #endregion

        #region Patient Record

        /// <summary>
        /// Group for PatientRecord. Ordinal 70 packs into byte 17 at shift 4. It starts Undefined.
        /// </summary>
        [Description("Patient Record")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRecord, PropertyOrdinal = 70, IsSecurityGroup = true, Summary = "Controls access to a patients record")]
        [DataMember()]
        public EdgeSecurityMode PatientRecordGroup
        {
            get { return _patientRecordGroup; }
            set
            {
                _patientRecordGroup = value;
                RaisePropertyChanged("PatientRecordGroup");
                FireChildSecuritySettingsChanged("PatientRecordGroup");
            }
        }
        private EdgeSecurityMode _patientRecordGroup = EdgeSecurityMode.Undefined; 

        /// <summary>
        /// Ordinal 71 packs into byte 17 at shift 6. Its Description matches the group's.
        /// </summary>
        [Description("Patient Record")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRecord, PropertyOrdinal = 71, Summary = "Open Patient record.")]
        [DataMember()]
        public EdgeSecurityMode PatientRecord
        {
            get { return IsSerializing ? _patientRecord : CheckAgainstGroupSetting("PatientRecord", _patientRecord); }
            set { _patientRecord = value; RaisePropertyChanged("PatientRecord"); }
        }
        private EdgeSecurityMode _patientRecord;

        /// <summary>
        /// Ordinal 108 packs into byte 27 at shift 0.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRecord, PropertyOrdinal = 108, Summary = "Access to appliance tracking.")]
        [DataMember()]
        [Description("Appliance Tracking")]
        public EdgeSecurityMode ApplianceTracking
        {
            get { return IsSerializing ? _applianceTracking : CheckAgainstGroupSetting("ApplianceTracking", _applianceTracking); }
            set { _applianceTracking = value; RaisePropertyChanged("ApplianceTracking"); }
        }
        private EdgeSecurityMode _applianceTracking;
        
        /// <summary>
        /// Ordinal 72 packs into byte 18 at shift 0.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRecord, PropertyOrdinal = 72, Summary = "View and change patient biographical information.")]
        [Description("Patient Biographical")]
        [DataMember()]
        public EdgeSecurityMode PatientBiographical
        {
            get { return IsSerializing ? _patientBiographical : CheckAgainstGroupSetting("PatientBiographical", _patientBiographical); }
            set { _patientBiographical = value; RaisePropertyChanged("PatientBiographical"); }
        }
        private EdgeSecurityMode _patientBiographical;

        /// <summary>
        /// Ordinal 73 packs into byte 18 at shift 2.
        /// </summary>
        [Description("Alerts")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRecord, PropertyOrdinal = 73, Summary = "View and change patient alert information.")]
        public EdgeSecurityMode Alerts
        {
            get { return IsSerializing ? _alerts : CheckAgainstGroupSetting("Alerts", _alerts); }
            set { _alerts = value; RaisePropertyChanged("Alerts"); }
        }
        private EdgeSecurityMode _alerts = EdgeSecurityMode.ReadOnly;
        
        /// <summary>
        /// Ordinal 75 packs into byte 18 at shift 6.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRecord, PropertyOrdinal = 75, Summary = "View and change patient family information.")]
        [Description("Family")]
        [DataMember()]
        public EdgeSecurityMode Family
        {
            get { return IsSerializing ? _family : CheckAgainstGroupSetting("Family", _family); }
            set { _family = value; RaisePropertyChanged("Family"); }
        }
        private EdgeSecurityMode _family;

        /// <summary>
        /// Ordinal 74 packs into byte 18 at shift 4.
        /// </summary>
        [DataMember()]
        [Description("Milestones")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRecord, PropertyOrdinal = 74, Summary = "View and change patient milestone information.")]
        public EdgeSecurityMode Milestones
        {
            get { return IsSerializing ? _milestones : CheckAgainstGroupSetting("Milestones", _milestones); }
            set { _milestones = value; RaisePropertyChanged("Milestones"); }
        }
        private EdgeSecurityMode _milestones;


        /// <summary>
        /// Ordinal 80 packs into byte 20 at shift 0.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRecord, PropertyOrdinal = 80, Summary = "View, update, and merge patient online forms.")]
        [DataMember()]
        [Description("Patient Online Forms")]
        public EdgeSecurityMode PatientOnlineForms
        {
            get { return IsSerializing ? _patientOnlineForms : CheckAgainstGroupSetting("PatientOnlineForms", _patientOnlineForms); }
            set { _patientOnlineForms = value; RaisePropertyChanged("PatientOnlineForms"); }
        }
        private EdgeSecurityMode _patientOnlineForms;

        /// <summary>
        /// Ordinal 77 packs into byte 19 at shift 2.
        /// </summary>
        [Description("Notepad")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRecord, PropertyOrdinal = 77, Summary = "View and change notepad information.")]
        [DataMember()]
        public EdgeSecurityMode PatientNotepad
        {
            get { return IsSerializing ? _patientNotepad : CheckAgainstGroupSetting("PatientNotepad", _patientNotepad); }
            set { _patientNotepad = value; RaisePropertyChanged("PatientNotepad"); }
        }
        private EdgeSecurityMode _patientNotepad;

        /// <summary>
        /// Ordinal 76 packs into byte 19 at shift 0.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRecord, PropertyOrdinal = 76, Summary = "View and change patient correspondence.")]
        [DataMember()]
        [Description("Correspondence")]
        public EdgeSecurityMode PatientCorrespondence
        {
            get { return IsSerializing ? _patientCorrespondence : CheckAgainstGroupSetting("PatientCorrespondence", _patientCorrespondence); }
            set { _patientCorrespondence = value; RaisePropertyChanged("PatientCorrespondence"); }
        }
        private EdgeSecurityMode _patientCorrespondence;

        /// <summary>
        /// Ordinal 123 packs into byte 30 at shift 6.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRecord, PropertyOrdinal = 123, Summary = "Ability to change the office assigned to a patient")]
        [Description("Transfer Office")]
        [DataMember()]
        public EdgeSecurityMode TransferOffice
        {
            get { return IsSerializing ? _transferOffice : CheckAgainstGroupSetting("TransferOffice", _transferOffice); }
            set { _transferOffice = value; RaisePropertyChanged("TransferOffice"); }
        }
        private EdgeSecurityMode _transferOffice = EdgeSecurityMode.FullAccess;

        /// <summary>
        /// Ordinal 124 packs into byte 31 at shift 0.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRecord, PropertyOrdinal = 124, Summary = "Ability to change the orthodontist assigned to a patient")]
        [DataMember()]
        [Description("Transfer Orthodontist")]
        public EdgeSecurityMode TransferOrthodontist
        {
            get { return IsSerializing ? _transferOrthodontist : CheckAgainstGroupSetting("TransferOrthodontist", _transferOrthodontist); }
            set { _transferOrthodontist = value; RaisePropertyChanged("TransferOrthodontist"); }
        }
        private EdgeSecurityMode _transferOrthodontist = EdgeSecurityMode.FullAccess;
        #endregion

        #region General Administration

        /// <summary>
        /// Group for GeneralAdministration. Ordinal 81 packs into byte 20 at shift 2. It starts
        /// ReadOnly, which matches most member defaults here, so a new model reads ReadOnly
        /// throughout this classification.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 81, IsSecurityGroup = true, Summary = "Controls access to general editors.")]
        [Description("General Administration")]
        [DataMember()]
        public EdgeSecurityMode GeneralAdministrationGroup
        {
            get { return _generalAdministrationGroup; }
            set
            {
                _generalAdministrationGroup = value;
                RaisePropertyChanged("GeneralAdministrationGroup");
                FireChildSecuritySettingsChanged("GeneralAdministrationGroup");
            }
        }
        private EdgeSecurityMode _generalAdministrationGroup = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 82 packs into byte 20 at shift 4.
        /// </summary>
        [Description("Default Alert Editor")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 82, Summary = "Access to default alert editor.")]
        [DataMember()]
        public EdgeSecurityMode AlertEditor
        {
            get { return IsSerializing ? _alertEditor : CheckAgainstGroupSetting("AlertEditor", _alertEditor); }
            set { _alertEditor = value; RaisePropertyChanged("AlertEditor"); }
        }
        private EdgeSecurityMode _alertEditor = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 83 packs into byte 20 at shift 6.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 83, Summary = "Access to appliance and destination editor.")]
        [Description("Appliance Editor")]
        [DataMember()]
        public EdgeSecurityMode ApplianceEditor
        {
            get { return IsSerializing ? _applianceEditor : CheckAgainstGroupSetting("ApplianceEditor", _applianceEditor); }
            set { _applianceEditor = value; RaisePropertyChanged("ApplianceEditor"); }
        }
        private EdgeSecurityMode _applianceEditor = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 84 packs into byte 21 at shift 0.
        /// </summary>
        [Description("Contact Category Editor")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 84, Summary = "Access to contact category editor.")]
        [DataMember()]
        public EdgeSecurityMode ContactCategoryEditor
        {
            get { return IsSerializing ? _contactCategoryEditor : CheckAgainstGroupSetting("ContactCategoryEditor", _contactCategoryEditor); }
            set { _contactCategoryEditor = value; RaisePropertyChanged("ContactCategoryEditor"); }
        }
        private EdgeSecurityMode _contactCategoryEditor = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 85 packs into byte 21 at shift 2.
        /// </summary>
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 85, Summary = "Access to history category editor.")]
        [Description("History Category Editor")]
        public EdgeSecurityMode HistoryCategoryEditor
        {
            get { return IsSerializing ? _historyCategoryEditor : CheckAgainstGroupSetting("HistoryCategoryEditor", _historyCategoryEditor); }
            set { _historyCategoryEditor = value; RaisePropertyChanged("HistoryCategoryEditor"); }
        }
        private EdgeSecurityMode _historyCategoryEditor = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 86 packs into byte 21 at shift 4.
        /// </summary>
        [DataMember()]
        [Description("Mail Merge Document Editor")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 86, Summary = "Access to mail merge document editor.")]
        public EdgeSecurityMode MergeDocumentEditor
        {
            get { return IsSerializing ? _mergeDocumentEditor : CheckAgainstGroupSetting("MergeDocumentEditor", _mergeDocumentEditor); }
            set { _mergeDocumentEditor = value; RaisePropertyChanged("MergeDocumentEditor"); }
        }
        private EdgeSecurityMode _mergeDocumentEditor = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 87 packs into byte 21 at shift 6.
        /// </summary>
        [Description("Edge Reminder Editor")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 87, Summary = "Access to edge reminder editor.")]
        public EdgeSecurityMode EdgeReminderEditor
        {
            get { return IsSerializing ? _edgeReminderEditor : CheckAgainstGroupSetting("EdgeReminderEditor", _edgeReminderEditor); }
            set { _edgeReminderEditor = value; RaisePropertyChanged("EdgeReminderEditor"); }
        }
        private EdgeSecurityMode _edgeReminderEditor = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 88 packs into byte 22 at shift 0.
        /// </summary>
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 88, Summary = "Access to status editor.")]
        [Description("Status Editor")]
        public EdgeSecurityMode StatusEditor
        {
            get { return IsSerializing ? _statusEditor : CheckAgainstGroupSetting("StatusEditor", _statusEditor); }
            set { _statusEditor = value; RaisePropertyChanged("StatusEditor"); }
        }
        private EdgeSecurityMode _statusEditor = EdgeSecurityMode.ReadOnly;


        /// <summary>
        /// Ordinal 100 packs into byte 25 at shift 0, alongside Imaging and Insurance settings in
        /// that byte.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 100, Summary = "Access to Treatment editor.")]
        [Description("Treatment Editor")]
        [DataMember()]
        public EdgeSecurityMode TreatmentEditor
        {
            get { return IsSerializing ? _treatmentEditor : CheckAgainstGroupSetting("TreatmentEditor", _treatmentEditor); }
            set { _treatmentEditor = value; RaisePropertyChanged("TreatmentEditor"); }
        }
        private EdgeSecurityMode _treatmentEditor = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 89 packs into byte 22 at shift 2.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 89, Summary = "Access to subgroup editor.")]
        [Description("Subgroup Editor")]
        [DataMember()]
        public EdgeSecurityMode SubgroupEditor
        {
            get { return IsSerializing ? _subgroupEditor : CheckAgainstGroupSetting("SubgroupEditor", _subgroupEditor); }
            set { _subgroupEditor = value; RaisePropertyChanged("SubgroupEditor"); }
        }
        private EdgeSecurityMode _subgroupEditor = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 90 packs into byte 22 at shift 4.
        /// </summary>
        [Description("User Defined Field Editor")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 90, Summary = "Access to user defined field editor.")]
        [DataMember()]
        public EdgeSecurityMode UserDefinedFieldEditor
        {
            get { return IsSerializing ? _userDefinedFieldEditor : CheckAgainstGroupSetting("UserDefinedFieldEditor", _userDefinedFieldEditor); }
            set { _userDefinedFieldEditor = value; RaisePropertyChanged("UserDefinedFieldEditor"); }
        }
        private EdgeSecurityMode _userDefinedFieldEditor = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 91 packs into byte 22 at shift 6.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 91, Summary = "Access to zip code editor.")]
        [Description("Zip Code Editor")]
        [DataMember()]
        public EdgeSecurityMode ZipCodeEditor
        {
            get { return IsSerializing ? _zipCodeEditor : CheckAgainstGroupSetting("ZipCodeEditor", _zipCodeEditor); }
            set { _zipCodeEditor = value; RaisePropertyChanged("ZipCodeEditor"); }
        }
        private EdgeSecurityMode _zipCodeEditor = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 92 packs into byte 23 at shift 0.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 92, Summary = "Access to employer editor.")]
        [Description("Employer Editor")]
        [DataMember()]
        public EdgeSecurityMode EmployerEditor
        {
            get { return IsSerializing ? _employerEditor : CheckAgainstGroupSetting("EmployerEditor", _employerEditor); }
            set { _employerEditor = value; RaisePropertyChanged("EmployerEditor"); }
        }
        private EdgeSecurityMode _employerEditor = EdgeSecurityMode.ReadOnly;
        
        /// <summary>
        /// Ordinal 93 packs into byte 23 at shift 2.
        /// </summary>
        [Description("Custom List Editors")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 93, Summary = "Access to patient and responsible party custom list editors.")]
        [DataMember()]
        public EdgeSecurityMode CustomListEditors
        {
            get { return IsSerializing ? _customListEditors : CheckAgainstGroupSetting("CustomListEditors", _customListEditors); }
            set { _customListEditors = value; RaisePropertyChanged("CustomListEditors"); }
        }
        private EdgeSecurityMode _customListEditors = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 94 packs into byte 23 at shift 4.
        /// </summary>
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 94, Summary = "Access to school editor.")]
        [Description("School Editor")]
        public EdgeSecurityMode SchoolEditor
        {
            get { return IsSerializing ? _schoolEditor : CheckAgainstGroupSetting("SchoolEditor", _schoolEditor); }
            set { _schoolEditor = value; RaisePropertyChanged("SchoolEditor"); }
        }
        private EdgeSecurityMode _schoolEditor = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 95 packs into byte 23 at shift 6.
        /// </summary>
        [Description("Other Referrer Editor")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 95, Summary = "Access to other referrer editor.")]
        public EdgeSecurityMode OtherReferrerEditor
        {
            get { return IsSerializing ? _otherReferrerEditor : CheckAgainstGroupSetting("OtherReferrerEditor", _otherReferrerEditor); }
            set { _otherReferrerEditor = value; RaisePropertyChanged("OtherReferrerEditor"); }
        }
        private EdgeSecurityMode _otherReferrerEditor = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 96 packs into byte 24 at shift 0.
        /// </summary>
        [Description("Professional Type Editor")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 96, Summary = "Access to professional type editor.")]
        public EdgeSecurityMode ProfessionalTypeEditor
        {
            get { return IsSerializing ? _professionalTypeEditor : CheckAgainstGroupSetting("ProfessionalTypeEditor", _professionalTypeEditor); }
            set { _professionalTypeEditor = value; RaisePropertyChanged("ProfessionalTypeEditor"); }
        }
        private EdgeSecurityMode _professionalTypeEditor = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 97 packs into byte 24 at shift 2.
        /// </summary>
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 97, Summary = "Access to workflow editor and workflow triggers.")]
        [Description("Workflow Editor")]
        public EdgeSecurityMode WorkflowEditor
        {
            get { return IsSerializing ? _workflowEditor : CheckAgainstGroupSetting("WorkflowEditor", _workflowEditor); }
            set { _workflowEditor = value; RaisePropertyChanged("WorkflowEditor"); }
        }
        private EdgeSecurityMode _workflowEditor = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 101 packs into byte 25 at shift 2.
        /// </summary>
        [DataMember()]
        [Description("Online Forms Editors")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 101, Summary = "Access to online forms editors.")]
        public EdgeSecurityMode OnlineFormsEditors
        {
            get { return IsSerializing ? _onlineFormsEditors : CheckAgainstGroupSetting("OnlineFormsEditors", _onlineFormsEditors); }
            set { _onlineFormsEditors = value; RaisePropertyChanged("OnlineFormsEditors"); }
        }
        private EdgeSecurityMode _onlineFormsEditors = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 125 packs into byte 31 at shift 2.
        /// </summary>
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.GeneralAdministration, PropertyOrdinal = 125, Summary = "Access to office contact editor.")]
        [Description("OfficeContactEditor")]
        public EdgeSecurityMode OfficeContactEditor
        {
            get { return IsSerializing ? _officeContactEditor : CheckAgainstGroupSetting("OfficeContactEditor", _officeContactEditor); }
            set { _officeContactEditor = value; RaisePropertyChanged("OfficeContactEditor"); }
        }
        private EdgeSecurityMode _officeContactEditor = EdgeSecurityMode.ReadOnly;

        #endregion

        #region General

        /// <summary>
        /// Group for General. Ordinal 105 packs into byte 26 at shift 2. It starts FullAccess, so
        /// every General member reads FullAccess on a new model until the group is set to
        /// Undefined.
        /// </summary>
        [DataMember()]
        [Description("General")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.General, PropertyOrdinal = 105, IsSecurityGroup = true, Summary = "Controls access to general tasks or activities.")]
        public EdgeSecurityMode GeneralGroup
        {
            get { return _generalGroup; }
            set
            {
                _generalGroup = value;
                RaisePropertyChanged("GeneralGroup");
                FireChildSecuritySettingsChanged("GeneralGroup");
            }
        }
        private EdgeSecurityMode _generalGroup = EdgeSecurityMode.FullAccess;

        /// <summary>
        /// Ordinal 78 packs into byte 19 at shift 4, among PatientRecord settings, but it is
        /// governed by GeneralGroup.
        /// </summary>
        [Description("Messaging")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.General, PropertyOrdinal = 78, Summary = "Access to messaging within Edge.")]
        public EdgeSecurityMode Messaging
        {
            get { return IsSerializing ? _messaging : CheckAgainstGroupSetting("Messaging", _messaging); }
            set { _messaging = value; RaisePropertyChanged("Messaging"); }
        }
        private EdgeSecurityMode _messaging;

        /// <summary>
        /// Ordinal 79 packs into byte 19 at shift 6.
        /// </summary>
        [DataMember()]
        [Description("Mail Merge")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.General, PropertyOrdinal = 79, Summary = "Access to mail merge.")]
        public EdgeSecurityMode MailMerge
        {
            get { return IsSerializing ? _mailMerge : CheckAgainstGroupSetting("MailMerge", _mailMerge); }
            set { _mailMerge = value; RaisePropertyChanged("MailMerge"); }
        }
        private EdgeSecurityMode _mailMerge;

        /// <summary>
        /// Ordinal 106 packs into byte 26 at shift 4.
        /// </summary>
        [Description("Reporting")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.General, PropertyOrdinal = 106, Summary = "Access to reporting which includes Subgroup and Referral widgets.")]
        public EdgeSecurityMode Reporting
        {
            get { return IsSerializing ? _reporting : CheckAgainstGroupSetting("Reporting", _reporting); }
            set { _reporting = value; RaisePropertyChanged("Reporting"); }
        }
        private EdgeSecurityMode _reporting;

        /// <summary>
        /// Ordinal 107 packs into byte 26 at shift 6.
        /// </summary>
        [EdgeSecurityInfo(Classification = EdgeSecurityType.General, PropertyOrdinal = 107, Summary = "Access to practice correspondence.")]
        [DataMember()]
        [Description("Practice Correspondence")]
        public EdgeSecurityMode PracticeCorrespondence
        {
            get { return IsSerializing ? _practiceCorrespondence : CheckAgainstGroupSetting("PracticeCorrespondence", _practiceCorrespondence); }
            set { _practiceCorrespondence = value; RaisePropertyChanged("PracticeCorrespondence"); }
        }
        private EdgeSecurityMode _practiceCorrespondence;
        
        /// <summary>
        /// Ordinal 109 packs into byte 27 at shift 2.
        /// </summary>
        [DataMember()]
        [Description("Stacks")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.General, PropertyOrdinal = 109, Summary = "Access to stacks.")]
        public EdgeSecurityMode Stacks
        {
            get { return IsSerializing ? _stacks : CheckAgainstGroupSetting("Stacks", _stacks); }
            set { _stacks = value; RaisePropertyChanged("Stacks"); }
        }
        private EdgeSecurityMode _stacks;

        /// <summary>
        /// Ordinal 110 packs into byte 27 at shift 4.
        /// </summary>
        [Description("Tasks")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.General, PropertyOrdinal = 110, Summary = "Access to tasks widget")]
        [DataMember()]
        public EdgeSecurityMode Tasks
        {
            get { return IsSerializing ? _tasks : CheckAgainstGroupSetting("Tasks", _tasks); }
            set { _tasks = value; RaisePropertyChanged("Tasks"); }
        }
        private EdgeSecurityMode _tasks;

        #endregion

        #region Patient Rewards

        /// <summary>
        /// Group for PatientRewards. Ordinal 116 packs into byte 29 at shift 0. It starts
        /// Undefined, so member defaults show through.
        /// </summary>
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRewards, PropertyOrdinal = 116, IsSecurityGroup = true, Summary = "Controls access to all patient reward functionality.")]
        [Description("Patient Rewards")]
        public EdgeSecurityMode PatientRewardsGroup
        {
            get { return _patientRewardsGroup; }
            set
            {
                _patientRewardsGroup = value;
                RaisePropertyChanged("PatientRewardsGroup");
                FireChildSecuritySettingsChanged("PatientRewardsGroup");
            }
        }
        private EdgeSecurityMode _patientRewardsGroup = EdgeSecurityMode.Undefined;

        /// <summary>
        /// Ordinal 117 packs into byte 29 at shift 2.
        /// </summary>
        [DataMember()]
        [Description("Manage Prizes")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRewards, PropertyOrdinal = 117, Summary = "Ability to reward prizes, fulfill prize requests and access to the reward prize editor page.")]
        public EdgeSecurityMode ManagePrizes
        {
            get { return IsSerializing ? _managePrizes : CheckAgainstGroupSetting("ManagePrizes", _managePrizes); }
            set { _managePrizes = value; RaisePropertyChanged("ManagePrizes"); }
        }
        private EdgeSecurityMode _managePrizes = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 118 packs into byte 29 at shift 4.
        /// </summary>
        [DataMember()]
        [Description("Patient Reward Setup")]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRewards, PropertyOrdinal = 118, Summary = "Controls access to the Patient Reward editor pages.")]
        public EdgeSecurityMode PatientRewardSetup
        {
            get { return IsSerializing ? _patientRewardSetup : CheckAgainstGroupSetting("PatientRewardSetup", _patientRewardSetup); }
            set { _patientRewardSetup = value; RaisePropertyChanged("PatientRewardSetup"); }
        }
        private EdgeSecurityMode _patientRewardSetup = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 126 packs into byte 31 at shift 4.
        /// </summary>
        [Description("Manage Reward Points")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRewards, PropertyOrdinal = 126, Summary = "Controls ability to manually assign and delete reward points.")]
        public EdgeSecurityMode ManageRewardPoints
        {
            get { return IsSerializing ? _manageRewardPoints : CheckAgainstGroupSetting("ManageRewardPoints", _manageRewardPoints); }
            set { _manageRewardPoints = value; RaisePropertyChanged("ManageRewardPoints"); }
        }
        private EdgeSecurityMode _manageRewardPoints = EdgeSecurityMode.ReadOnly;

        /// <summary>
        /// Ordinal 127 packs into byte 31 at shift 6, filling the last slot of byte 31.
        /// </summary>
        [Description("Manage Reward Cards")]
        [DataMember()]
        [EdgeSecurityInfo(Classification = EdgeSecurityType.PatientRewards, PropertyOrdinal = 127, Summary = "Controls ability to assign and inactivate patient reward cards.")]
        public EdgeSecurityMode ManageRewardCards
        {
            get { return IsSerializing ? _manageRewardCards : CheckAgainstGroupSetting("ManageRewardCards", _manageRewardCards); }
            set { _manageRewardCards = value; RaisePropertyChanged("ManageRewardCards"); }
        }
        private EdgeSecurityMode _manageRewardCards = EdgeSecurityMode.FullAccess;

        #endregion

        #endregion

        #region Helpers

        /// <summary>
        /// Cached shared instance. It is volatile so a thread that sees the reference as non-null
        /// also sees the fully configured token.
        /// </summary>
        private static volatile EdgeSecurityModel _noAccessToken;
        /// <summary>
        /// Serializes the first build so only one token is ever published.
        /// </summary>
        private static readonly object _noAccessTokenLock = new object();
        /// <summary>
        /// Lazily builds one shared model with every group set to NoAccess. Each member getter
        /// returns its group's mode when that mode is not Undefined, so every member reads NoAccess
        /// regardless of its own default. The same instance is returned to every caller, so a
        /// change made through it is seen by all of them.
        /// </summary>
        public static EdgeSecurityModel NoAccessToken
        {
            get
            {
                // This outer check skips the lock once the token exists.
                if (_noAccessToken == null)
                {
                    lock (_noAccessTokenLock)
                    {
                        // Re-checked inside the lock so a thread that waited on it does not build
                        // a second token.
                        if (_noAccessToken == null)
                        {
                            var token = new EdgeSecurityModel();
                            var groups = SecurityPropertyAttributes.Where(kvp => kvp.Value.IsSecurityGroup);
                            foreach (var group in groups)
                            {
                                // Sets the groups through their setters. No handler can be
                                // attached yet, so the notifications have no listeners.
                                group.Key.SetValue(token, EdgeSecurityMode.NoAccess, null);
                            }
                            // Published only after every group is set, so other threads never see
                            // a partly configured token.
                            _noAccessToken = token;
                        }
                    }
                }
                return _noAccessToken;
            }
        }

        #endregion
    }
}
