using System.Windows;
using Dorvolor.DataTypes;
using static Dorvolor.Client.Globals;
using System.Windows.Input;
using Dorvolor.DataTypes.Interfaces;
using Dorvolor.DataTypes.EventArguments;
using System.ComponentModel;

namespace Dorvolor.Client.Controls.ClientControls.PatientRewards
{
	/// <summary>
    /// A base class for the Patient Rewards editors to help keep them all consistent
	/// </summary>
	public abstract class BasePatientRewardEditor : OurBaseUserControl
	{
        #region Constructor

        /// <summary>
        /// Creates a new instance of the class
        /// </summary>
        public BasePatientRewardEditor()
        {
        }

        /// <summary>
        /// Returns true if the control is in design mode; otherwise, false
        /// </summary>
        protected bool IsDesignMode
        {
            get
            {
                return DesignerProperties.GetIsInDesignMode(this);
            }
        }
		#endregion

		#region Public Properties

		#region IsReadOnly

		/// <summary>
		/// Gets or sets a value indicating whether or not the control is in view-only mode
		/// </summary>
		public bool IsReadOnly
		{
			get { return (bool)this.GetValue(BasePatientRewardEditor.IsReadOnlyProperty); }
			set { this.SetValue(BasePatientRewardEditor.IsReadOnlyProperty, value); }
		}

