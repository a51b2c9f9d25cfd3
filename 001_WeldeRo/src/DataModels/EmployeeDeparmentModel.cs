/*
 * Holds an employee's name, department, email and a selection flag, and raises PropertyChanged
 * whenever a setter stores a different value. Each setter compares old and new values first, so
 * assigning an equal value stays silent.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace WeldeRo.DataModels
{
    public class EmployeeDeparmentModel : INotifyPropertyChanged
    {
        public string Name
        {
            get { return name; }
            set
            {
                // Ordinal comparison is case-sensitive, so changing "hr" to "HR" raises the event,
                // while assigning null over null does not.
                if (string.Equals(name, value, StringComparison.Ordinal))
                {
                    return;
                }

                name = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Name)));
            }
        }

        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Returning early here means re-assigning the same flag raises no event.
                if (isSelected == value)
                {
                    return;
                }

                isSelected = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }
        public string Department
        {
            get { return department; }
            set
            {
                if (string.Equals(department, value, StringComparison.Ordinal))
                {
                    return;
                }

                department = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Department)));
            }
        }
        public string Email
        {
            get { return email; }
            set
            {
                if (string.Equals(email, value, StringComparison.Ordinal))
                {
                    return;
                }

                email = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Email)));
            }
        }

        /// <summary>
        /// The field target applies NonSerialized to the event's backing delegate field, not to the
        /// event itself.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // With no subscribers the delegate is null and the call is skipped.
            PropertyChanged?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// When no argument is given, CallerMemberName supplies the calling member's name.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        private string name;
        private bool isSelected;
        private string department;
        private string email;
    }
}
