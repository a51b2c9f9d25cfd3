/*
 * Carries one roster entry's id, date, cab requirement and department, plus a selection flag, in a
 * class that exposes a PropertyChanged event for binding.
 */
using System;
using System.ComponentModel;
using PropertyChanged;

namespace WeldeRo.Functions.Roster.PageModels
{
    public class UIRosterDetail : INotifyPropertyChanged
    {
        #region constructors 


        #endregion

        #region Variables

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #region public properties

        public int RosterId { get; set; }
        public DateTime Date { get; set; }
        public string CabRequired { get; set; }
        public string Department { get; set; }

        /// <summary>
        /// Selection state is stored with the roster fields, not derived from them.
        /// </summary>
        public bool IsItemSelected { get; set; }
        #endregion

    }
}
