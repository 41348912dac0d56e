/*
 * Keeps report preferences in one lazily loaded Reports instance: saved settings per report, a
 * recent list of at most ten entries, a tree of quick reports whose folders hold Children,
 * favourite merge document ids and a printer map. Report metadata comes from GetReport through
 * CommManager, and reflection turns its SettingsClass name into a settings object. The
 * quick-report move methods find a node's parent, remove the node, then reinsert it. The access
 * filters drop entries the current security model does not grant full access to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Printing;
using Dorvolor.Client.Settings.DorvolorMainSubSettings;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Enumerations;
using Dorvolor.DataTypes.ReportSettings;
using Dorvolor.Server.PresentationLayer;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Dorvolor.Client.Settings
{
	/// <summary>
	/// Most members act on the instance they are called on. Save, RemoveReportsWithoutAccess and
	/// the parent lookup in the Move methods go through the static default instance instead.
	/// </summary>
	public class Reports : OurSettingsBase
	{
		/// <summary>
		/// This field backs Default. It is replaced by Reload and Reset, and set to null by Clear,
		/// so the next read of Default loads it again.
		/// </summary>
		protected static Reports _defaultInstance;

		#region Constructors
		#endregion

		#region Dependency Properties
		public static readonly DependencyProperty CustomLabelTypeProperty =
			DependencyProperty.Register("CustomLabelType", typeof(CustomLabelType), typeof(Reports),
			new PropertyMetadata(CustomLabelType.Default));
		/// <summary>
		/// The dictionary, list and collection defaults on these properties are each one object
		/// shared by every Reports instance without a value of its own, because the class sets none
		/// in a constructor.
		/// </summary>
		public static readonly DependencyProperty PrintersProperty =
			DependencyProperty.Register("Printers", typeof(Dictionary<int, string>), typeof(Reports),
			new PropertyMetadata(new Dictionary<int, string>()));
		public static readonly DependencyProperty ReportSettingsListProperty =
			DependencyProperty.Register("ReportSettingsList", typeof(List<DataTypes.ReportSettings.ReportSettings>),
			typeof(Reports), new PropertyMetadata(new List<DataTypes.ReportSettings.ReportSettings>()));
		public static readonly DependencyProperty RecentReportListProperty =
			DependencyProperty.Register("RecentReportList", typeof(ObservableCollection<DataTypes.ReportSettings.ReportSettings>), typeof(Reports),
			new PropertyMetadata(new ObservableCollection<DataTypes.ReportSettings.ReportSettings>()));
		public static readonly DependencyProperty QuickReportListProperty =
			DependencyProperty.Register("QuickReportList", typeof(ObservableCollection<QuickReport>), typeof(Reports),
			new PropertyMetadata((new ObservableCollection<QuickReport>())));
		public static readonly DependencyProperty FavoriteMergeDocumentIdsProperty =
			DependencyProperty.Register("FavoriteMergeDocumentIds", typeof(List<int>), typeof(Reports),
			new PropertyMetadata(new List<int>()));
		#endregion

		#region Properties
		#endregion

		#region Methods
		/// <summary>
		/// This is true only once the default instance exists and the base class reports it as
		/// loaded. Reading it never triggers a load, unlike reading Default.
		/// </summary>
		public static bool IsLoaded { get { return _defaultInstance != null && _defaultInstance.HasBeenLoaded; } }

		public override void Reload()
		{
			_defaultInstance = LoadSettings<Reports>(new Reports(), SettingsType.Default);
		}

		/// <summary>
		/// This saves the default instance, not this object, so calling Save on another Reports
		/// persists nothing from that object.
		/// </summary>
		public override void Save()
		{
			SaveSettings(_defaultInstance);
		}

		public override void Reset()
		{
			_defaultInstance = LoadSettings<Reports>(new Reports(), SettingsType.Default);
		}

		public override void Clear()
		{
			_defaultInstance = null;
		}

		/// <summary>
		/// sourceSettings must be a Reports. Otherwise the as cast yields null and the first member
		/// access throws.
		/// </summary>
		public override void Assign(OurSettingsBase sourceSettings, AssignSettingsType assignType)
		{
			Reports source = sourceSettings as Reports;
			if (assignType == AssignSettingsType.Reporting)
			{
				CustomLabelType = source.CustomLabelType;
				// The quick report list is refilled in place, so the collection instance and
				// anything bound to it are kept. The QuickReport objects themselves are shared
				// with the source.
				this.QuickReportList.Clear();
				foreach (QuickReport quickReport in source.QuickReportList)
				{
					this.QuickReportList.Add(quickReport);
				}
				// This copies a reference, so both objects then share one list and a change
				// through either shows in the other. The same holds for the two MailMerge
				// properties.
				this.ReportSettingsList = source.ReportSettingsList;
			}
			else if (assignType == AssignSettingsType.MailMerge)
			{
				this.FavoriteMergeDocumentIds = source.FavoriteMergeDocumentIds;
				this.Printers = source.Printers;
			}
			else
			{
				// RecentReportList is never copied. Any assign type besides Reporting and
				// MailMerge throws.
				throw new NotImplementedException();
			}
		}

		/// <summary>
		/// The first read loads without a SettingsType argument, while Reload and Reset pass
		/// SettingsType.Default.
		/// </summary>
		public static Reports Default
		{
			get
			{
				if (_defaultInstance == null)
				{
					_defaultInstance = LoadSettings<Reports>(new Reports());
				}
				return _defaultInstance;
			}
		}

		public Dictionary<int, string> Printers
		{
			get { return (Dictionary<int, string>)GetValue(PrintersProperty); }
			set { SetValue(PrintersProperty, value); }
		}

		public List<DataTypes.ReportSettings.ReportSettings> ReportSettingsList
		{
			get { return (List<DataTypes.ReportSettings.ReportSettings>)GetValue(ReportSettingsListProperty); }
			set { SetValue(ReportSettingsListProperty, value); }
		}

		public ObservableCollection<DataTypes.ReportSettings.ReportSettings> RecentReportList
		{
			get { return (ObservableCollection<DataTypes.ReportSettings.ReportSettings>)GetValue(RecentReportListProperty); }
			set { SetValue(RecentReportListProperty, value); }
		}
		public ObservableCollection<QuickReport> QuickReportList
		{
			get { return (ObservableCollection<QuickReport>)GetValue(QuickReportListProperty); }
			set { SetValue(QuickReportListProperty, value); }
		}
		public CustomLabelType CustomLabelType
		{
			get { return (CustomLabelType)GetValue(CustomLabelTypeProperty); }
			set { SetValue(CustomLabelTypeProperty, value); }
		}
		public List<int> FavoriteMergeDocumentIds
		{
			get { return (List<int>)GetValue(FavoriteMergeDocumentIdsProperty); }
			set { SetValue(FavoriteMergeDocumentIdsProperty, value); }
		}

		/// <summary>
		/// Stamps LastRun, replaces the first saved entry with the same ReportId or appends the
		/// report, then moves it to the front of the recent list. Matching here is by id only,
		/// while GetReportSettings also compares the runtime type.
		/// </summary>
		public void SetReportSettings(DataTypes.ReportSettings.ReportSettings report)
		{
			report.LastRun = DateTime.Now;
			for (int i = 0; i < ReportSettingsList.Count; i++)
			{
				if (ReportSettingsList[i].ReportId == report.ReportId)
				{
					ReportSettingsList[i] = report;
					AddRecentReport(report);
					return;
				}
			}
			ReportSettingsList.Add(report);
			AddRecentReport(report);
		}
		/// <summary>
		/// Each call fetches the report through GetReport. The settings class name is
		/// assembly-qualified with the DataTypes assembly. If Type.GetType finds no such type it
		/// returns null, and Activator.CreateInstance then throws.
		/// </summary>
		public DataTypes.ReportSettings.ReportSettings GetDefaultReportSettings(EdgeReportType reportType)
		{
			EdgeReport edgeReport = GetReport(reportType);
			Type settingsType = Type.GetType("Dorvolor.DataTypes.ReportSettings." + edgeReport.SettingsClass + ", DataTypes");

			DataTypes.ReportSettings.ReportSettings reportSettings =
				(DataTypes.ReportSettings.ReportSettings)Activator.CreateInstance(settingsType);
			reportSettings.ReportId = edgeReport.Id;
			reportSettings.Update(edgeReport);

			return reportSettings;
		}
		public EdgeReport GetReport(EdgeReportType reportType)
		{
			return GetReport((int)reportType);
		}
		public EdgeReport GetReport(int reportId)
		{
			return CommManager<IReporting>.Invoke<EdgeReport>("Reporting", client => client.GetReport(reportId));
		}
		/// <summary>
		/// A saved entry is reused only when both its id and its exact runtime type match the class
		/// the report currently names. Otherwise a fresh default is built, which fetches the report
		/// a second time, and is added to the list.
		/// </summary>
		public DataTypes.ReportSettings.ReportSettings GetReportSettings(EdgeReport report)
		{
			EdgeReportType reportType = (EdgeReportType)report.Id;

			Type settingsType = Type.GetType("Dorvolor.DataTypes.ReportSettings." + report.SettingsClass + ", DataTypes");
			DataTypes.ReportSettings.ReportSettings reportSettings = this.ReportSettingsList.Find(rpt => rpt.ReportId == report.Id && rpt.GetType() == settingsType);

			if (reportSettings == null)
			{
				reportSettings = GetDefaultReportSettings(reportType);
			}
			else
			{
				reportSettings.Update(report);
			}
			// A found entry is already in the list, so only a newly built default gets added.
			if (reportSettings != null && this.ReportSettingsList != null && !this.ReportSettingsList.Contains(reportSettings))
			{
				this.ReportSettingsList.Add(reportSettings);
			}
			// If the id is zero or negative, it is set to the report's id so later lookups by id
			// can find it.
			if (reportSettings.ReportId <= 0)
			{
				reportSettings.ReportId = report.Id;
			}

			return reportSettings;
		}
		public DataTypes.ReportSettings.ReportSettings GetReportSettings(EdgeReportType reportType)
		{
			EdgeReport report = GetReport(reportType);
			return GetReportSettings(report);
		}

		/// <summary>
		/// Rebuilds the defaults for the quick report's id and passes seven descriptive values from
		/// them to Update on the quick report's stored settings.
		/// </summary>
		public void UpdateQuickReportSettings(QuickReport quickReport)
		{
			DataTypes.ReportSettings.ReportSettings defaultSettings =
				GetDefaultReportSettings((EdgeReportType)quickReport.ReportSettings.ReportId);

			quickReport.ReportSettings.Update(
				defaultSettings.ReportName,
				defaultSettings.ReportFileName,
				defaultSettings.UiClassName,
				defaultSettings.ReportType,
				defaultSettings.IsSubgroupAllowed,
				defaultSettings.IsRecorded,
				defaultSettings.SelectionTableId);
		}

		/// <summary>
		/// This moves a report to the head of the recent list. For example, with ten entries and a
		/// new id, the insert makes eleven and the loop drops the last one. For an id already at
		/// index 4, that entry is removed first, so the count stays the same.
		/// </summary>
		private void AddRecentReport(DataTypes.ReportSettings.ReportSettings report)
		{
			for (int i = 0; i < RecentReportList.Count; i++)
			{
				if (RecentReportList[i].ReportId == report.ReportId)
				{
					RecentReportList.RemoveAt(i);
					break;
				}
			}
			RecentReportList.Insert(0, report);
			while (RecentReportList.Count > 10)
			{
				RecentReportList.RemoveAt(RecentReportList.Count - 1);
			}
		}

		/// <summary>
		/// The new quick report is added at the top level, and the whole top level is then
		/// re-sorted.
		/// </summary>
		public void AddQuickReport(DataTypes.ReportSettings.ReportSettings report, string description, bool isPrintOnly, System.Drawing.Printing.PrinterSettings printerSettings)
		{
			this.QuickReportList.Add(new QuickReport(false, report, description, isPrintOnly, printerSettings));
			ReorderQuickReportList();
		}

		/// <summary>
		/// This sorts only the top level by Description. Folder children keep their order, and
		/// OrderBy keeps equal descriptions in their current order.
		/// </summary>
		public void ReorderQuickReportList()
		{
			// Linq orderby puts numeric strings before non-numeric strings
			List<QuickReport> list =
							(from qr in QuickReportList
							 orderby qr.Description
							 select qr).ToList<QuickReport>();
			// The list is replaced with a new collection, which raises a property change for
			// bindings. Code holding the old collection keeps a stale copy.
			this.QuickReportList = new ObservableCollection<QuickReport>(list);
		}

		/// <summary>
		/// quickReport must be somewhere in the tree. If it is not, the parent is null and the cast
		/// result throws.
		/// </summary>
		public void DeleteQuickReport(QuickReport quickReport)
		{
			object parent = GetQuickReportParent(quickReport);
			if (parent == this)
			{
				QuickReportList.Remove(quickReport);
			}
			else
			{
				(parent as QuickReport).Children.Remove(quickReport);
			}
		}

		/// <summary>
		/// The parent is looked up in Default, so targetParent equals this only when this method
		/// runs on Default. Removing the source first makes the index refer to the list without it.
		/// For example, moving C before A in [A,B,C] deletes C to give [A,B], finds A at 0 and
		/// gives [C,A,B].
		/// </summary>
		public void MoveQuickReportBefore(QuickReport sourceReport, QuickReport targetReport)
		{
			object targetParent = Settings.Reports.Default.GetQuickReportParent(targetReport);
			if (targetParent == null || sourceReport == targetReport)
			{
				return;
			}

			DeleteQuickReport(sourceReport);

			if (targetParent == this)
			{
				int targetIndex = QuickReportList.IndexOf(targetReport);
				if (targetIndex == -1)
				{
					return;
				}
				QuickReportList.Insert(targetIndex, sourceReport);
			}
			else
			{
				QuickReport quickReport = targetParent as QuickReport;
				int targetIndex = quickReport.Children.IndexOf(targetReport);
				if (targetIndex == -1)
				{
					return;
				}
				quickReport.Children.Insert(targetIndex, sourceReport);
			}
		}

		/// <summary>
		/// This mirrors MoveQuickReportBefore but inserts one position past the target, appending
		/// when that passes the end. For example, moving A after C in [A,B,C] gives [B,C] with C at
		/// 1, and since 2 is past the last index it appends, giving [B,C,A].
		/// </summary>
		public void MoveQuickReportAfter(QuickReport sourceReport, QuickReport targetReport)
		{
			object targetParent = Settings.Reports.Default.GetQuickReportParent(targetReport);
			if (targetParent == null || sourceReport == targetReport)
			{
				return;
			}

			DeleteQuickReport(sourceReport);

			if (targetParent == this)
			{
				int targetIndex = QuickReportList.IndexOf(targetReport) + 1;
				if (targetIndex > QuickReportList.Count - 1)
				{
					QuickReportList.Add(sourceReport);
				}
				else
				{
					QuickReportList.Insert(targetIndex, sourceReport);
				}
			}
			else
			{
				QuickReport quickReport = targetParent as QuickReport;
				int targetIndex = quickReport.Children.IndexOf(targetReport) + 1;
				if (targetIndex > quickReport.Children.Count - 1)
				{
					quickReport.Children.Add(sourceReport);
				}
				else
				{
					quickReport.Children.Insert(targetIndex, sourceReport);
				}
			}
		}

		/// <summary>
		/// The source is taken out of its current parent, then handed to the target's AddChild.
		/// </summary>
		public void MoveQuickReportInto(QuickReport sourceReport, QuickReport targetReport)
		{
			DeleteQuickReport(sourceReport);
			targetReport.AddChild(sourceReport);
		}

		/// <summary>
		/// Returns this for a top-level item, the containing folder for a nested one, or null for a
		/// null or unknown item. The search is depth-first, so the first match wins.
		/// </summary>
		public object GetQuickReportParent(QuickReport quickReport)
		{
			if (quickReport == null) { return null; }
			if (QuickReportList.Contains(quickReport)) { return this; }

			foreach (QuickReport reportFolder in QuickReportList)
			{
				QuickReport matchingReport = GetQuickReportParent(reportFolder, quickReport);
				if (matchingReport != null)
				{
					return matchingReport;
				}
			}
			return null;
		}

		/// <summary>
		/// A node whose Children is null has nothing below it, which ends the recursion.
		/// </summary>
		private QuickReport GetQuickReportParent(QuickReport parent, QuickReport quickReport)
		{
			if (parent.Children == null) { return null; }
			if (parent.Children.Contains(quickReport)) { return parent; }

			foreach (QuickReport reportFolder in parent.Children)
			{
				QuickReport matchingReport = GetQuickReportParent(reportFolder, quickReport);
				if (matchingReport != null)
				{
					return matchingReport;
				}
			}
			return null;
		}

		/// <summary>
		/// The loop walks backwards so removals do not shift entries not yet visited. Folders are
		/// recursed into but never removed, even when they end up empty.
		/// </summary>
		private void RemoveQuickReportsWithoutAccess(QuickReport quickreport)
		{
			if (quickreport.Children == null) 
            {
                return;
            }

			for (int i = quickreport.Children.Count - 1; i >= 0; i--)
			{
				QuickReport childQuickReport = quickreport.Children[i];
				if (childQuickReport.IsFolder)
				{
					RemoveQuickReportsWithoutAccess(childQuickReport);
				}
				else if (!PassesSecurityCheck(childQuickReport.ReportSettings))
				{
					quickreport.Children.Remove(childQuickReport);
				}
			}
		}

		/// <summary>
		/// This filters the default instance, whatever instance it is called on. The recent list is
		/// rebuilt as a new collection in its original order, while quick reports are pruned in
		/// place.
		/// </summary>
		public void RemoveReportsWithoutAccess()
		{
			// Recent Report List
			if (Default.RecentReportList != null)
			{
				Default.RecentReportList = new ObservableCollection<DataTypes.ReportSettings.ReportSettings>(
					from recentReport in Default.RecentReportList
					where PassesSecurityCheck(recentReport)
					select recentReport);
			}

			// Quick Report List
			if (Default.QuickReportList != null)
			{
				for (int i = Default.QuickReportList.Count - 1; i >= 0; i--)
				{
					QuickReport quickReport = Default.QuickReportList[i];
					if (quickReport.IsFolder)
					{
						RemoveQuickReportsWithoutAccess(quickReport);
					}
					else if (!PassesSecurityCheck(quickReport.ReportSettings))
					{
						Default.QuickReportList.Remove(quickReport);
					}
				}
			}
		}

		/// <summary>
		/// A report missing from Globals.Data.Reports fails. One with no SecurityId passes.
		/// Otherwise only the FullAccess mode for that security ordinal passes, and every other
		/// mode fails.
		/// </summary>
		private static bool PassesSecurityCheck(Dorvolor.DataTypes.ReportSettings.ReportSettings recentReport)
		{
			EdgeReport report = Globals.Data.Reports.FirstOrDefault(rp => rp.Id == recentReport.ReportId);
			if (report == null)
			{
				return false;
			}
			else if (report.SecurityId != null)
			{
				return (Globals.SecurityModel.GetSecurityModeByPropertyOrdinal((int)report.SecurityId)
					== EdgeSecurityMode.FullAccess);
			}
			return true;
		}
		#endregion
	}
}
