/*
 * Holds a named reminder message set with its phone, SMS and email counts and its submitted, start
 * and end dates, without any behaviour.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.DataTypes.DataClasses
{
    public class PatientReminderMessageSet
    {

        public int MsId { get; set; }
        public string Name { get; set; }
        public int PhoneCount { get; set; }
        public int SmsCount { get; set; }
        public int EmailCount { get; set; }
        public DateTime SubmittedDate { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
