/*
 * Describes a calendar control that exposes its selected dates and raises SelectedDatesChanged
 * through the delegate declared in the event handlers namespace. SelectedDates has only a getter,
 * while SelectedDate can be set and is nullable, so having no selected date is represented as
 * null. CalendarDimensions carries the layout size as a WPF Size.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Dorvolor.DataTypes.EventHandlers;

namespace Dorvolor.DataTypes.GridInterfaces
{
    
    /// <summary>
    /// The contract does not tie SelectedDate to the SelectedDates list; each implementer decides
    /// how they relate.
    /// </summary>
    public interface IGridCalendar
    {
        #region event SelectedDatesChanged
        /// <summary>
        /// Event SelectedDatesChanged
        /// </summary>
        event SelectedDatesChangedEventHandler SelectedDatesChanged;
        #endregion

        #region property SelectedDates
        /// <summary>
        /// Property SelectedDates
        /// </summary>
        List<DateTime> SelectedDates { get; }
        #endregion

        #region property SelectedDate
        /// <summary>
        /// Property SelectedDate
        /// </summary>
        DateTime? SelectedDate { get; set; }
        #endregion

        #region property CalendarDimensions
        /// <summary>
        /// Property CalendarDimensions
        /// </summary>
        Size CalendarDimensions { get; set; } 
        #endregion
    }
}
