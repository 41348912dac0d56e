/*
 * Carries the data for one routed manual-scheduling event: the target column and starting cell,
 * the longest allowed appointment, a procedure id, a reason text, and two lists that handlers read
 * or fill.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Dorvolor.DataTypes.GridInterfaces;

namespace Dorvolor.DataTypes.EventArguments
{
    public class ManualScheduleEventArgs : RoutedEventArgs
    {
        private List<TimeSpan> _restrictedTimes;
        private List<int> _classIds;

        public IGridColumn Column { get; set; }
        public IGridCell StartCell { get; set; }
        public int MaxAppointmentLength { get; set; }
        public string CannotScheduleReason { get; set; }
        /// <summary>
        /// Has no setter and is created on first read, so it is never null. Callers add times to
        /// this list rather than replacing it, and ClassIds below works the same way.
        /// </summary>
        public List<TimeSpan> RestrictedTimes
        {
            get
            {
                if (_restrictedTimes == null)
                {
                    _restrictedTimes = new List<TimeSpan>();
                }
                return _restrictedTimes;
            }
        }
        public int ProcedureId { get; set; }
        public List<int> ClassIds
        {
            get
            {
                if (_classIds == null)
                {
                    _classIds = new List<int>();
                }
                return _classIds;
            }
        }
    }
}
