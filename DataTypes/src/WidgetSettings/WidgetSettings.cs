/*
 * Serves as the abstract base for widget settings that are serialized as data contracts. The
 * KnownType list lets the serializer read and write the listed subclasses where WidgetSettings is
 * the declared type. In this base class, WidgetId is the only data member. Clone builds a new
 * object of the runtime type and copies its writable public properties by reflection, and
 * IsMachineSetting reads a virtual hook that subclasses may override.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using Dorvolor.DataTypes.DataClasses;

namespace Dorvolor.DataTypes.WidgetSettings
{
    [Serializable]
    [KnownType(typeof(OperatoryWidgetSettings))]
    [KnownType(typeof(BrowserWidgetSettings))]
    [KnownType(typeof(StacksWidgetSettings))]
    [KnownType(typeof(WeatherWidgetSettings))]
    [KnownType(typeof(RssReaderWidgetSettings))]
    [KnownType(typeof(SubgroupWidgetSettings))]
    [KnownType(typeof(ChartWidgetSettings))]
    [KnownType(typeof(DashboardWidgetSettings))]
    [KnownType(typeof(LightBarWidgetSettings))]
    [KnownType(typeof(ReferralWidgetSettings))]
    [KnownType(typeof(ClockWidgetSettings))]
    [KnownType(typeof(UserVoiceWidgetSettings))]
    [KnownType(typeof(UploadWidgetSettings))]
    [KnownType(typeof(TasksWidgetSettings))]
    [KnownType(typeof(WeatherLocation))]
    [DataContract]
    public abstract class WidgetSettings : INotifyPropertyChanged
    {

        public WidgetSettings(string widgetId)
        {
            WidgetId = widgetId;
        }



        /// <summary>
        /// Clone relies on a public parameterless constructor; Activator.CreateInstance throws for
        /// any subclass that lacks one.
        /// </summary>
        public WidgetSettings() 
        {

        }


        /// <summary>
        /// This property is read-only and not a DataMember, so it is never serialized, and Clone
        /// skips it.
        /// </summary>
        public bool IsMachineSetting { get { return QueryIsMachineSetting(); } }

        [DataMember]
        public String WidgetId { get; set; }

    #region NotifyPropertyChanged implimenters
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The base returns false; subclasses override this to report a machine-level setting.
        /// </summary>
        protected virtual bool QueryIsMachineSetting() { return false; }

        public virtual WidgetSettings Clone()
        {
            Type type = this.GetType();
            // Uses GetType, so the clone has the subclass type, not WidgetSettings.
            WidgetSettings clone = (WidgetSettings)Activator.CreateInstance(type);
            foreach (System.Reflection.PropertyInfo pi in type.GetProperties())
            {
                // Properties without a setter are skipped, so IsMachineSetting comes from
                // QueryIsMachineSetting on the clone.
                if (pi.CanWrite)
                {
                    // Copies each value as it is. Reference-typed values are shared between the
                    // original and the clone.
                    pi.SetValue(clone, pi.GetValue(this, null), null);
                }
            }

            return clone;
        }


        public void NotifyPropertyChanged(string info)
        {
            // Raises nothing when no handler is subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    #endregion
    }
}