		/// <summary>
		/// Identifies the IsReadOnly dependency property
		/// </summary>
		public static readonly System.Windows.DependencyProperty IsReadOnlyProperty =
			DependencyProperty.Register("IsReadOnly",
				  typeof(bool),
				  typeof(BasePatientRewardEditor),
				  new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnIsReadOnlyChanged)));
		private static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((BasePatientRewardEditor)d).OnIsReadOnlyChanged(e);
		}
		/// <summary>
		/// Called when the IsReadOnly value is changed
		/// </summary>
		protected virtual void OnIsReadOnlyChanged(DependencyPropertyChangedEventArgs e)
		{
            
        }

		#endregion

		#region DataAdapter property

        private IPatientRewardSetupDataAdapter _dataAdapter;
		/// <summary>
		/// Gets or sets the object that can be used to access and save the data for this control
		/// </summary>
		public IPatientRewardSetupDataAdapter DataAdapter
        {
            get
            {
                // An unset adapter throws at runtime but returns null in the designer, so
                // design-time rendering doesn't fail.
                if (this._dataAdapter == null && !this.IsDesignMode)
                {
                    throw new System.InvalidOperationException("Cannot load Patient Rewards data without setting the adapter properies");
                }
                return this._dataAdapter;
            }
			set
			{
				this._dataAdapter = value;
				// Called on every set, including null or the same instance, so overrides must
				// handle both.
				this.OnDataAdapterChanged();
			}
		}

		/// <summary>
		/// Called when the DataAdapter property is changed
		/// </summary>
		protected virtual void OnDataAdapterChanged()
		{

		}
		#endregion

		#region IsBusy readonly property

		/// <summary>
		/// Read-only key: only this class and subclasses can set IsBusy, through SetIsBusy.
		/// </summary>
		static readonly DependencyPropertyKey IsBusyPropertyKey = DependencyProperty.RegisterReadOnly("IsBusy"
			, typeof(bool)
			, typeof(BasePatientRewardEditor)
			, new FrameworkPropertyMetadata(false, OnIsBusyChanged));

		/// <summary>
		/// Used as the dependency property for the readonly IsBusy property
		/// </summary>
		public static readonly DependencyProperty IsBusyProperty = IsBusyPropertyKey.DependencyProperty;

		/// <summary>
		/// Returns a value indicating whether the control is currently busy
		/// </summary>
		public bool IsBusy
		{
			get { return (bool)this.GetValue(IsBusyProperty); }
		}

		/// <summary>
		/// Internal method to set the readonly IsBusy property
		/// </summary>
		protected void SetIsBusy(bool value)
		{
			this.SetValue(IsBusyPropertyKey, value);
		}

		private static void OnIsBusyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((BasePatientRewardEditor)d).OnIsBusyChanged(e);
		}
		/// <summary>
		/// Called after the value for the IsBusy property has changed
		/// </summary>
		/// <param name="e">Provides information about the value change</param>
		protected virtual void OnIsBusyChanged(DependencyPropertyChangedEventArgs e)
		{
			// Invalidate the CommandManager so that the commands are re-evaluated
			CommandManager.InvalidateRequerySuggested();

			// Raise the IsBusyChanged routed event
			RaiseIsBusyChangedEvent(this, this.IsBusy);

		}
		#endregion

		#region IsChanged readonly property

		/// <summary>
		/// Read-only key so that IsChanged is set only through SetIsChanged.
		/// </summary>
		static readonly DependencyPropertyKey IsChangedPropertyKey = DependencyProperty.RegisterReadOnly("IsChanged"
			, typeof(bool)
			, typeof(BasePatientRewardEditor)
			, new FrameworkPropertyMetadata(false, OnIsChangedChanged));

		/// <summary>
		/// Used as the dependency property for the readonly IsChanged property
		/// </summary>
		public static readonly DependencyProperty IsChangedProperty = IsChangedPropertyKey.DependencyProperty;

		/// <summary>
		/// Gets a value indicating whether there are unsaved changes in the control.
		/// </summary>
		public bool IsChanged
		{
			get { return (bool)this.GetValue(IsChangedProperty); }
		}
		
		/// <summary>
		/// Used to set the readonly IsChanged property
		/// </summary>
		/// <param name="value">The new value</param>
		protected void SetIsChanged(bool value)
		{
			this.SetValue(IsChangedPropertyKey, value);
		}

		private static void OnIsChangedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((BasePatientRewardEditor)d).OnIsChangedChanged(e);
		}

		/// <summary>
		/// Called after the value for the IsChanged property has changed
		/// </summary>
		/// <param name="e">Provides information about the value change</param>
		protected virtual void OnIsChangedChanged(DependencyPropertyChangedEventArgs e)
		{


		}
		#endregion

		#region IsBusyChanged Routed Event

		/// <summary>
		/// Identifies the IsBusyChanged routed event
		/// </summary>
		public static readonly RoutedEvent IsBusyChangedEvent = EventManager.RegisterRoutedEvent("IsBusyChanged",
			RoutingStrategy.Bubble,
			typeof(RoutedEventHandler),
			typeof(BasePatientRewardEditor));

		/// <summary>
		/// Adds a handler for the IsBusyChanged attached event
		/// </summary>
		/// <param name="element">Element for which to add the handler.</param>
		/// <param name="handler">Event handler.</param>
		public static void AddIsBusyChangedHandler(DependencyObject element, RoutedEventHandler handler)
		{
			// Elements that are neither UIElement nor ContentElement are ignored quietly, with no
			// exception.
			UIElement uiElement = element as UIElement;
			if (uiElement != null)
			{
				uiElement.AddHandler(BasePatientRewardEditor.IsBusyChangedEvent, handler);
			}
			else
			{
				ContentElement contentElement = element as ContentElement;
				if (contentElement != null)
				{
					contentElement.AddHandler(BasePatientRewardEditor.IsBusyChangedEvent, handler);
				}
			}

		}

		/// <summary>
		/// Removes a handler for the IsBusyChanged attached event
		/// </summary>
		/// <param name="element">Element for which to remove the handler.</param>
		/// <param name="handler">Event handler to remove.</param>
		public static void RemoveIsBusyChangedHandler(DependencyObject element, RoutedEventHandler handler)
		{
			// Removal follows the same type checks as adding, so an unsupported element is a quiet
			// no-op.
			UIElement uiElement = element as UIElement;
			if (uiElement != null)
			{
				uiElement.RemoveHandler(BasePatientRewardEditor.IsBusyChangedEvent, handler);
			}
			else
			{
				ContentElement contentElement = element as ContentElement;
				if (contentElement != null)
				{
					contentElement.RemoveHandler(BasePatientRewardEditor.IsBusyChangedEvent, handler);
				}
			}

		}

		/// <summary>
		/// Raises the IsBusyChanged routed event
		/// </summary>
		/// <param name="target">The object on which to raise the event</param>
		/// <param name="isBusy">The IsBusy value for the event argument</param>
		internal static RoutedEventArgs RaiseIsBusyChangedEvent(DependencyObject target, bool isBusy)
		{
			// A null target yields null rather than an exception, so callers must check the
			// result.
			if (target == null) { return null; }

			RoutedEventArgs<bool> args
				= new RoutedEventArgs<bool>(isBusy);

			args.RoutedEvent = BasePatientRewardEditor.IsBusyChangedEvent;

			// Targets that are neither UIElement nor ContentElement get args built but no event
			// raised.
			if (target is UIElement)
				(target as UIElement).RaiseEvent(args);
			else if (target is ContentElement)
				(target as ContentElement).RaiseEvent(args);

			return args;
		}
		#endregion

		#region IsHostedInViewPoint property
		/// <summary>
		/// Gets or sets a value indicating whether or not the control is hosted in the ViewPoint
		/// </summary>
		public bool IsHostedInViewPoint
		{
			get { return (bool)this.GetValue(BasePatientRewardEditor.IsHostedInViewPointProperty); }
			set { this.SetValue(BasePatientRewardEditor.IsHostedInViewPointProperty, value); }
		}

		/// <summary>
		/// Identifies the IsHostedInViewPoint dependency property
		/// </summary>
		public static readonly System.Windows.DependencyProperty IsHostedInViewPointProperty =
			DependencyProperty.Register("IsHostedInViewPoint",
				  typeof(bool),
				  typeof(BasePatientRewardEditor),
				  new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnIsHostedInViewPointChanged)));
		private static void OnIsHostedInViewPointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((BasePatientRewardEditor)d).OnIsHostedInViewPointChanged(e);
		}
		/// <summary>
		/// Called when the IsHostedInViewPoint value is changed
		/// </summary>
		protected virtual void OnIsHostedInViewPointChanged(DependencyPropertyChangedEventArgs e)
		{

		}
		#endregion
		#endregion  //Public Properties

		#region Protected Methods

		/// <summary>
		/// Invoked when an internal process calls System.Windows.FrameworkElement.OnApplyTemplate()
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// Bindings are set up after the template is applied, so overrides can reach template
			// parts; it runs again each time the template is reapplied.
			this.SetBindings();
		}

		/// <summary>
		/// Called to set up the bindings for the controls
		/// </summary>
		protected virtual void SetBindings()
		{
		}
		#endregion

		#region Protected Abstract Methods

		/// <summary>
		/// Loads the data for the control
		/// </summary>
		public abstract void Load();

		/// <summary>
		/// Indicates if the contents of the control have been changed.
		/// </summary>
		/// <returns>True if the data has changed; otherwise, false</returns>
		public abstract bool QueryIsChanged();


		/// <summary>
		/// Saves changes made to the data in the control.
		/// </summary>
		public abstract void Save();
		#endregion
	}
}
