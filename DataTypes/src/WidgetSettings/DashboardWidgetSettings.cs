/*
 * Holds a dashboard widget's time frame, office, orthodontist and list of DashboardGoal entries,
 * with change-notifying setters. UpdateStatisticTypes syncs the goal list against a DataTable of
 * statistic types. It drops goals whose id is absent from the table, adds a goal for each new id,
 * then overwrites each matched goal's descriptions, sign flag, rounding and per-time-frame
 * defaults from its row. Clone builds a new instance with a new list of cloned goals.
 */
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;
using System.Collections.Generic;
using System;
using Dorvolor.DataTypes.Helpers;
using System.Data;
using System.Linq;
using System.ComponentModel;

namespace Dorvolor.DataTypes.WidgetSettings
{
    public class DashboardWidgetSettings : WidgetSettings
    {
        #region Serialized Fields

        [DataMember]
        protected TimeFrame _timeFrame;

        [DataMember]
        protected int _officeId;

        [DataMember]
        protected int _orthodontistId;

        [DataMember]
        protected List<DashboardGoal> _goals;

        #endregion

        /// <summary>
        /// _goals stays null here; UpdateStatisticTypes creates the list when it finds it null.
        /// </summary>
        public DashboardWidgetSettings()
        {
        }

        public DashboardWidgetSettings(string widgetId)
            : base(widgetId)
        {
            _timeFrame = TimeFrame.Daily;
			_goals = new List<DashboardGoal>();
        }

        public TimeFrame TimeFrame
        {
            get { return _timeFrame; }
            set
            {
                if (value != _timeFrame)
                {
                    _timeFrame = value;
                    NotifyPropertyChanged("TimeFrame");
                }
            }
        }

        public int OfficeId
        {
            get { return _officeId; }
            set
            {
                if (value != _officeId)
                {
                    _officeId = value;
                    NotifyPropertyChanged("OfficeId");
                }
            }
        }

        public int OrthodontistId
        {
            get { return _orthodontistId; }
            set
            {
                if (value != _orthodontistId)
                {
                    _orthodontistId = value;
                    NotifyPropertyChanged("OrthodontistId");
                }
            }
        }

        /// <summary>
        /// The setter compares references, so assigning the same list instance, even after changing
        /// its contents, raises no notification.
        /// </summary>
        public List<DashboardGoal> Goals
        {
            get { return _goals; }
            set
            {
                if (value != _goals)
                {
                    _goals = value;
                    NotifyPropertyChanged("Goals");
                }
            }
        }

        /// <summary>
        /// Returns without change when the table is null. Every row must supply chstid, chstDescr,
        /// chstShortDescr, chstLongDescr, chstIsNegative and chstLabelRounding; the default-value
        /// columns named by ToFieldMapping are optional.
        /// </summary>
        public void UpdateStatisticTypes(DataTable statisticTypes)
        {
            if (statisticTypes == null)
            {
                return;
            }

            bool isNewWidget = false;
            // Ids 4, 5, 8 and 23 start out visible, but only when the goal list was null or empty on entry.
            int[] visibleTypes = { 4, 5, 8, 23 };

            // Make sure the Goals list exists
            if (_goals == null || _goals.Count == 0)
            {
                // isNewWidget is decided before pruning, so a list that pruning empties does not
                // count as new, and goals added to it start hidden.
                isNewWidget = true;
                _goals = _goals ?? new List<DashboardGoal>();
            }

            // Walks backward so RemoveAt(i) does not shift goals still to be checked. Example: ids
            // [2,9,5] against table ids {2,5}: i=2 keeps 5, i=1 removes 9, i=0 keeps 2, leaving
            // [2,5].
            for (int i = _goals.Count - 1; i >= 0; i -= 1)
            {
                DashboardGoal goal = _goals[i];
                bool foundMatch = false;

                foreach (DataRow row in statisticTypes.Rows)
                {
                    if (Convert.ToInt32(row["chstid"]) == goal.ChartStatisticId)
                    {
                        foundMatch = true;
                    }
                }

                if (foundMatch == false)
                {
                    _goals.RemoveAt(i);

                }
            }

			foreach (DataRow row in statisticTypes.Rows)
			{
				// Read fields
				int chartStatId = Convert.ToInt32(row["chstid"]);
				string description = row["chstDescr"].ToString();
				string shortDescription = row["chstShortDescr"].ToString();
				string longDescription = row["chstLongDescr"].ToString();
				bool isNegative = Convert.ToBoolean(row["chstIsNegative"]);
				int rounding = Convert.ToInt32(row["chstLabelRounding"]);

				// Try to find a matching existing goal
				DashboardGoal goal = Goals.Find(g => g.ChartStatisticId == chartStatId);

				// Goals returns _goals, so goals added earlier in this loop are found. A table
				// with the same chstid twice updates one goal twice, and the later row wins.
				// Existing goals keep their IsVisible.
				if (goal == null)
				{
					// If we didn't find one, add one
					goal = new DashboardGoal();
					goal.ChartStatisticId = chartStatId;
					goal.IsVisible = (isNewWidget && visibleTypes.Contains(chartStatId));

					_goals.Add(goal);
				}

				// Update fields
				goal.Description = description;
				goal.ShortDescription = shortDescription;
				goal.IsNegative = isNegative;
				goal.LabelRounding = rounding;
				goal.LongDescription = longDescription;

				// A fresh dictionary is built on every call, so a time frame whose column is
				// missing or DBNull loses any earlier default.
				goal.DefaultValues = new Dictionary<TimeFrame, double>();
				foreach (TimeFrame tf in Enum.GetValues(typeof(TimeFrame)))
				{
					string fieldName = tf.ToFieldMapping();

					if (statisticTypes.Columns.Contains(fieldName) && row[fieldName] != DBNull.Value)
					{
						// The cell is unboxed straight to double, so the column must hold double
						// values; a decimal or int cell throws InvalidCastException.
						goal.DefaultValues.Add(tf, (double)row[fieldName]);
					}
				}
			}

            // Note that we did NOT notify for the GoalsListModded event. This is so we don't do this more than once
            // if someone is updating statistic types at the same time.
        }

        public override WidgetSettings Clone()
        {
            DashboardWidgetSettings o = new DashboardWidgetSettings();

            o.OfficeId = _officeId;
            o.OrthodontistId = _orthodontistId;
            o.TimeFrame = _timeFrame;
            // Because the list is new, adding or removing goals on the copy leaves this instance's
            // list unchanged.
            o.Goals = new List<DashboardGoal>();

            foreach (DashboardGoal goal in _goals)
            {
                o.Goals.Add(goal.Clone());
            }

            return o;
        }
    }
}
