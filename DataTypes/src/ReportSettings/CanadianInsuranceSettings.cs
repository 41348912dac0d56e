/*
 * Settings for Canadian insurance claim forms, layered on the ADA 2006 settings and holding claim
 * text, months valid, a pre-authorization treatment type and signature fields. The form type
 * drives the layout: setting FormTypeCanada always calls the virtual SetReportFileName, so a
 * subclass's mapping takes effect and the file name stays in step with the chosen form. The other
 * properties only store the value and notify when it changes.
 */
using System;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ReportSettings
{
	public class CanadianInsuranceSettings : ADA2006Settings
	{
		#region Property Backers

		/// <summary>
		/// All string fields start null because the constructor assigns nothing.
		/// </summary>
		[DataMemberAttribute]
		protected string _dentistOnly;
		/// <summary>
		/// Starts at 0, and the setter applies no range check.
		/// </summary>
		[DataMemberAttribute]
		private int _monthsValid;
		[DataMemberAttribute]
		private string _comments;
		/// <summary>
		/// Not a data member itself; the FormTypeCanada property carries the attribute, so
		/// serialization goes through the property setter and re-selects the layout.
		/// </summary>
		private CanadianInsFormType _formTypeCanada;
		[DataMemberAttribute]
		private string _briefDescription;
		[DataMemberAttribute]
		private bool _useFindings;
		[DataMemberAttribute]
		private PreAuthorizationTreatmentType _preAuthTreatmentType;
		[DataMemberAttribute]
		protected bool _includePatientInfo;

		/// <summary>
		/// Patient_Info value is stored here depending on different cases.
		/// : If _includePatientInfo = true -> 
		/// 		Patient signature will be saved here
		/// else ->
		/// 		Subscriber signature will be saved here
		/// </summary>
		[DataMemberAttribute]
		protected string _subscriberSignature;

		#endregion

		#region Constructors

		public CanadianInsuranceSettings()
		{
		}

		#endregion

		#region Properties

		public string DentistOnly
		{
			get
			{
				return _dentistOnly;
			}
			set
			{
				if (value != _dentistOnly)
				{
					_dentistOnly = value;
					NotifyPropertyChanged("DentistOnly");
				}
			}
		}

		public int MonthsValid
		{
			get
			{
				return _monthsValid;
			}
			set
			{
				if (value != _monthsValid)
				{
					_monthsValid = value;
					NotifyPropertyChanged("MonthsValid");
				}
			}
		}

		public string Comments
		{
			get
			{
				return _comments;
			}
			set
			{
				if (value != _comments)
				{
					_comments = value;
					NotifyPropertyChanged("Comments");
				}
			}
		}

		[DataMemberAttribute]
		public CanadianInsFormType FormTypeCanada
		{
			get
			{
				return _formTypeCanada;
			}
			set
			{
				// There is no equality check, so every assignment, even of the same value, raises
				// the notification first and then recomputes ReportFileName.
				_formTypeCanada = value;
				NotifyPropertyChanged("FormTypeCanada");

				//make sure to update report before the select report is shown.
				SetReportFileName(null);
			}

		}

		public string BriefDescription
		{
			get
			{
				return _briefDescription;
			}
			set
			{
				if (value != _briefDescription)
				{
					_briefDescription = value;
					NotifyPropertyChanged("BriefDescription");
				}
			}
		}

		public bool UseFindings
		{
			get
			{
				return _useFindings;
			}
			set
			{
				if (value != _useFindings)
				{
					_useFindings = value;
					NotifyPropertyChanged("UseFindings");
				}
			}
		}

		public PreAuthorizationTreatmentType PreAuthTreatmentType
		{
			get
			{
				return _preAuthTreatmentType;
			}
			set
			{
				if (value != _preAuthTreatmentType)
				{
					_preAuthTreatmentType = value;
					NotifyPropertyChanged("PreAuthTreatmentType");
				}
			}
		}

		public bool IncludePatientInfo
		{
			get
			{
				return _includePatientInfo;
			}
			set
			{
				if (value != _includePatientInfo)
				{
					_includePatientInfo = value;
					NotifyPropertyChanged("IncludePatientInfo");
				}
			}
		}
		/// <summary>
		/// Contains signature value of patient or subscriber according to the case.
		/// </summary>
		public string SubscriberSignature
		{
			get
			{
				return _subscriberSignature;
			}
			set
			{
				if (value != _subscriberSignature)
				{
					_subscriberSignature = value;
					NotifyPropertyChanged("SubscriberSignature");
				}
			}
		}
		#endregion

		/// <summary>
		/// The fileName argument is ignored; the layout depends only on FormTypeCanada.
		/// </summary>
		public override void SetReportFileName(string fileName)
		{
			switch (FormTypeCanada)
			{
				// Statement of actual services and pre-treatment statement share one layout; every
				// other form type has its own file.
				case CanadianInsFormType.StatementOfActualServices:
					ReportFileName = "CanadianInsurance.rdlx";
					break;
				case CanadianInsFormType.PreTreatmentStatement:
					ReportFileName = "CanadianInsurance.rdlx";
					break;
				case CanadianInsFormType.PartialForm:
					ReportFileName = "CanadianInsurance-Partial.rdlx";
					break;
				case CanadianInsFormType.ScheduledForms:
					ReportFileName = "CanadianInsurance-Scheduled.rdlx";
					break;
				case CanadianInsFormType.MiscCharges:
					ReportFileName = "CanadianInsurance-MiscCharge.rdlx";
					break;
				case CanadianInsFormType.InitialClaimSingleLine:
					ReportFileName = "CanadianInsurance-InitialClaimSingleLine.rdlx";
					break;
				case CanadianInsFormType.ScheduledFormSingleLine:
					ReportFileName = "CanadianInsurance-ScheduledSingleLine.rdlx";
					break;
				case CanadianInsFormType.PreAuthorization:
					ReportFileName = "CanadianInsurance-PreAuthorization.rdlx";
					break;
				case CanadianInsFormType.AllScheduled:
					ReportFileName = "CanadianInsurance-AllScheduled.rdlx";
					break;
				// A form type without a case throws here; because the FormTypeCanada setter calls
				// this method, such an assignment has already stored the value and raised the
				// notification before the exception.
				default:
					throw new NotImplementedException(
						"This report type has not been implemented: " 
						+ FormTypeCanada.ToString());
			}
		}
	}
}
