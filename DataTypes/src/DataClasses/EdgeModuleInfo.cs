/*
 * Serializable module record that raises a change notification only when IsSelected is set. Equals
 * and GetHashCode use ModuleNumber alone, so two instances with the same number count as the same
 * module in lookups and hash-based collections, whatever their names or selection.
 */
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// Model module information
    /// </summary>
    [DataContract]
    public class EdgeModuleInfo : INotifyPropertyChanged
    {
        /// <summary>
        ///The module's abbreviation
        /// </summary>
        [DataMember]
        public string Abbreviation { get; set; }

        /// <summary>
        /// Backing field for IsSelected, so its setter can raise PropertyChanged.
        /// </summary>
        bool _isSelected;
        /// <summary>
        /// Indicates if the module is selected or not
        /// </summary>
        [DataMember]
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; RaisePropertyChanged("IsSelected"); }
        }

        /// <summary>
        /// The module id
        /// </summary>
        [DataMember]
        public int ModuleNumber { get; set; }

        /// <summary>
        /// Module name
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        public override bool Equals(object obj)
        {
            // Instances of derived types also pass the type test and are compared by number.
            if (obj == null || !(obj is EdgeModuleInfo))
                return false;
              
            // Name, Abbreviation and IsSelected are ignored, so modules 5 "A" and 5 "B" are equal.
            return ModuleNumber == (obj as EdgeModuleInfo).ModuleNumber;          
        }

        public override int GetHashCode()
        {
            // Matches Equals. Changing ModuleNumber while the object sits in a hash-based
            // collection leaves it filed under the old hash.
            return ModuleNumber.GetHashCode();          
        }

        #region INotifyPropertyChange

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string name)
        {
            // Null when nothing has subscribed.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
        }


        #endregion

    }
}
