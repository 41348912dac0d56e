/*
 * Builds an editable tree of security settings from the properties of an EdgeSecurityModel that
 * carry EdgeSecurityInfoAttribute, and keeps that tree in step with the model. SecurityEditor
 * reads EdgeSecurityModel.SecurityPropertyAttributes and wraps each group property and each
 * setting property in a SecurityGroupHelper. It nests each setting under the group whose
 * Classification matches. Each helper reads and writes its mapped model property by reflection,
 * and re-raises the model's PropertyChanged for that property as a change of Access. The editor
 * listens to those Access changes: a group change recomputes which child settings may be edited,
 * and a setting change refreshes the settings view. EdgeSecurityModeToSringConverter maps modes to
 * the display strings offered in the lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.Helpers;


namespace Dorvolor.Client.Controls.ClientControls.Security
{
	/// <summary>
	/// Wraps one security property of the shared model for binding. The same type serves both
	/// groups (IsSecurityGroup true, with ChildSecuritySettings) and the settings under them.
	/// </summary>
	public class SecurityGroupHelper : INotifyPropertyChanged
	{
		private List<SecurityGroupHelper> _childSecuritySettings;
		public List<SecurityGroupHelper> ChildSecuritySettings
		{
			get
			{
				// Created lazily so callers such as UpdateEditAccess can iterate it without a null
				// check. A setting helper keeps an empty list.
				if (_childSecuritySettings == null)
				{
					_childSecuritySettings = new List<SecurityGroupHelper>();
				}
				return _childSecuritySettings;
			}
			set
			{
				_childSecuritySettings = value;
				RaisePropertyChanged("ChildSecuritySettings");
			}
		}

		private string _summary;
		public string Summary
		{
			get { return _summary; }
			set
			{
				_summary = value;
				RaisePropertyChanged("Summary");
			}
		}

		private string _description;
		public string Description
		{
			get { return _description; }
			set
			{
				_description = value;
				RaisePropertyChanged("Description");
			}
		}

		private bool _canEditAccess;
		public bool CanEditAccess
		{
			get { return _canEditAccess; }
			set
			{
				_canEditAccess = value;
				RaisePropertyChanged("CanEditAccess");
			}
		}

		private bool _isSecurityGroup;
		public bool IsSecurityGroup
		{
			get { return _isSecurityGroup; }
			set
			{
				_isSecurityGroup = value;
				RaisePropertyChanged("IsSecurityGroup");
			}
		}

		/// <summary>
		/// Reads and writes the mapped property by reflection, so the value lives in
		/// SecurityObject, not in the helper. Until both the object and the mapping are set, reads
		/// give FullAccess and writes are dropped. No change event is raised here; the notification
		/// arrives through the model's own PropertyChanged.
		/// </summary>
		public EdgeSecurityMode Access
		{
			get
			{
				if (SecurityObject != null && SecurityPropertyMapping != null)
				{
					return (EdgeSecurityMode)SecurityPropertyMapping.GetValue(SecurityObject, null);
				}
				else
				{
					return EdgeSecurityMode.FullAccess;
				}
			}
			set
			{
				if (SecurityObject != null && SecurityPropertyMapping != null)
				{
					SecurityPropertyMapping.SetValue(SecurityObject, value, null);
				}
			}
		}

		public EdgeSecurityModel SecurityObject
		{
			get { return _securityObject; }
			set
			{
				// Unhooking the previous model before hooking the new one stops a replaced model
				// from still raising Access changes on this helper.
				if (_securityObject != null)
				{
					_securityObject.PropertyChanged -= _securityObject_PropertyChanged;
				}
				_securityObject = value;
				if (_securityObject != null)
				{
					_securityObject.PropertyChanged += _securityObject_PropertyChanged;
				}
				RaisePropertyChanged("SecurityObject");
			}
		}
		private EdgeSecurityModel _securityObject;

		/// <summary>
		/// All helpers share one model, so each receives every property change of it. The name test
		/// keeps only the change to the property this helper maps and re-raises it as Access.
		/// </summary>
		private void _securityObject_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName != SecurityPropertyMapping.Name)
			{
				return;
			}
			if (SecurityObject != null)
			{
				RaisePropertyChanged("Access");
			}
		}

		public EdgeSecurityType Classification
		{
			get { return _classification; }
			set
			{
				_classification = value;
				RaisePropertyChanged("Classification");
			}
		}
		private EdgeSecurityType _classification;

		/// <summary>
		/// Identifies which model property this helper stands for. Its Name is compared against the
		/// model's change notifications.
		/// </summary>
		public PropertyInfo SecurityPropertyMapping
		{
			get { return _securityPropertyMapping; }
			set
			{
				_securityPropertyMapping = value;
				RaisePropertyChanged("SecurityPropertyMapping");
			}
		}
		private PropertyInfo _securityPropertyMapping;

		public event PropertyChangedEventHandler PropertyChanged;
		protected void RaisePropertyChanged(string name)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(name));
			}
		}
	}

	public partial class SecurityEditor : OurBaseUserControl
	{
		/// <summary>
		/// Assigning a different model rebuilds all helpers through OnSecurityModelChanged.
		/// </summary>
		public static readonly DependencyProperty SecurityModelProperty
			= DependencyProperty.Register("SecurityModel", typeof(EdgeSecurityModel), typeof(SecurityEditor), new FrameworkPropertyMetadata(null, OnSecurityModelChanged));
		public EdgeSecurityModel SecurityModel
		{
			get { return (EdgeSecurityModel)GetValue(SecurityModelProperty); }
			set { SetValue(SecurityModelProperty, value); }
		}
		private static void OnSecurityModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((SecurityEditor)d).OnSecurityModelChanged(e);
		}

		public static readonly DependencyProperty SecurityGroupsProperty
			= DependencyProperty.Register("SecurityGroups", typeof(List<SecurityGroupHelper>), typeof(SecurityEditor), new FrameworkPropertyMetadata(null));
		public List<SecurityGroupHelper> SecurityGroups
		{
			get { return (List<SecurityGroupHelper>)GetValue(SecurityGroupsProperty); }
			set { SetValue(SecurityGroupsProperty, value); }
		}

		/// <summary>
		/// Toggling this also rebuilds the helpers, since group editability is fixed when they are
		/// built.
		/// </summary>
		public static readonly DependencyProperty IsModelReadOnlyProperty
			= DependencyProperty.Register("IsModelReadOnly", typeof(bool), typeof(SecurityEditor), new FrameworkPropertyMetadata(false, OnIsModelReadOnlyChanged));
		public bool IsModelReadOnly
		{
			get { return (bool)GetValue(IsModelReadOnlyProperty); }
			set { SetValue(IsModelReadOnlyProperty, value); }
		}
		private static void OnIsModelReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((SecurityEditor)d).OnIsModelReadOnlyChanged(e);
		}


		public SecurityEditor()
		{
			InitializeComponent();
		}

		protected virtual void OnIsModelReadOnlyChanged(DependencyPropertyChangedEventArgs e)
		{
			CreateSecurityGroups();
		}

		protected virtual void OnSecurityModelChanged(DependencyPropertyChangedEventArgs e)
		{
			CreateSecurityGroups();
		}

		/// <summary>
		/// Handles Access changes relayed by every helper. For a group, the children's editability
		/// depends on the new group mode. For a setting, the view over the selected group's
		/// children is refreshed so the list shows the new value.
		/// </summary>
		private void helper_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName != "Access")
			{
				return;
			}
			SecurityGroupHelper helper = sender as SecurityGroupHelper;
			if (helper.IsSecurityGroup)
			{
				UpdateEditAccess(helper);
			}
			else
			{
				CollectionViewSource securitySettingsViewSource = FindResource("SecuritySettingsViewSource") as CollectionViewSource;
				securitySettingsViewSource.View.Refresh();
			}
		}

		/// <summary>
		/// Settings are editable only under an editable Custom group. Custom is not a setting
		/// mode (see SecuritySettingModeStrings), so any setting holding it is reset to
		/// ParentControlled. This runs on every group selection too, not only on access changes.
		/// </summary>
		private static void UpdateEditAccess(SecurityGroupHelper helper)
		{
			// The group mode is read once before the loop. Example: an editable group in Undefined
			// mode (shown as Custom) gives its children CanEditAccess true, while the same group
			// set to ReadOnly gives false. A child found in Undefined is written back into the
			// model as FullAccess through its reflected setter.
			EdgeSecurityMode groupAccess = helper.Access;
			helper.ChildSecuritySettings.ForEach(child =>
			{
				child.CanEditAccess = helper.CanEditAccess && groupAccess == EdgeSecurityMode.Undefined;
				if (child.Access == EdgeSecurityMode.Undefined)
				{
					child.Access = EdgeSecurityMode.FullAccess;
				}
			});
		}

		private void lstSecurityGroups_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			CollectionViewSource securitySettingsViewSource = FindResource("SecuritySettingsViewSource") as CollectionViewSource;
			// The settings list shows the selected group's children, and with no selection the
			// source is cleared. Editability is recomputed on each selection because child helpers
			// start with CanEditAccess false.
			securitySettingsViewSource.Source = lstSecurityGroups.SelectedItem == null ? null : (lstSecurityGroups.SelectedItem as SecurityGroupHelper).ChildSecuritySettings;
			if (lstSecurityGroups.SelectedItem != null)
			{
				UpdateEditAccess(lstSecurityGroups.SelectedItem as SecurityGroupHelper);
			}
		}

		/// <summary>
		/// Group choices are the three setting modes plus Custom, which the converter maps to
		/// Undefined.
		/// </summary>
		public static List<string> SecurityGroupModeStrings()
		{
			List<string> result = SecuritySettingModeStrings();
			result.Add(Messages.Custom);
			return result;
		}

		public static List<string> SecuritySettingModeStrings()
		{
			return new List<string>
		    {
		        EnumUtils.ToDescriptionString(EdgeSecurityMode.FullAccess),
		        EnumUtils.ToDescriptionString(EdgeSecurityMode.NoAccess),
		        EnumUtils.ToDescriptionString(EdgeSecurityMode.ReadOnly),
		    };
		}

		private SecurityGroupHelper CreateHelperFromSecurityPropertyAttribute(KeyValuePair<PropertyInfo, EdgeSecurityInfoAttribute> securityAttribute)
		{
			// Takes the first DescriptionAttribute declared on the property; a security property
			// without one makes the index throw.
			string description = (securityAttribute.Key.GetCustomAttributes(typeof(DescriptionAttribute), false)[0] as DescriptionAttribute).Description;
			SecurityGroupHelper helper = new SecurityGroupHelper();
			helper.Classification = securityAttribute.Value.Classification;
			helper.Description = description;
			helper.IsSecurityGroup = securityAttribute.Value.IsSecurityGroup;
			helper.SecurityObject = SecurityModel;
			helper.SecurityPropertyMapping = securityAttribute.Key;
			helper.Summary = securityAttribute.Value.Summary;
			// Subscribing last means the assignments above trigger no Access handling during
			// construction. Every helper points at the current SecurityModel.
			helper.PropertyChanged += helper_PropertyChanged;
			return helper;
		}

		private List<SecurityGroupHelper> CreateSecurityGroupHelpers()
		{
			List<SecurityGroupHelper> result = new List<SecurityGroupHelper>();
			var edgeSecurityProperties = EdgeSecurityModel.SecurityPropertyAttributes;
			var securityGroupProperties = from property in edgeSecurityProperties
										 where property.Value.IsSecurityGroup
										 select property;
			foreach (var securityAttribute in securityGroupProperties)
			{
				var helper = CreateHelperFromSecurityPropertyAttribute(securityAttribute);
				result.Add(helper);
				// Groups start editable; CreateSecurityGroups then clears this when the model is
				// read-only.
				helper.CanEditAccess = true;
			}
			return result;
		}

		private void CreateSecurityGroups()
		{
			// With no model there is nothing to map, so the bound group list is cleared.
			if (SecurityModel == null)
			{
				SecurityGroups = null;
				return;
			}

			var result = CreateSecurityGroupHelpers();

			result.ForEach(helper => helper.CanEditAccess = helper.CanEditAccess && !IsModelReadOnly);

			// Populate security groups with their child settings.
			result.ForEach(groupHelper =>
			{
				// A setting belongs to the group with the same Classification. Setting helpers are
				// left with CanEditAccess false here until a group is selected.
				groupHelper.ChildSecuritySettings = (from property in EdgeSecurityModel.SecurityPropertyAttributes
													 where !property.Value.IsSecurityGroup
														&& property.Value.Classification == groupHelper.Classification
													 select CreateHelperFromSecurityPropertyAttribute(property)).ToList();
			});
			// Assigned only after the children are attached, so bindings receive the complete tree
			// in one change.
			SecurityGroups = result;
		}
	}

	#region Converters

	public class EdgeSecurityModeToSringConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Undefined shows as Custom only when a converter parameter is supplied, as for group
			// lists; without one it shows as full access. Any other value gives an empty string.
			switch ((EdgeSecurityMode)value)
			{
				case EdgeSecurityMode.NoAccess:
				case EdgeSecurityMode.ReadOnly:
				case EdgeSecurityMode.FullAccess:
					return EnumUtils.ToDescriptionString((EdgeSecurityMode)value);
				case EdgeSecurityMode.Undefined:
					if (parameter != null)
					{
						return Messages.Custom;
					}
					else
					{
						return EnumUtils.ToDescriptionString(EdgeSecurityMode.FullAccess);
					}
				default:
					return string.Empty;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Reverses Convert by comparing against the same description strings. Custom maps to
			// Undefined, and any unmatched text falls back to FullAccess.
			if (value.ToString() == EnumUtils.ToDescriptionString(EdgeSecurityMode.FullAccess))
			{
				return EdgeSecurityMode.FullAccess;
			}
			else if (value.ToString() == EnumUtils.ToDescriptionString(EdgeSecurityMode.NoAccess))
			{
				return EdgeSecurityMode.NoAccess;
			}
			else if (value.ToString() == EnumUtils.ToDescriptionString(EdgeSecurityMode.ReadOnly))
			{
				return EdgeSecurityMode.ReadOnly;
			}
			else if (value.ToString() == Messages.Custom)
			{
				return EdgeSecurityMode.Undefined;
			}
			else
			{
				return EdgeSecurityMode.FullAccess;
			}
		}

		#endregion
	}

	#endregion
}
