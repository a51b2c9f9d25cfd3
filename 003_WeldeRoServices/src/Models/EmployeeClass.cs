/*
 * Holds roster data in two shapes: EmployeeClass, with typed flags and a date-string list covering
 * many days, and RosterInfo, one dated entry whose values are all strings.
 */
using System;
using System.Collections.Generic;

namespace WeldeRo.Services.Models
{
    public class EmployeeClass
    {
        public int employeeId { get; set; }
        public List<string> dates { get; set; }
        public bool cabrequired { get; set; }
        public bool breakfast { get; set; }
        public bool lunch { get; set; }
        public int? lunchPreference { get; set; }
        public string shift { get; set; }
    }

    /// <summary>
    /// Inherits Date from RosterDate, so each instance describes a single day.
    /// </summary>
    public class RosterInfo : RosterDate
    {
        public string CabRequired { get; set; }
        public string Breakfast { get; set; }
        public string Lunch { get; set; }
        public string LunchPreference { get; set; }
        public string Shift { get; set; }
    }

    public class RosterDate
    {
        public DateTime Date { get; set; }
    }
}
