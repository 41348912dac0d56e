/*
 * Holds an operator's id and name, with a birth date and hire date that may be absent.
 */
using System;
namespace Dorvolor.DataTypes.DataClasses
{
    public class OfficeCalendarOperator
    {
        public string Name { get; set; }
        public DateTime? Birthdate { get; set; }
        public DateTime? HireDate { get; set; }
        public int Id { get; set; }
    }
}
