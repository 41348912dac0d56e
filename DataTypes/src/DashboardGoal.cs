/*
 * Holds one dashboard goal, tied to a chart statistic by key, with its description texts, target
 * and actual values, display order, label rounding and a dictionary of default goal values keyed
 * by time frame, all marked for data-contract serialization. Each property setter stores the value
 * and calls NotifyPropertyChanged only when the value differs from the stored one. Clone copies
 * every writable public property by reflection and then rebuilds the dictionary, so the copy never
 * shares it with the original.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.ComponentModel;

using Dorvolor.DataTypes;

using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes {

	[Serializable]
	[DataContract]
	public class DashboardGoal {

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises PropertyChanged with the given name when at least one handler is attached; with
		/// none attached the call does nothing.
		/// </summary>
		protected void NotifyPropertyChanged(string info) {
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(info));
			}
		}

		/// <summary>
		/// Parameterless constructor for serialization.
		/// </summary>
		public DashboardGoal() {

			// Only the dictionary is set here, so a goal built this way starts with GoalValue 0
			// and null descriptions.
			this.DefaultValues = new Dictionary<TimeFrame, double>();

		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="chartStatId">Key to ChartStatistic object.</param>
		/// <param name="description">Description of goal.</param>
		/// <param name="shortDescription">Short version of goal.</param>
		/// <param name="isNegative">Whether higher is better.</param>
		/// <param name="labelRounding">How many decimals to round with.</param>
		public DashboardGoal(int chartStatId, string description, string shortDescription, bool isNegative, int labelRounding, bool isVisible) {
			_chartStatisticId = chartStatId;			
			_description = description;
			_shortDescription = shortDescription;
			_isNegative = isNegative;
			_labelRounding = labelRounding;
			_isVisible = isVisible;
			// A new goal made through this constructor starts with a target of 10, not 0.
			_goalValue = 10;
			
			this.DefaultValues = new Dictionary<TimeFrame, double>();
		}

		#region Members

		[DataMember]
		protected int _chartStatisticId;

		[DataMember]
		protected string _description;

		[DataMember]
		protected string _shortDescription;

		[DataMember]
		protected string _longDescription;

		[DataMember]
		protected bool _isNegative;

		[DataMember]
		protected bool _isVisible;

		[DataMember]
		protected double _goalValue;

		[DataMember]
		protected double _actualValue;

		[DataMember]
		protected int _order;

		[DataMember]
		protected int _labelRounding;

		#endregion
		
		#region Properties

		public int ChartStatisticId {
			get { return _chartStatisticId; }
			set { 
				// Assigning the value already stored raises no event, so repeated writes of the
				// same key stay silent.
				if(value != _chartStatisticId) {
					_chartStatisticId = value;
					NotifyPropertyChanged("ChartStatisticId");
				}
			}
		}
		
		public string Description {
			get { return _description; }
			set { 
				if(value != _description) {
					_description = value;
					NotifyPropertyChanged("Description");
				}
			}
		}
		
		public string ShortDescription {
			get { return _shortDescription; }
			set { 
				if(value != _shortDescription) {
					_shortDescription = value;
					NotifyPropertyChanged("ShortDescription");
				}
			}
		}
		
		public string LongDescription {
			get { return _longDescription; }
			set { 
				if(value != _longDescription) {
					_longDescription = value;
					NotifyPropertyChanged("LongDescription");
				}
			}
		}
		
		public bool IsNegative {
			get { return _isNegative; }
			set { 
				if(value != _isNegative) {
					_isNegative = value;
					NotifyPropertyChanged("IsNegative");
				}
			}
		}
		
		public bool IsVisible {
			get { return _isVisible; }
			set { 
				if(value != _isVisible) {
					_isVisible = value;
					NotifyPropertyChanged("IsVisible");
				}
			}
		}
		
		public double GoalValue {
			get { return _goalValue; }
			set { 
				// Doubles are compared exactly, so assigning NaN raises GoalValue every time,
				// because NaN never equals itself.
				if(value != _goalValue) {
					_goalValue = value;
					NotifyPropertyChanged("GoalValue");
				}
			}
		}
		
		public double ActualValue {
			get { return _actualValue; }
			set { 
				if(value != _actualValue) {
					_actualValue = value;
					NotifyPropertyChanged("ActualValue");
				}
			}
		}
		
		public int Order {
			get { return _order; }
			set {
				if(value != _order) {
					_order = value;
					NotifyPropertyChanged("Order");
				}
			}
		}

		public int LabelRounding {
			get { return _labelRounding; }
			set {
				if(value != _labelRounding) {
					_labelRounding = value;
					NotifyPropertyChanged("LabelRounding");
				}
			}
		}

		/// <summary>
		/// Gets or sets a dictionary keyed by time frame, containing goal values.
		/// </summary>
		[DataMember]
		public Dictionary<TimeFrame, double> DefaultValues {
			get;
			set;
		}

		#endregion

		/// <summary>
		/// Clones the dashboard goal, deep except the default goal values.
		/// </summary>
		public DashboardGoal Clone() {
			DashboardGoal goalCopy = new DashboardGoal();
			// GetProperties yields the public properties, so the protected fields reach the copy
			// only through their public wrappers; setters on the copy raise events, but the new
			// object has no subscribers yet.
			foreach(PropertyInfo info in this.GetType().GetProperties()) {
				// DefaultValues is skipped here because copying the reference would make both
				// goals share one dictionary.
				if(info.CanWrite && info.Name != "DefaultValues")  {
				   info.SetValue(goalCopy, info.GetValue(this, null), null);
				}
			}
			goalCopy.DefaultValues = new Dictionary<TimeFrame, double>();
			// A null source dictionary leaves the copy with an empty one instead of null.
			if(this.DefaultValues != null) {
				foreach(KeyValuePair<TimeFrame, double> item in this.DefaultValues) {
					goalCopy.DefaultValues.Add(item.Key, item.Value);				
				}
			}
			return goalCopy;
		}

	}
	
}
