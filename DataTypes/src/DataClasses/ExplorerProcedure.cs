using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ComponentModel;

using Dorvolor.DataTypes.Annotations;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses {

	/// <summary>
	/// Class used to populate efficient
	/// data for the explorer for both group and normal procedure
	/// types.
	/// </summary>
	[DataContract]
	public class ExplorerProcedure : INotifyPropertyChanged {

		/// <summary>
		/// Gets the header title for group procedure types.
		/// </summary>
		public string GroupHeaderTitle {
			// Normal procedures get an empty title, and any type other than Group gets the chain
			// label. With 3 children the title is the name followed by the group or chain text,
			// "3" and the items text in parentheses. The title is computed on every read and
			// raises no notification of its own.
			get {
				if(this.ProcedureGroupType == ProcedureGroupType.Single) {
					return string.Empty;
				}
				return string.Format("{0} ({1}: {2} {3})",
						Name,
						(this.ProcedureGroupType == ProcedureGroupType.Group) ? Messages.Group : Messages.Chain,
						this.ChildProcedures.Count.ToString(),
						Messages.Items);
			}
		}

		#region Members

		private List<ExplorerProcedure> _childProcedures;

		/// <summary>
		/// Gets the list of child procedures for group type procedures.
		/// </summary>
		[DataMember]
		public List<ExplorerProcedure> ChildProcedures {
			// Never returns null. A missing list, whether after deserialization (which skips
			// constructors) or after assigning null, is replaced by an empty list without a
			// notification.
			get { return _childProcedures ?? (_childProcedures = new List<ExplorerProcedure>()); }
			set {
				_childProcedures = value;
				this.OnPropertyChanged("ChildProcedures");
			}
		}

		private List<int> _classIds;
		/// <summary>
		/// Gets the list of class keys that this procedure can be
		/// scheduled in.
		/// </summary>
		[DataMember]
		public List<int> ClassIds {
			// Same lazy rule as ChildProcedures: the first read creates an empty list.
			get { return _classIds ?? (_classIds = new List<int>()); } 
			set {
				_classIds = value;
				this.OnPropertyChanged("ClassIds");
			}
		}

		/// <summary>
		/// Gets or sets an array of length = number of doctors in the system 
		/// which represent the average chair times per doctor for this procedure.
		/// </summary>
		[DataMember]
		public short[] DoctorTimes {
			// No lazy default here, so this can be null, and it raises no notification.
			get;
			set;
		}

		private string _name;
		/// <summary>
		/// Gets or sets the procedure name.
		/// </summary>
		[DataMember]
		public string Name {
			get { return _name;}
			set { 
				// Setters in this class notify on every assignment, even when the value is
				// unchanged.
				_name = value;
				this.OnPropertyChanged("Name");
			}
		}

		private string _abbr;
		/// <summary>
		/// Gets or sets the procedure abbreviation.
		/// </summary>
		[DataMember]
		public string Abbr {
			get { return _abbr; }
			set { 
				_abbr = value;
				this.OnPropertyChanged("Abbr");
			}
		}

		private string _className;
		/// <summary>
		/// Gets or sets the class name of the procedure.
		/// </summary>
		[DataMember]
		public string ClassName {
			get { return _className; }
			set { 
				_className = value;
				this.OnPropertyChanged("ClassName");
			}
		}

		private bool _isOpenStart;
		/// <summary>
		/// Gets or sets whether procedure is open start.
		/// </summary>
		[DataMember]
		public bool IsOpenStart {
			get { return _isOpenStart; }
			set { 
				_isOpenStart = value;
				// The lambda form takes the event name from the member itself, so renaming the
				// property keeps the name in step.
				this.OnPropertyChanged(()=>IsOpenStart);
			}
		}

		/// <summary>
		/// Gets or sets whether the class is inactive in the system
		/// as marked by the user.
		/// </summary>
		[DataMember]
		public bool IsInactive {
			// This and the group and id auto-properties below raise no notification.
			get;
			set;
		}

		private int _priorSearchDayOffset;
		
		/// <summary>
		/// Gets or sets the day offset to start looking for the earliest available 
		/// appointment in this procedure.
		/// </summary>
		[DataMember]
		public int PriorSearchDayOffset {
			get { return _priorSearchDayOffset; }
			set {
				_priorSearchDayOffset = value;
				this.OnPropertyChanged("PriorSearchDayOffset");
			}
		}

		private int _futureSearchDayOffset;
		/// <summary>
		/// Gets or sets the day offset in the future from the end of the no move period, to look 
		/// for appointment availabily.
		/// </summary>
		[DataMember]
		public int FutureSearchDayOffset {
			get { return _futureSearchDayOffset; }
			set {
				_futureSearchDayOffset = value;
				this.OnPropertyChanged("FutureSearchDayOffset");
			}
		}

		private int _averageChairTime;
		/// <summary>
		/// Gets or sets the average chair time.
		/// </summary>
		[DataMember]
		public int AverageChairTime {
			get { return _averageChairTime; }
			set {
				_averageChairTime = value;
				this.OnPropertyChanged("AverageChairTime");
			}
		}

		private int _foreground;
		/// <summary>
		/// Gets or sets the procedure color.
		/// </summary>
		[DataMember]
		public int Foreground {
			get { return _foreground; }
			set { 
				_foreground = value;
				this.OnPropertyChanged("Foreground");
			}
		}

		private int _background;
		/// <summary>
		/// Gets or sets the procedure background color.
		/// </summary>
		[DataMember]
		public int Background {
			get { return _background; }
			set { 
				_background = value;
				this.OnPropertyChanged("Background");
			}
		}

		private int _length;
	   /// <summary>
	   /// Gets or sets the procedure length.
	   /// </summary>
		[DataMember]
		public int Length {
			get { return _length; }
			set { 
				_length = value;
				this.OnPropertyChanged("Length");
			}
		}

		private int _classBackground;
		/// <summary>
		/// Gets or sets the procedures class' background color.
		/// </summary>
		[DataMember]
		public int ClassBackground {
			get { return _classBackground; }
			set { 
				_classBackground = value;
				this.OnPropertyChanged("ClassBackground");
			}
		}

		private int _classForeground;
		/// <summary>
		/// Gets or sets the procedures class' foreground color.
		/// </summary>
		[DataMember]
		public int ClassForeground {
			get { return _classForeground; }
			set { 
				_classForeground = value;
				this.OnPropertyChanged("ClassForeground");
			}
		}

		/// <summary>
		/// Gets or sets the group sequence in a group procedure.
		/// </summary>
		[DataMember]
		public int GroupOrdinal {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the group day offset value (only applicable for group types).
		/// </summary>
		[DataMember]
		public int GroupDayOffset {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the cumulative group day offset value (only applicable for group types).
		/// </summary>
		[DataMember]
		public int GroupDayCumulativeOffset {
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the procedure id.
		/// </summary>
		[DataMember]
		public int Id {
			get;
			set;
		}

		private ProcedureGroupType _procedureGroupType;

		/// <summary>
		/// Gets or sets the procedure group type.
		/// </summary>
		[DataMember]
		public ProcedureGroupType ProcedureGroupType {
			get { return _procedureGroupType; }
			set { 
				_procedureGroupType = value;
				OnPropertyChanged("ProcedureGroupType");
			}
		}

		private Nullable<TimeSpan> _startTime;
		/// <summary>
		/// Gets or sets the startup time for a group procedure.
		/// </summary>
		[DataMember]
		public Nullable<TimeSpan> StartTime {
			get { return _startTime; }
			set { 
				_startTime = value;
				this.OnPropertyChanged(()=>this.StartTime);
			}
		}

		private Nullable<TimeSpan> _endTime;

		/// <summary>
		/// Gets or sets the end time for a group procedure.
		/// </summary>
		[DataMember]
		public Nullable<TimeSpan> EndTime {
			get { return _endTime; }
			set { 
				_endTime = value;
				this.OnPropertyChanged(()=>this.EndTime);
			}
		}

		#endregion

		#region INotifyPropertyChanged Members


		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged([NotNull]string propertyName) {
			// Copying to a local means a handler removed between the check and the call cannot
			// leave a null invocation.
			PropertyChangedEventHandler handler = PropertyChanged;
			if(handler != null) {
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged<T>([NotNull] Expression<Func<T>> expression) {
			// Only a plain member access such as ()=>this.StartTime yields a name ("StartTime").
			// Any other expression body silently raises nothing.
			var body = expression.Body as MemberExpression;
			if(body == null) return;
			this.OnPropertyChanged(body.Member.Name);
		}

		#endregion
	}
	
}
