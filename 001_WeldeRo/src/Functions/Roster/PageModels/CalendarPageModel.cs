/*
 * Builds a two-month, Monday-first calendar grid for choosing roster dates, along with shift,
 * lunch, breakfast and cab preferences, and submits the choices through ICalendarManager. When the
 * view appears, the current-month and next-month cells are built into DatesData and
 * NextMonthDatesData, and their concatenation AllDates is passed to the manager to be filled in.
 * The arrows swap DisplayDates between the two slices of AllDates, split at DatesData.Count.
 * Tapping a cell flips its selection. Submit maps the chosen shift description back to its code
 * and sends the selected dates' FullDateNum strings, then navigates by the response.
 */
using Acr.UserDialogs;
using WeldeRo.Common.Utilities;
using WeldeRo.Functions.BaseFunctions;
using WeldeRo.Managers.Interfaces;
using WeldeRo.Resources;
using WeldeRo.Services.Models;
using WeldeRo.Services.Services.Utility;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace WeldeRo.Functions.Roster.PageModels
{
    public class CalendarPageModel : BasePageModel
    {
        private ICalendarManager calendarManager
        {
            get { return _calendarManager;}
            set
            {
                if (Equals(_calendarManager, value))
                    return;
                _calendarManager = value;
                RaisePropertyChanged(nameof(calendarManager));
            }
        }

        public EmployeeClass employeeSelections
        {
            get => _employeeSelections;
            set
            {
                if (Equals(_employeeSelections, value))
                    return;
                _employeeSelections = value;
                RaisePropertyChanged(nameof(employeeSelections));
            }
        }
        public DateTime? Date {
            get => _date;
            set
            {
               if (_date==value)
                    return;
                _date = value;
                RaisePropertyChanged(nameof(Date));
            }
        }

        public bool IsAnyDateSelected {
            get => _isAnyDateSelected;
            set
            {
                if (_isAnyDateSelected == value)
                    return;
                _isAnyDateSelected = value;
                RaisePropertyChanged(nameof(IsAnyDateSelected));
            }
        }

        public List<string> VegNonveg
        {
            get => _vegNonveg;
            set
            {
                if (Equals(_vegNonveg, value))
                    return;
                _vegNonveg = value;
                RaisePropertyChanged(nameof(VegNonveg));
            }
        }
        public string PreferedShift
        {
            get => _preferedShift;
            set
            {
                if (string.Equals(_preferedShift, value, StringComparison.Ordinal))
                    return;
                _preferedShift = value;
                RaisePropertyChanged(nameof(PreferedShift));
            }
        }
  
        public bool IsCabRequired
        {
            get => _isCabRequired;
            set
            {
                if (_isCabRequired == value)
                    return;
                _isCabRequired = value;
                // CabRequiredCommand builds a new Command on every read, so raising its change
                // makes bindings fetch a fresh instance after the flag flips.
                RaisePropertyChanged("CabRequiredCommand");
                RaisePropertyChanged(nameof(IsCabRequired));
            }
        }
        public bool IsCalendarVisible
        {
            get => _isCalendarVisible;
            set
            {
                if (_isCalendarVisible == value)
                    return;
                _isCalendarVisible = value;
                RaisePropertyChanged(nameof(IsCalendarVisible));
            }
        }

        public bool IsPageLoading
        {
            get => _isPageLoading;
            set
            {
                if (_isPageLoading == value)
                    return;
                _isPageLoading = value;
                RaisePropertyChanged(nameof(IsPageLoading));
            }
        }

        public bool IsLeftButtonVisible
        {
            get => _isLeftButtonVisible;
            set
            {
                if (_isLeftButtonVisible == value)
                    return;
                _isLeftButtonVisible = value;
                RaisePropertyChanged(nameof(IsLeftButtonVisible));
            }
        }

        public string MonthName
        {
            get => _monthName;
            set
            {
                if (string.Equals(_monthName, value, StringComparison.Ordinal))
                    return;
                _monthName = value;
                RaisePropertyChanged(nameof(MonthName));
            }
        }

        public string LeftArrowImageSource
        {
            get => _leftArrowImageSource;
            set
            {
                if (string.Equals(_leftArrowImageSource, value, StringComparison.Ordinal))
                    return;
                _leftArrowImageSource = value;
                RaisePropertyChanged(nameof(LeftArrowImageSource));
            }
        }

        public string RightArrowImageSource
        {
            get => _rightArrowImageSource;
            set
            {
                if (string.Equals(_rightArrowImageSource, value, StringComparison.Ordinal))
                    return;
                _rightArrowImageSource = value;
                RaisePropertyChanged(nameof(RightArrowImageSource));
            }
        }

        public Color LeftArrowColor
        {
            get => _leftArrowColor;
            set
            {
                if (_leftArrowColor == value)
                    return;
                _leftArrowColor = value;
                RaisePropertyChanged(nameof(LeftArrowColor));
            }
        }

        public Color RightArrowColor
        {
            get => _rightArrowColor;
            set
            {
                if (_rightArrowColor == value)
                    return;
                _rightArrowColor = value;
                RaisePropertyChanged(nameof(RightArrowColor));
            }
        }

        public string LunchPrefered {
            get => _lunchPrefered;
            set
            {
                if (string.Equals(_lunchPrefered, value, StringComparison.Ordinal))
                    return;
                _lunchPrefered = value;
                RaisePropertyChanged(nameof(LunchPrefered));
            }
        }

        public bool IsBreakFastRequired
        {
            get => _isBreakFastRequired;
            set
            {
                if (_isBreakFastRequired == value)
                    return;
                _isBreakFastRequired = value;
                RaisePropertyChanged(nameof(IsBreakFastRequired));
            }
        }
        public Command DateSelectedCommand
        {
            get => _dateSelectedCommand;
            set
            {
                if (Equals(_dateSelectedCommand, value))
                    return;
                _dateSelectedCommand = value;
                RaisePropertyChanged(nameof(DateSelectedCommand));
            }
        }

        private Command _dateSelectedCommand;

        public Shift Shifts
        {
            get => _shifts;
            set
            {
                if (Equals(_shifts, value))
                    return;
                _shifts = value;
                RaisePropertyChanged(nameof(Shifts));
            }
        }

        public ObservableCollection<string> ShiftTimings {
            get => _shiftTimings;
            set
            {
                if (Equals(_shiftTimings, value))
                    return;
                _shiftTimings = value;
                RaisePropertyChanged(nameof(ShiftTimings));
            }
        }

        public ObservableCollection<DaysItem> Days
        {
            get => _days;
            set
            {
                if (Equals(_days, value))
                    return;
                _days = value;
                RaisePropertyChanged(nameof(Days));
            }
        }
        /// <summary>
        /// Current-month cells, including the blank leading cells that pad the first date to its
        /// weekday column; its Count marks where the next month starts inside AllDates.
        /// </summary>
        public List<DatesItem> DatesData
        {
            get => _datesData;
            set
            {
                if (Equals(_datesData, value))
                    return;
                _datesData = value;
                RaisePropertyChanged(nameof(DatesData));
            }
        }

        /// <summary>
        /// Next-month cells with their own leading blanks, so the second month starts a new grid
        /// rather than continuing the current month's last row.
        /// </summary>
        public List<DatesItem> NextMonthDatesData
        {
            get => _nextMonthDatesData;
            set
            {
                if (Equals(_nextMonthDatesData, value))
                    return;
                _nextMonthDatesData = value;
                RaisePropertyChanged(nameof(NextMonthDatesData));
            }
        }

        /// <summary>
        /// The list whose items carry selection state; DisplayDates holds slices of these same
        /// objects, so toggling a shown cell changes AllDates too. It is replaced by the manager's
        /// result, and the arrow slicing assumes that result keeps the current-month cells first
        /// and in order.
        /// </summary>
        public List<DatesItem> AllDates
        {
            get => _allDates;
            set
            {
                if (Equals(_allDates, value))
                    return;
                _allDates = value;
                RaisePropertyChanged(nameof(AllDates));
            }
        }

        /// <summary>
        /// Only one month's slice is shown at a time: the first DatesData.Count items for the
        /// current month, or the next NextMonthDatesData.Count items after them.
        /// </summary>
        public ObservableCollection<DatesItem> DisplayDates
        {
            get => _displayDates;
            set
            {
                if (Equals(_displayDates, value))
                    return;
                _displayDates = value;
                RaisePropertyChanged(nameof(DisplayDates));
            }
        }

        public DateTime MinimumDate
        {
            get { return _minimumDate; }
            set
            {
                if (Equals(_minimumDate, value))
                    return;
                _minimumDate = value;
                RaisePropertyChanged(nameof(MinimumDate));
            }
        }

        public BaseCommand SubmitAvailabilityCommand
        {
            get => _submitAvailabilityCommand;
            set
            {
                if (Equals(_submitAvailabilityCommand, value))
                    return;
                _submitAvailabilityCommand = value;
                RaisePropertyChanged(nameof(SubmitAvailabilityCommand));
            }
        }

        public Command LeftArrowClickedCommand
        {
            get => _leftArrowClickedCommand;
            set
            {
                if (Equals(_leftArrowClickedCommand, value))
                    return;
                _leftArrowClickedCommand = value;
                RaisePropertyChanged(nameof(LeftArrowClickedCommand));
            }
        }

        public Command RightArrowClickedCommand
        {
            get => _rightArrowClickedCommand;
            set
            {
                if (Equals(_rightArrowClickedCommand, value))
                    return;
                _rightArrowClickedCommand = value;
                RaisePropertyChanged(nameof(RightArrowClickedCommand));
            }
        }
        ICalendarManager _calendarManager;
        private EmployeeClass _employeeSelections;
        private DateTime? _date;
        private bool _isAnyDateSelected;
        private ObservableCollection<DaysItem> _days = new ObservableCollection<DaysItem>();
        private List<string> _vegNonveg;
        private string _preferedShift;
        private bool _isCabRequired;
        private bool _isCalendarVisible;
        private bool _isPageLoading;
        private bool _isLeftButtonVisible;
        private string _monthName;
        private string _leftArrowImageSource;
        private string _rightArrowImageSource;
        private Color _leftArrowColor;
        private Color _rightArrowColor;
        private string _lunchPrefered;
        private bool _isBreakFastRequired;
        private Shift _shifts;
        private ObservableCollection<string> _shiftTimings;
        private List<DatesItem> _datesData = new List<DatesItem>();
        private List<DatesItem> _nextMonthDatesData = new List<DatesItem>();
        private List<DatesItem> _allDates;
        private ObservableCollection<DatesItem> _displayDates = new ObservableCollection<DatesItem>();
        /// <summary>
        /// Set once, when the page model is built; LoadCurrentMonthDates uses its Day as "today",
        /// while other steps read DateTime.Now or Today when they run.
        /// </summary>
        private DateTime _minimumDate = DateTime.Today;
        private BaseCommand _submitAvailabilityCommand;
        private Command _leftArrowClickedCommand;
        private Command _rightArrowClickedCommand;

        public CalendarPageModel(ICacheService cacheService, ISimpleGraphService simpleGraphService, IAuthService authService,
            ICalendarManager _calendarManager, IBaseManager baseManager) : base(cacheService,simpleGraphService, authService, baseManager)
        {
            Title = AppResources.Calendar;
            // An empty Shift keeps Shifts non-null until GetListOfShiftTimes replaces it with the
            // server result.
            Shifts = new Shift();
            calendarManager = _calendarManager;
            employeeSelections = new EmployeeClass();
            SubmitAvailabilityCommand = new BaseCommand(SubmitAvailabilityCommandAsync);
            LeftArrowClickedCommand = new Command(LeftArrowClickedCommandAsync);
            RightArrowClickedCommand = new Command(RightArrowClickedCommandAsync);
            DateSelectedCommand = new Command(DateSelectedCommandAsync);
            // _minimumDate already starts at today's date, so the MinimumDate setter in Initialize
            // finds no change and raises no notification.
            Initialize();
        }

        /// <summary>
        /// ShiftTimings is filled in the same order as Shifts.data, so an index into one is an
        /// index into the other; CreateRosterEmployeeModel depends on this when mapping a
        /// description back to its shiftCode.
        /// </summary>
        async Task GetListOfShiftTimes()
        {
            ShiftTimings = new ObservableCollection<string>();
            Shifts = await calendarManager.GetListOfShiftTimes();
            if (Shifts.success)
            {
                foreach (var item in Shifts.data)
                {
                    ShiftTimings.Add(item.shiftDesc);
                }
                // Preselects the first shift description, so the picker starts with a value
                // whenever the call succeeds.
                PreferedShift = ShiftTimings[0];
            }
            // Lunch preference is reset to the Na resource whether or not the shift call
            // succeeded.
            LunchPrefered = AppResources.Na;
        }


        /// <summary>
        /// Bound to a cell tap; the command parameter is the tapped DatesItem.
        /// </summary>
        private void DateSelectedCommandAsync(object obj)
        {
            if (obj is DatesItem dateItem)
            {
               // Blank padding cells (empty DateNum) and disabled cells (past days in the current
               // month, weekends) cannot be toggled.
               if(dateItem.IsDateDisabled==false && string.IsNullOrEmpty(dateItem.DateNum)==false)
                {
                    dateItem.IsRosterDateSelected = !dateItem.IsRosterDateSelected;
                }
            }

            // Both flags are recomputed over every cell in both months, so a selection in the
            // month not on screen still counts.
            IsAnyDateSelected = AllDates.Any(s=>s.IsRosterDateSelected);
            // Clearing the last selected date also clears the cab flag; with any date selected,
            // the flag keeps its value.
            IsCabRequired = AllDates.Any(s => s.IsRosterDateSelected) ? IsCabRequired : false;
        }

        /// <summary>
        /// Switches the view to the next month: the left arrow takes the theme colour and the right
        /// arrow is greyed out.
        /// </summary>
        private void RightArrowClickedCommandAsync(object obj)
        {
            // This flips the flag rather than setting it, so the value depends on how many arrow
            // taps came before.
            IsLeftButtonVisible = !IsLeftButtonVisible;
            LeftArrowColor = Constants.MainThemeColor;
            RightArrowColor = Constants.DisabledColor;

            using (var loader = UserDialogs.Instance.Loading())
            {
                // In month 12 the next month's name is January (1), not 13, which LoadMonthName
                // would ignore.
                if(DateTime.Now.Month>11)
                {
                    LoadMonthName(1);
                }
                else
                {
                    LoadMonthName(DateTime.Now.Month + 1);
                }
                // Example: with 33 current-month cells and 30 next-month cells, this skips 33 and
                // shows items 33 to 62 of AllDates.
                DisplayDates = new ObservableCollection<DatesItem>(AllDates.Skip(DatesData.Count).Take(NextMonthDatesData.Count));
            }
        }

        /// <summary>
        /// Returns to the current month, greying the left arrow and restoring the right one.
        /// </summary>
        private void LeftArrowClickedCommandAsync(object obj)
        {
           IsLeftButtonVisible = !IsLeftButtonVisible;
            LeftArrowColor = Constants.DisabledColor;
            RightArrowColor = Constants.MainThemeColor;

            using (var loader = UserDialogs.Instance.Loading())
            {
                LoadMonthName(DateTime.Now.Month);
                // The loading dialog is disposed when the using block ends, right after the slice
                // is set.
                DisplayDates = new ObservableCollection<DatesItem>(AllDates.Take(DatesData.Count));

            }
        }

        private void Initialize()
        {
            MinimumDate = _minimumDate;
        }

        /// <summary>
        /// Each appearance rebuilds the whole grid and refetches shift times and roster data.
        /// </summary>
        protected async override void ViewIsAppearing(object sender, EventArgs e)
        {
            // IsPageLoading stays false while setup runs and becomes true only at the end, after
            // the vaccination prompt is handled.
            IsPageLoading = false;
            base.ViewIsAppearing(sender, e);
            IsLeftButtonVisible = false;
            // New collections are needed because LoadDays and the Load*Dates methods only append;
            // reusing the old ones would duplicate cells on every appearance.
            Days = new ObservableCollection<DaysItem>();
            DatesData = new List<DatesItem>();
            NextMonthDatesData = new List<DatesItem>();
            AllDates = new List<DatesItem>();
            // The grid has to exist before the manager call below, because
            // GetRoasterDatesForCalendar takes AllDates as its input.
            LoadCalendarForTwoMonths();
            // Concatenation puts the current month first, which is the order the DatesData.Count
            // split in the arrow handlers relies on.
            AllDates = DatesData.Concat(NextMonthDatesData).ToList();
        
            DisableHamburgerItems();

            using (var loader = UserDialogs.Instance.Loading())
            {
                // The token is refreshed before any manager call that goes over the network.
                await RefreshToken();
              await GetListOfShiftTimes();
            
                // The returned list replaces AllDates, so any selection or date state set by the
                // manager is what the page shows.
                AllDates = await calendarManager.GetRoasterDatesForCalendar(AllDates);
                // A null or empty result leaves the old DisplayDates in place and opens the error
                // page instead.
                if (AllDates != null && AllDates.Count > 0)
                {
                    // Opens on the current month, to match ArrowBranding below, which greys the
                    // left arrow.
                    DisplayDates = new ObservableCollection<DatesItem>(AllDates.Take(DatesData.Count));
                    IsAnyDateSelected = AllDates.Any(s => s.IsRosterDateSelected);
                    IsCabRequired = AllDates.Any(s => s.IsRosterDateSelected) ? IsCabRequired : false;
                }
                else
                {
                   await CoreMethods.PushPageModel<ErrorPageModel>(typeof(ErrorPageModel), false, false);
                }
                // Runs in both branches, so the arrow colours are reset even when the error page
                // was pushed.
                ArrowBranding();
            }

            // The cached string is "true" only after the user answered Yes; a missing entry or
            // "false" triggers the prompt again.
            var value = await _cacheService.GetCachedStringAsync("covidstatus");

            if(value==null || value.Equals("false"))
            {
                await CheckCovidPopup();
            }
             IsPageLoading = true;
        }

        /// <summary>
        /// Asks once per device for vaccination status: Yes is cached so later appearances skip the
        /// prompt, and No closes the calendar page.
        /// </summary>
        private async Task CheckCovidPopup()
        {
            var result = await CurrentPage.DisplayAlert("COVID Vaccination Status", "Are you done with both your vaccines?", "Yes", "No");
            if (result)
            {
                await _cacheService.SaveCachedStringAsync("covidstatus", "true");
            }
            else
            {
                // Leaves the page, so an unvaccinated user cannot stay on the roster calendar.
                await CoreMethods.PopPageModel(false, true); 
            }
        }

        /// <summary>
        /// Colours for the current-month view: the left arrow is greyed out because there is no
        /// earlier month to show.
        /// </summary>
        private void ArrowBranding()
        {
            LeftArrowColor = Constants.DisabledColor;
            RightArrowColor =Constants.MainThemeColor;
        }

        /// <summary>
        /// Order matters: LoadDays must fill Days before the two date loaders, which walk Days to
        /// work out how many leading blank cells to add.
        /// </summary>
        private void LoadCalendarForTwoMonths()
        {
            LoadMonthName(DateTime.Now.Month);
            LoadDays();
            LoadCurrentMonthDates();
            LoadNextMonthDates();
        }

        /// <summary>
        /// Sets MonthName from a 1-based month number; any value outside 1 to 12 leaves the current
        /// name unchanged.
        /// </summary>
        void LoadMonthName(int MonthNumber)
        {
            switch (MonthNumber)
            {
                case 1:
                    MonthName = AppResources.Month_Jan;
                    break;
                case 2:
                    MonthName = AppResources.Month_Feb;
                    break;
                case 3:
                    MonthName = AppResources.Month_March;
                    break;
                case 4:
                    MonthName = AppResources.Month_April;
                    break;
                case 5:
                    MonthName = AppResources.Month_May;
                    break;
                case 6:
                    MonthName = AppResources.Month_June;
                    break;
                case 7:
                    MonthName = AppResources.Month_July;
                    break;
                case 8:
                    MonthName = AppResources.Month_Aug;
                    break;
                case 9:
                    MonthName = AppResources.Month_Sep;
                    break;
                case 10:
                    MonthName = AppResources.Month_Oct;
                    break;
                case 11:
                    MonthName = AppResources.Month_Nov;
                    break;
                case 12:
                    MonthName = AppResources.Month_Dec;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The Monday-first order fixes the grid's columns: index 0 is Monday, and the weekend
        /// check in the date loaders treats column positions 5 and 6 as Saturday and Sunday.
        /// </summary>
        void LoadDays()
        {
            Days.Add(new DaysItem()
            {
                Name = AppResources.Day_Mon,
                FullName = AppResources.Day_Monday
            });
            Days.Add(new DaysItem()
            {
                Name = AppResources.Day_Tue,
                FullName = AppResources.Day_Tuesday
            });
            Days.Add(new DaysItem()
            {
                Name = AppResources.Day_Wed,
                FullName = AppResources.Day_Wednesday
            });
            Days.Add(new DaysItem()
            {
                Name = AppResources.Day_Thu,
                FullName = AppResources.Day_Thursday
            });
            Days.Add(new DaysItem()
            {
                Name = AppResources.Day_Fri,
                FullName = AppResources.Day_Friday
            });
            Days.Add(new DaysItem()
            {
                Name = AppResources.Day_Sat,
                FullName = AppResources.Day_Saturday
            });
            Days.Add(new DaysItem()
            {
                Name = AppResources.Day_Sun,
                FullName = AppResources.Day_Sunday
            });
        }
        /// <summary>
        /// Builds the current month's cells: blanks before the 1st, disabled days before today,
        /// today enabled, the remaining days added without a disabled flag, then weekend marking,
        /// ISO-style date strings and IsPast flags.
        /// </summary>
        void LoadCurrentMonthDates()
        {
            // The first of the current month; its DayOfWeek decides how many blank cells come
            // first.
            var currenDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            var dayOfWeek = currenDate.DayOfWeek;
            // Each weekday before the one the 1st falls on adds a blank cell. Example: a month
            // starting on Wednesday gets blanks for Monday and Tuesday, and day 1 lands at index
            // 2. This only lines up when each FullName matches the English DayOfWeek name,
            // ignoring case.
            foreach (var item in Days)
            {
                if (item.FullName.ToLower() == dayOfWeek.ToString().ToLower())
                {
                    // Day 1 is enabled only when today is the 1st; otherwise it is a past day and
                    // is added disabled.
                    if (currenDate.Day == _minimumDate.Day)
                    {
                        DatesData.Add(new DatesItem()
                        {
                            DateNum = currenDate.Day.ToString(),
                            IsDateDisabled = false
                        });

                    }
                    else
                    {
                        var tst = new DatesItem()
                        {
                            DateNum = currenDate.Day.ToString(),
                            IsDateDisabled = true

                        };
                        DatesData.Add(tst);
                    }
                    break;
                }
                else
                {
                    DatesData.Add(new DatesItem()
                    {
                        DateNum = String.Empty,
                        FullDateNum = String.Empty,
                        IsDateDisabled = true,
                        DateType = DateTypeEnum.None
                    });
                }
            }
            // Fills the days between the 1st and today as disabled, then adds today enabled.
            // Example: today is the 5th, the loop runs for i = 1 to 3 and adds 2, 3 and 4, then 5
            // is added enabled.
            if (currenDate.Day != _minimumDate.Day)
            {
                int firstsequence = 1;
                // Runs _minimumDate.Day - 2 times, which covers exactly the days strictly between
                // the 1st and today; when today is the 2nd it adds nothing.
                for (int i = 1; i < _minimumDate.Day - 1; i++)
                {

                    var value = currenDate.Day + firstsequence;
                    DatesData.Add(new DatesItem()
                    {
                        DateNum = value.ToString(),
                        IsDateDisabled = true,
                    });
                    firstsequence = firstsequence + 1;
                }
                DatesData.Add(new DatesItem()
                {
                    DateNum = DateTime.Today.Day.ToString(),
                    IsDateDisabled = false,
                });
            }
            // Days after today are added without IsDateDisabled, so weekdays stay selectable until
            // the weekend pass below.
            var monthCount = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
            int dynamicDateSequence = 1;
            // Example: today is the 5th in a 31-day month, so i runs from 5 to 30 and adds days 6
            // through 31, one per pass.
            for (int i = _minimumDate.Day; i < monthCount; i++)
            {
                var DaysAfterFirstOffset = DateTime.Today.Day + dynamicDateSequence;
                DatesData.Add(new DatesItem()
                {
                    DateNum = DaysAfterFirstOffset.ToString()
                });
                dynamicDateSequence = dynamicDateSequence + 1;
            }
            
            // IndexOf finds each item's grid position; items are separate object instances, so
            // each lookup returns that item's own index.
            foreach(var x in DatesData)
            {
                var number = DatesData.IndexOf(x);
                // Position 5 or 6 within each row of seven is Saturday or Sunday in the
                // Monday-first layout. Example: index 12 gives (12+2)%7 = 0, a Saturday. Weekend
                // cells are disabled; blanks keep DateType None.
                if((number+2)%7== 0 ||(number + 1) % 7 == 0)
                {
                    x.IsDateDisabled = true;
                    x.DateType = x.DateNum == string.Empty ? DateTypeEnum.None : DateTypeEnum.Weekend;
                }
                //current Year + "-" + current month + "-" + value.DateNum;
                int.TryParse(x.DateNum, out int pushValue);
                
                // Zero-pads month and day by hand to produce year-MM-dd, for example month 3 and
                // day 7 become "-03-07" after the year. These strings are what gets submitted for
                // selected cells.
                if (DateTime.Today.Month < 10)
                {
                    if (pushValue < 10)
                    {

                        x.FullDateNum = DateTime.Today.Year.ToString() + "-0" + DateTime.Today.Month.ToString()  + "-0" + x.DateNum;
                    }
                    else
                    {
                        x.FullDateNum = DateTime.Today.Year.ToString() + "-0" + DateTime.Today.Month.ToString() + "-" + x.DateNum;
                    }

                }
                else
                {
                    if(pushValue<10)
                    {

                        x.FullDateNum = DateTime.Today.Year.ToString() + "-" + DateTime.Today.Month.ToString() + "-0" + x.DateNum;
                    }
                    else
                    {

                        x.FullDateNum = DateTime.Today.Year.ToString() + "-" + DateTime.Today.Month.ToString() + "-" + x.DateNum;
                    }

                }
                // Marks days earlier than today as past, comparing the parsed day number with the
                // current day.
                if (pushValue < DateTime.Now.Day)
                {
                    x.IsPast = true;
                }
            }
        }

        /// <summary>
        /// Builds the next month's cells the same way, without any past or today handling: every
        /// day is added without a disabled flag except weekends, and each cell is flagged
        /// IsNextMonthDate.
        /// </summary>
        void LoadNextMonthDates()
        {
            DateTime firstDayOfNextMonth;
            int daysOfTheNextMonth;

            // After December the next month is January of the following year, so both the year and
            // the month roll over.
            if (DateTime.Now.Month > 11)
            {
                 firstDayOfNextMonth = new DateTime(DateTime.Now.Year+1, 1, 1);
                daysOfTheNextMonth = DateTime.DaysInMonth(DateTime.Now.Year+1, 1);
            }
            else
            {
                 firstDayOfNextMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month + 1, 1);
                daysOfTheNextMonth = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month+1);
            }

            var firstDayofNextMonth = firstDayOfNextMonth.DayOfWeek;
            // Adds blanks up to the weekday of the next month's 1st, under the same English-name
            // matching rule as the current month.
            foreach (var item in Days)
            {
                if (item.FullName.ToLower() == firstDayofNextMonth.ToString().ToLower())
                {
                    // The 1st of the next month is always enabled here, unless the weekend pass
                    // below disables it.
                    NextMonthDatesData.Add(new DatesItem()
                    {
                        DateNum = firstDayOfNextMonth.Day.ToString(),
                        IsDateDisabled = false,
                        IsNextMonthDate = true
                    });
                    break;
                }
                else
                {
                    NextMonthDatesData.Add(new DatesItem()
                    {
                        DateNum = String.Empty,
                        FullDateNum = String.Empty,
                        IsDateDisabled = true,
                        DateType = DateTypeEnum.None,
                    });
                }
            }
            int dynamicDateSequence = 1;
            // firstDayOfNextMonth.Day is 1, so this adds days 2 through the month's last day.
            for (int i = firstDayOfNextMonth.Day; i < daysOfTheNextMonth; i++)
            {
                var DaysAfterFirstOffset = firstDayOfNextMonth.Day + dynamicDateSequence;
                NextMonthDatesData.Add(new DatesItem()
                {
                    DateNum = DaysAfterFirstOffset.ToString(),
                    IsNextMonthDate = true
                });
                dynamicDateSequence = dynamicDateSequence + 1;
            }
            foreach (var x in NextMonthDatesData)
            {
                var number = NextMonthDatesData.IndexOf(x);
                // Weekend detection works because the index counts from the start of this month's
                // own grid, blanks included.
                if ((number + 2) % 7 == 0 || (number + 1) % 7 == 0)
                {
                    x.IsDateDisabled = true;
                    x.DateType = x.DateNum == string.Empty ? DateTypeEnum.None : DateTypeEnum.Weekend;
                }
                //current Year + "-" + current month + "-" + value.DateNum;
                int.TryParse(x.DateNum, out int pushValue);
                // Year and month come from firstDayOfNextMonth, so a December calendar builds
                // January strings with the next year.
                if (firstDayOfNextMonth.Month < 10)
                {
                    if (pushValue < 10)
                    {
                        x.FullDateNum = firstDayOfNextMonth.Year.ToString() + "-0" + firstDayOfNextMonth.Month.ToString() + "-0" + x.DateNum;
                    }
                    else
                    {
                        x.FullDateNum = firstDayOfNextMonth.Year.ToString() + "-0" + firstDayOfNextMonth.Month.ToString() + "-" + x.DateNum;
                    }

                }
                else
                {
                    if (pushValue < 10)
                    {
                        x.FullDateNum = firstDayOfNextMonth.Year.ToString() + "-" + firstDayOfNextMonth.Month.ToString() + "-0" + x.DateNum;
                    }
                    else
                    {
                        x.FullDateNum = firstDayOfNextMonth.Year.ToString() + "-" + firstDayOfNextMonth.Month.ToString() + "-" + x.DateNum;
                    }
                }
            }
        }

        /// <summary>
        /// Shows a loader while it refreshes the token, submits the built model and then navigates
        /// based on the reply.
        /// </summary>
        public async void SubmitAvailabilityCommandAsync(object obj)
        {
            using (var loader = UserDialogs.Instance.Loading())
            {
                await RefreshToken();
               // The reply is a string, which CheckResponseAndNavigate classifies.
               var result=await calendarManager.SubmitRoasterDetails(CreateRosterEmployeeModel());
                await CheckResponseAndNavigate(result);
            }
        }

        /// <summary>
        /// Three outcomes: a reply containing the success resource opens MyAvailabilityPageModel;
        /// an empty reply opens ErrorPageModel; any other text is shown through ShowError and the
        /// user stays on the calendar.
        /// </summary>
        public async Task CheckResponseAndNavigate(string response)
        {
            bool status = false;
            bool proceed = true;
            if (response.Contains(WeldeRo.Resources.AppResources.success))
            {
                status = true;
            }
            else if (string.IsNullOrEmpty(response))
            {
                // An empty reply counts as a failure that still navigates, to the error page.
                status = false;
            }
            else
            {
                // Other text is treated as a server message to show the user, so no navigation
                // happens.
                proceed = false;
                ShowError(response);
            }
            if (proceed)
            {
                if (status)
                {
                    await CoreMethods.PushPageModel<MyAvailabilityPageModel>(typeof(MyAvailabilityPageModel), false, false);

                }
                else
                {
                    await CoreMethods.PushPageModel<ErrorPageModel>(typeof(ErrorPageModel), false, false);
                }
            }
        }

        /// <summary>
        /// Fills employeeSelections with the shift code and the selected dates, then lets the
        /// manager build the final model from those dates and the meal and cab flags.
        /// </summary>
        private EmployeeClass CreateRosterEmployeeModel()
        {
            // The description is turned back into a code by its position: PreferedShift at index 2
            // of ShiftTimings takes Shifts.data[2].shiftCode. If it is not in the list, the shift
            // already held by employeeSelections is kept.
            if (ShiftTimings.Contains(PreferedShift))
            {
                employeeSelections.shift = Shifts.data[ShiftTimings.IndexOf(PreferedShift)].shiftCode;
            }

            // Selected cells are collected from both months in grid order, as year-MM-dd strings.
            var formatedData = AllDates.Where(x => x.IsRosterDateSelected).Select(x => x.FullDateNum).ToList();
            // The manager's result replaces employeeSelections, so later submits start from that
            // returned object.
            return employeeSelections = calendarManager.ConvertDateFormat(employeeSelections, IsBreakFastRequired, formatedData,IsCabRequired,LunchPrefered);
        }

        /// <summary>
        /// A toggle for cab required with no guard; turning the flag on does not require a selected
        /// date, but DateSelectedCommand clears it again once no dates are selected.
        /// </summary>
        public ICommand CabRequiredCommand => new Command((obj) =>
        {
            IsCabRequired = !IsCabRequired;
        });
        

        protected override void ViewIsDisappearing(object sender, EventArgs e)
        {
            base.ViewIsDisappearing(sender, e);
            
        }
    }
}
