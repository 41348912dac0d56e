/*
 * Defines the abstract, data-contract-serializable base for every image layout kind, holding the
 * settings they all share. Each settable flag keeps its value in a protected field and raises
 * PropertyChanged through NotifyPropertyChanged only when the value actually changes, so bound
 * views refresh without redundant events. Derived layouts override the virtual item-maintenance
 * hooks, which do nothing here.
 */
using Dorvolor.DataTypes.ImagingClasses;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ImagingLibrary
{
    /// <summary>
    /// The KnownType list lets DataContractSerializer read and write the derived layouts through a
    /// Layout-typed reference; a new subclass must be added here or serializing it fails.
    /// </summary>
    [DataContract]
    [KnownType(typeof(StaticLayout))]
    [KnownType(typeof(DynamicLayout))]
    [KnownType(typeof(CardFlowLayout))]
    [KnownType(typeof(ComparisonLayout))]
    [KnownType(typeof(CardFlipLayout))]
    [KnownType(typeof(IndexLayout))]
	public abstract class Layout : INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Protected backing fields: a subclass that writes one directly changes the value without
        /// raising PropertyChanged.
        /// </summary>
        protected string _name = null;
        protected bool _isStretchToFit = false;
        protected bool _isEqualRowHeights = false;
        protected ImageControlType _controlType = ImageControlType.ImageControl;
        protected bool _isTreatmentChartLayout = false;
        protected bool _isDefaultLayout = false;
        protected bool _isDefaultImportLayout = false;
        protected bool _isInactive = false;
        protected ImagePrintOrientation _printOrientation = ImagePrintOrientation.Portrait;
        protected bool _isImagePrintLayout = false;

        #endregion

        #region Properties

        /// <summary>
        /// Id and Gridlines are plain auto-properties and raise no change events; Gridlines stays
        /// null until something assigns a list, such as LayoutList.SetGridlines.
        /// </summary>
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public List<ImageGridline> Gridlines { get; set; }

        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                // An equal value raises no event; for Name the string comparison is by value, so
                // assigning an identical string is silent.
                if (value != _name)
                {
                    _name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        [DataMember]
        public bool IsStretchToFit
        {
            get { return _isStretchToFit; }
            set 
            {
                if (value != _isStretchToFit)
                {
                    _isStretchToFit = value;
                    NotifyPropertyChanged("IsStretchToFit");
                }
            }
        }

        [DataMember]
        public bool IsEqualRowHeights
        {
            get { return _isEqualRowHeights; }
            set 
            {
                if (value != _isEqualRowHeights)
                {
                    _isEqualRowHeights = value;
                    NotifyPropertyChanged("IsEqualRowHeights");
                }
            }
        }

        [DataMember]
        public ImageControlType ControlType
        {
            get { return _controlType; }
            set 
            {
                if (value != _controlType)
                {
                    _controlType = value;
                    NotifyPropertyChanged("ControlType");
                }
            }
        }

        [DataMember]
        public bool IsTreatmentChartLayout
        {
            get { return _isTreatmentChartLayout; }
            set
            {
                if (value != _isTreatmentChartLayout)
                {
                    _isTreatmentChartLayout = value;
                    NotifyPropertyChanged("IsTreatmentChartLayout");
                }
            }
        }

        [DataMember]
        public bool IsDefaultLayout
        {
            get { return _isDefaultLayout; }
            set
            {
                if (value != _isDefaultLayout)
                {
                    _isDefaultLayout = value;
                    NotifyPropertyChanged("IsDefaultLayout");
                }
            }
        }

        [DataMember]
        public bool IsDefaultImportLayout
        {
            get { return _isDefaultImportLayout; }
            set
            {
                if (value != _isDefaultImportLayout)
                {
                    _isDefaultImportLayout = value;
                    NotifyPropertyChanged("IsDefaultImportLayout");
                }
            }
        }

        [DataMember]
        public bool IsInactive
        {
            get { return _isInactive; }
            set
            {
                if (value != _isInactive)
                {
                    _isInactive = value;
                    NotifyPropertyChanged("IsInactive");
                }
            }
        }

        [DataMember]
        public ImagePrintOrientation PrintOrientation
        {
            get { return _printOrientation; }
            set
            {
                if (value != _printOrientation)
                {
                    _printOrientation = value;
                    NotifyPropertyChanged("PrintOrientation");
                }
            }
        }

        [DataMember]
        public bool IsImagePrintLayout
        {
            get { return _isImagePrintLayout; }
            set
            {
                if (value != _isImagePrintLayout)
                {
                    _isImagePrintLayout = value;
                    NotifyPropertyChanged("IsImagePrintLayout");
                }
            }
        }

        #endregion

        #region Con/Destructors

        /// <summary>
        /// DataContractSerializer does not run constructors or field initializers, so after
        /// deserialization each member takes its value from the data, or its type's default when
        /// the data lacks it.
        /// </summary>
        public Layout()
        {

        }

        /// <summary>
        /// Values go through the property setters, but no handler can be attached yet, so nothing
        /// observes these events; ControlType already equals its field default and raises none.
        /// </summary>
        public Layout(int id, string name, bool isTxChartLayout) { Id = id; Name = name; IsTreatmentChartLayout = isTxChartLayout; ControlType = ImageControlType.ImageControl; }

        #endregion

        #region Event Handlers

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public so that derived classes and outside code can raise a change for any property
        /// name, including computed ones.
        /// </summary>
        public void NotifyPropertyChanged(string info)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

        #endregion

        #region Methods

        /// <summary>
        /// No-op hooks for subclasses; GetImageTypes hands back a fresh empty list on each call.
        /// </summary>
        public virtual void VerifyItems() { }

        public virtual void FillWithDummyItems() { }

        public virtual void RemoveInvalidItems() { }

        public virtual List<ImageType> GetImageTypes() { return new List<ImageType>(); }

        public virtual void Clear() { }

        #endregion
	}
}
