/*
 * Brings each saved history-category filter in the settings into line with the current category
 * lists in Globals.Data. HistoryCategoryManager.LoadHistoryCategoryInfo is the public entry point.
 * It runs a HistoryCategoryLoader, which reads each filter setting, passes it with its category
 * list to a LoadHistoryCategories overload, and stores the result back in the same setting.
 * Notepad categories feed eight notepad filters, correspondence categories feed five
 * correspondence filters, and practice categories feed one practice filter. Reconciling adds
 * missing categories, refreshes the description and inactive flag of known ones, drops unlisted
 * ones and sorts with NotepadFilterComparer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Dorvolor.Client.Settings;


using Dorvolor.DataTypes;
using Dorvolor.DataTypes.DataClasses;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.Client.Helpers {
	internal class HistoryCategoryLoader {
		/// <summary>
		/// Each assignment stores whatever collection the reconciling call returns, so afterwards a
		/// setting may refer to a different instance than the one it held before.
		/// </summary>
		internal void LoadHistoryCategoryInfo() {
			var categories = Globals.Data.NotepadHistoryCategories;
			var filterSetting = DorvolorMain.Default.NotepadFiltersSettings.OfficeContactNotepadFilter;
			DorvolorMain.Default.NotepadFiltersSettings.OfficeContactNotepadFilter = HistoryCategoryManager.LoadHistoryCategories(categories, filterSetting);
			filterSetting = DorvolorMain.Default.NotepadFiltersSettings.PatientNotepadFilter;
			DorvolorMain.Default.NotepadFiltersSettings.PatientNotepadFilter = HistoryCategoryManager.LoadHistoryCategories(categories, filterSetting);
			filterSetting = DorvolorMain.Default.NotepadFiltersSettings.ReferralOtherNotepadFilter;
			DorvolorMain.Default.NotepadFiltersSettings.ReferralOtherNotepadFilter = HistoryCategoryManager.LoadHistoryCategories(categories, filterSetting);
			filterSetting = DorvolorMain.Default.NotepadFiltersSettings.InsuranceNotepadFilter;
			DorvolorMain.Default.NotepadFiltersSettings.InsuranceNotepadFilter = HistoryCategoryManager.LoadHistoryCategories(categories, filterSetting);
			filterSetting = DorvolorMain.Default.NotepadFiltersSettings.ProfessionalNotepadFilter;
			DorvolorMain.Default.NotepadFiltersSettings.ProfessionalNotepadFilter = HistoryCategoryManager.LoadHistoryCategories(categories, filterSetting);
			filterSetting = DorvolorMain.Default.NotepadFiltersSettings.EmployerNotepadFilter;
			DorvolorMain.Default.NotepadFiltersSettings.EmployerNotepadFilter = HistoryCategoryManager.LoadHistoryCategories(categories, filterSetting);
			filterSetting = DorvolorMain.Default.NotepadFiltersSettings.TxChartNotepadFilter;
			DorvolorMain.Default.NotepadFiltersSettings.TxChartNotepadFilter = HistoryCategoryManager.LoadHistoryCategories(categories, filterSetting);
			filterSetting = DorvolorMain.Default.NotepadFiltersSettings.OperatorNotepadFilter;
			DorvolorMain.Default.NotepadFiltersSettings.OperatorNotepadFilter = HistoryCategoryManager.LoadHistoryCategories(categories, filterSetting);

			var correspondenceCategories = Globals.Data.CorrespondenceHistoryCategories;

			var correspondenceFilterSetting = DorvolorMain.Default.PatientPanelsInstance.CorrespondenceHistoryFilter;
			DorvolorMain.Default.PatientPanelsInstance.CorrespondenceHistoryFilter = HistoryCategoryManager.LoadHistoryCategories(correspondenceCategories, correspondenceFilterSetting);
			correspondenceFilterSetting = Modules.Default.TreatmentChartSettings.CorrespondenceHistoryFilter;
			Modules.Default.TreatmentChartSettings.CorrespondenceHistoryFilter = HistoryCategoryManager.LoadHistoryCategories(correspondenceCategories, correspondenceFilterSetting);
			correspondenceFilterSetting = DorvolorMain.Default.RespartyFolderSettings.CorrespondenceHistoryFilter;
			DorvolorMain.Default.RespartyFolderSettings.CorrespondenceHistoryFilter = HistoryCategoryManager.LoadHistoryCategories(correspondenceCategories, correspondenceFilterSetting);
			correspondenceFilterSetting = DorvolorMain.Default.ProfessionalFolderSettings.CorrespondenceHistoryFilter;
			DorvolorMain.Default.ProfessionalFolderSettings.CorrespondenceHistoryFilter = HistoryCategoryManager.LoadHistoryCategories(correspondenceCategories, correspondenceFilterSetting);
			correspondenceFilterSetting = DorvolorMain.Default.OperatorCorrespondenceHistoryFilter;
			DorvolorMain.Default.OperatorCorrespondenceHistoryFilter = HistoryCategoryManager.LoadHistoryCategories(correspondenceCategories, correspondenceFilterSetting);

			var practiceCategories = Globals.Data.PracticeHistoryCategories;
			correspondenceFilterSetting = DorvolorMain.Default.PracticeCorrespondenceHistoryFilter;
			DorvolorMain.Default.PracticeCorrespondenceHistoryFilter = HistoryCategoryManager.LoadHistoryCategories(practiceCategories, correspondenceFilterSetting);
		}
	}

	public static class HistoryCategoryManager {
		/// <summary>
		/// A new loader is made on every call; it has no fields, so nothing carries over between
		/// calls.
		/// </summary>
		public static void LoadHistoryCategoryInfo() {
			var hcl = new HistoryCategoryLoader();
			hcl.LoadHistoryCategoryInfo();
		}

		/// <summary>
		/// categories is enumerated directly, so it must not be null; a null filterSetting yields a
		/// collection built only from categories. Properties other than Description and IsInactive
		/// are left as they are on entries already in the filter.
		/// </summary>
		internal static ObservableCollection<HistoryCategory> LoadHistoryCategories(List<HistoryCategory> categories, ObservableCollection<HistoryCategory> filterSetting) {
			// A copy is filled, so a default collection that settings objects share is never changed in place.
			filterSetting = new ObservableCollection<HistoryCategory>(filterSetting ?? Enumerable.Empty<HistoryCategory>());
			foreach (var category in categories) {
				// A missing category is added as a new HistoryCategory filled by PropertyClone, so
				// the filter holds a different object from the one in categories. If categories
				// repeats an Id, the first occurrence adds an entry and later ones only update it.
				HistoryCategory filter = filterSetting.Where(w => w.Id == category.Id).FirstOrDefault();
				if (filter == null) {
					var newCategory = new HistoryCategory();
					Dorvolor.Server.Clone.PropertyClone(category, newCategory, false);
					filterSetting.Add(newCategory);
				} else {
					filter.Description = category.Description;
					filter.IsInactive = category.IsInactive;
				}
			}
			// The loop runs backwards so that removing an entry does not shift the indices still
			// to be visited.
			for (int i = filterSetting.Count - 1; i >= 0; i--) {
				var filter = filterSetting.ElementAt(i);
				var category = categories.Find(t => t.Id == filter.Id);
				if (category == null) {
					filterSetting.Remove(filter);
				}
			}

			// ObservableCollection has no in-place sort, so the order is computed separately and
			// applied with Move on the same instance. For example, [C, A, B] sorts to [A, B, C]:
			// j=0 moves A from 1 to 0, giving [A, C, B]; j=1 moves B from 2 to 1, giving [A, B,
			// C]; j=2 finds C already in place.
			var sorted = filterSetting.OrderBy(o => o, new NotepadFilterComparer()).ToList();
			for (int j = 0; j < sorted.Count; j++) {
				filterSetting.Move(filterSetting.IndexOf(sorted[j]), j);
			}
			return filterSetting;
		}

		/// <summary>
		/// This overload does the same reconciliation for a List, but it changes a non-null
		/// filterSetting in place and returns it. List.Sort is not stable, so entries that the
		/// comparer ranks equal may swap order.
		/// </summary>
		internal static List<HistoryCategory> LoadHistoryCategories(List<HistoryCategory> categories, List<HistoryCategory> filterSetting) {
			if (filterSetting == null) {
				filterSetting = new List<Dorvolor.DataTypes.HistoryCategory>();
			}
			foreach (var category in categories) {
				var filter = filterSetting.Find(t => t.Id == category.Id);
				if (filter == null) {
					var newCategory = new HistoryCategory();
					Dorvolor.Server.Clone.PropertyClone(category, newCategory, false);
					filterSetting.Add(newCategory);
				} else {
					filter.Description = category.Description;
					filter.IsInactive = category.IsInactive;
				}
			}
			for (int i = filterSetting.Count - 1; i >= 0; i--) {
				HistoryCategory filter = filterSetting.ElementAt(i);
				var category = categories.Find(t => t.Id == filter.Id);
				if (category == null) {
					filterSetting.Remove(filter);
				}
			}

			filterSetting.Sort(new NotepadFilterComparer());
			return filterSetting;
		}
	}
}
