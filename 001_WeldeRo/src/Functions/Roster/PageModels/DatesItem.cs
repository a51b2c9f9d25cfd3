/*
 * Holds the state of one date entry as plain settable values: the day number and full date as
 * text, a day type, and boolean flags for selection, disabled, next-month, rostered and past
 * status.
 */
using System.ComponentModel;
using FreshMvvm;
using Newtonsoft.Json;

namespace WeldeRo.Functions.Roster.PageModels
{
    public class DatesItem: INotifyPropertyChanged
    {
        public string DateNum { get; set; }
        public string FullDateNum { get; set; }
        public bool IsRosterDateSelected { get; set; }
        public bool IsDateDisabled { get; set; }
        public bool IsNextMonthDate { get; set; }
        /// <summary>
        /// A new item counts as a weekday until DateType is assigned another value.
        /// </summary>
        public DateTypeEnum DateType { get; set; } = DateTypeEnum.Weekday;
        public bool IsRosteredDate { get; set; }
        public bool IsPast { get; set; }

        public DatesItem()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
