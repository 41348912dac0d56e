// Stand-in for the vendor's model day (absent from this commit), as CalendarModel.GetDay returns it:
// a date whose appointment list is read from the model on each access, so that it follows changes.
using System;
using System.Collections.Generic;

namespace DevComponents.WpfSchedule.Model
{
    public class Day
    {
        private readonly CalendarModel _Model;
        private readonly DateTime _DayDate;

        public Day(CalendarModel model, DateTime dayDate)
        {
            _Model = model;
            _DayDate = dayDate.Date;
        }

        public DateTime DayDate
        {
            get { return _DayDate; }
        }

        /// <summary>The model's appointments that overlap the day, ordered by start time.</summary>
        public IList<Appointment> Appointments
        {
            get
            {
                DateTime end = _DayDate.AddDays(1);
                List<Appointment> list = new List<Appointment>();
                foreach (Appointment appointment in _Model.Appointments)
                {
                    if (appointment.StartTime < end && (appointment.EndTime > _DayDate || appointment.StartTime >= _DayDate))
                        list.Add(appointment);
                }
                list.Sort((a, b) => a.StartTime.CompareTo(b.StartTime));
                return list;
            }
        }
    }
}
