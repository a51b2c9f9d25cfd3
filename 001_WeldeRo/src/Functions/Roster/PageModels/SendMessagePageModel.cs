/*
 * Composes a push notification and lets the user choose its recipients as everyone, chosen
 * departments or chosen employees. When the view appears it loads departments and then employees
 * through the send-message manager, attaches the department picker handler and resets the editor
 * state. The mode picked from the action sheet is stored in selectedItem, and
 * CreateNotificationObject later uses it to turn SelectedItemList into tags. Filling the popup
 * list, searching, toggling rows and marking checks are all passed to the manager, and the data
 * model each manager call returns replaces sendMessageDataModel. HideOrEnableSendButton runs after
 * each change to recipients or text, so the send button is enabled only when there are recipients
 * (or the send-to-all text is shown) and a non-blank message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using WeldeRo.Common.CustomRenderer;
using WeldeRo.Common.Utilities;
using WeldeRo.DataModels;
using WeldeRo.Functions.BaseFunctions;
using WeldeRo.Managers.Interfaces;
using WeldeRo.Resources;
using WeldeRo.Services.Models;
using WeldeRo.Services.Services.Utility;
using Xamarin.Forms;

namespace WeldeRo.Functions.Roster.PageModels
{
    /// <summary>
    /// Send Message Page Model
    /// </summary>
    public class SendMessagePageModel : BasePageModel
    {
        #region ProtectedVariables

        private BaseCommand _addContactCommand;
        private BaseCommand _closeCommand;
        private Command _departmentCommand;
        private Command _deleteItemTappedCommmand;
        private Command _radioButtonCommand;
        private Command _nextCommand;
        private Command _sendButtonCommand;
        private bool _isPopupVisible;
        private bool _isItemPresent;
        private Color _editorBoxColor;
        private bool _isDeptPickerVisible;
        private string _selectedDepartment;
        private string _placeHolderText;
        /// <summary>
        /// Holds the radio button last passed to RadioButtonCommand.
        /// </summary>
        private RadioButton _radioBtn;
        private bool _isNextButtonVisible;
        /// <summary>
        /// Backs the private selectedItem property and holds the recipient mode as the tapped
        /// action-sheet text. OnActionSelected and CreateNotificationObject both switch on this
        /// value.
        /// </summary>
        private string _selectedOption;
        private bool _isSendButtonEnabled;
        private string _selectedContactText;
        /// <summary>
        /// The switches compare these literals with the stored action-sheet text, so a case matches
        /// only when the resource text for All, Employee or Department is equal to the literal.
        /// </summary>
        private const string ALL = "All";
        public const string DEPARTMENT = "Department";
        public const string EMPLOYEE = "Employee";
        private bool _isSelectedContactVisible;
        private SendMessageDataModel _sendMessageDataModel;
        private string _noteLabel;
        /// <summary>
        /// One-shot flag: the next HideOrEnableSendButton call clears it instead of resetting the
        /// editor color to white.
        /// </summary>
        private bool _messageTrimmed;


        #endregion

        #region Public Variables

        /// <summary>
        /// Manager that loads departments and employees, builds and filters the popup lists,
        /// toggles selections and sends the notification. The constructor assigns it.
        /// </summary>
        public ISendMessageManager _sendMessageManager;

        /// <summary>
        /// Like every property here, the setter returns early on an equal value, so PropertyChanged
        /// is raised only on a real change.
        /// </summary>
        public BaseCommand AddContactCommand
        {
            get => _addContactCommand;
            set
            {
                if (Equals(_addContactCommand, value))
                {
                    return;
                }

                _addContactCommand = value;
                RaisePropertyChanged();
            }
        }

        public BaseCommand CloseCommand
        {
            get => _closeCommand;
            set
            {
                if (Equals(_closeCommand, value))
                {
                    return;
                }

                _closeCommand = value;
                RaisePropertyChanged();
            }
        }

        public Command DepartmentCommand
        {
            get => _departmentCommand;
            set
            {
                if (Equals(_departmentCommand, value))
                {
                    return;
                }

                _departmentCommand = value;
                RaisePropertyChanged();
            }
        }

        public Command DeleteItemTappedCommand
        {
            get => _deleteItemTappedCommmand;
            set
            {
                if (Equals(_deleteItemTappedCommmand, value))
                {
                    return;
                }

                _deleteItemTappedCommmand = value;
                RaisePropertyChanged();
            }
        }

        public Command RadioButtonCommand
        {
            get => _radioButtonCommand;
            set
            {
                if (Equals(_radioButtonCommand, value))
                {
                    return;
                }

                _radioButtonCommand = value;
                RaisePropertyChanged();
            }
        }

        public Command NextCommand
        {
            get => _nextCommand;
            set
            {
                if (Equals(_nextCommand, value))
                {
                    return;
                }

                _nextCommand = value;
                RaisePropertyChanged();
            }
        }

        public Command SendButtonCommand
        {
            get => _sendButtonCommand;
            set
            {
                if (Equals(_sendButtonCommand, value))
                {
                    return;
                }

                _sendButtonCommand = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// OnActionSelected opens this popup for Department and Employee modes and closes it for
        /// All or any other text. ClosePopup also hides it.
        /// </summary>
        public bool IsPopupVisible
        {
            get => _isPopupVisible;
            set
            {
                if (_isPopupVisible == value)
                {
                    return;
                }

                _isPopupVisible = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Reset to white when the view appears and by HideOrEnableSendButton, unless
        /// MessageTrimmed is set at that moment.
        /// </summary>
        public Color EditorBoxColor
        {
            get => _editorBoxColor;
            set
            {
                if (_editorBoxColor == value)
                {
                    return;
                }

                _editorBoxColor = value;
                RaisePropertyChanged();
            }
        }

        public bool IsItemPresent
        {
            get => _isItemPresent;
            set
            {
                if (_isItemPresent == value)
                {
                    return;
                }

                _isItemPresent = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Filter for the employee list. GetAllDepartments defaults it to the first department, and
        /// DepartmentSelectedAsync updates it from the picker.
        /// </summary>
        public string SelectedDepartment
        {
            get => _selectedDepartment;
            set
            {
                if (string.Equals(_selectedDepartment, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedDepartment = value;
                RaisePropertyChanged();
            }
        }

        public string PlaceHolderText
        {
            get => _placeHolderText;
            set
            {
                if (string.Equals(_placeHolderText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _placeHolderText = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// True only in Employee mode, where the list is narrowed to one department.
        /// </summary>
        public bool IsDeptPickerVisible
        {
            get => _isDeptPickerVisible;
            set
            {
                if (_isDeptPickerVisible == value)
                {
                    return;
                }

                _isDeptPickerVisible = value;
                RaisePropertyChanged();
            }
        }

        private RadioButton RadioBtn
        {
            get => _radioBtn;
            set
            {
                if (Equals(_radioBtn, value))
                {
                    return;
                }

                _radioBtn = value;
                RaisePropertyChanged();
            }
        }

        public bool IsNextButtonVisible
        {
            get => _isNextButtonVisible;
            set
            {
                if (_isNextButtonVisible == value)
                {
                    return;
                }

                _isNextButtonVisible = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Recipient mode, which is not the public SelectedItem; that one is the tapped list row.
        /// </summary>
        private string selectedItem
        {
            get => _selectedOption;
            set
            {
                if (string.Equals(_selectedOption, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedOption = value;
                RaisePropertyChanged();
            }
        }

        public bool IsSendButtonEnabled
        {
            get => _isSendButtonEnabled;
            set
            {
                if (_isSendButtonEnabled == value)
                {
                    return;
                }

                _isSendButtonEnabled = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Also serves as a status line. HideOrEnableSendButton compares it with the send-to-all
        /// text to decide whether All mode has recipients.
        /// </summary>
        public string SelectedContactText
        {
            get => _selectedContactText;
            set
            {
                if (string.Equals(_selectedContactText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _selectedContactText = value;
                RaisePropertyChanged();
            }
        }

        public bool SelectedContactVisibility
        {
            get => _isSelectedContactVisible;
            set
            {
                if (_isSelectedContactVisible == value)
                {
                    return;
                }

                _isSelectedContactVisible = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Each manager call returns a model that is assigned back here. A different instance
        /// raises PropertyChanged so that the bound lists rebind.
        /// </summary>
        public SendMessageDataModel sendMessageDataModel
        {
            get => _sendMessageDataModel;
            set
            {
                if (Equals(_sendMessageDataModel, value))
                {
                    return;
                }

                _sendMessageDataModel = value;
                RaisePropertyChanged();
            }
        }

        public string NoteLabel
        {
            get => _noteLabel;
            set
            {
                if (string.Equals(_noteLabel, value, StringComparison.Ordinal))
                {
                    return;
                }

                _noteLabel = value;
                RaisePropertyChanged();
            }
        }

        public bool MessageTrimmed
        {
            get => _messageTrimmed;
            set
            {
                if (_messageTrimmed == value)
                {
                    return;
                }

                _messageTrimmed = value;
                RaisePropertyChanged();
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Contructor Method
        /// </summary>
        /// <param name="cacheService">Cache service</param>
        /// <param name="simpleGraphService">Simple Graph service</param>
        /// <param name="authService">Auth service</param>
        /// <param name="sendMessageManager">Manager interface of send message</param>
        /// <param name="baseManager">Manager interface of base</param>

        public SendMessagePageModel(ICacheService cacheService, ISimpleGraphService simpleGraphService,
            IAuthService authService, ISendMessageManager sendMessageManager, IBaseManager baseManager) : base(cacheService, simpleGraphService,
            authService, baseManager)
        {
            Title = AppResources.Send_Message;
            CloseCommand = new BaseCommand(ClosePopup);
            DeleteItemTappedCommand = new Command(DeleteItemTapped);
            DepartmentCommand = new Command(DepartmentSelected);
            RadioButtonCommand = new Command(RadioButtonSelected);
            AddContactCommand = new BaseCommand(AddContacts);
            SendButtonCommand = new Command(SendButtonClicked);
            _sendMessageManager = sendMessageManager;
            // New empty model for this page model. The load methods fill its Departments and
            // EmployeeList each time the view appears.
            sendMessageDataModel = new SendMessageDataModel();
        }
        
        #endregion

        #region Private Methods

        /// <summary>
        /// Invoked when the framework Appears.
        /// </summary>
        protected override async void ViewIsAppearing(object sender, EventArgs e)
        {
            // Departments load first, because GetAllDepartments also sets SelectedDepartment,
            // which the employee filter uses later.
            await GetAllDepartments();
            await GetAllEmployees();
            DisableHamburgerItems();
            // Existing status text is kept, for example when the page appears again. The
            // no-contacts text is used only when none is set.
            SelectedContactText = !string.IsNullOrEmpty(SelectedContactText) ? SelectedContactText : AppResources.No_contacts_are_selected_yet;
            var departmentPicker = CurrentPage.FindByName<PickerCtrl>("DepartmentPicker");
            if (departmentPicker != null)
            {
                // The handler is removed before it is added, so appearing again attaches it once.
                departmentPicker.SelectedIndexChanged -= DepartmentSelectedAsync;
                departmentPicker.SelectedIndexChanged += DepartmentSelectedAsync;
            }
            // The editor color, note text and trimmed flag are reset on every appearance.
            EditorBoxColor = Color.White;
            NoteLabel = Constants.NotificationNote;
            MessageTrimmed = false;
        }

        /// <summary>
        /// Event to Send notification to employee/employees
        /// </summary>
        /// <param name="obj">Common object</param>
        private async void SendButtonClicked(object obj)
        {
            // The loading dialog stays up for the whole send and is disposed at the end of the
            // using block, whatever the result.
            using (var dialogs = UserDialogs.Instance.Loading())
            {
                await RefreshToken();
                // The notification is built at send time from the current mode, recipients and
                // Message.
                if (await _sendMessageManager.SendNotification(CreateNotificationObject()))
                {
                    SelectedContactText = AppResources.Notification_Sent_Successfully;
                    // Clearing Message runs its setter, which calls HideOrEnableSendButton; the
                    // status is no longer the send-to-all text and the message is empty, so the
                    // button turns off. The list is then cleared, but the mode stays.
                    Message = string.Empty;
                    sendMessageDataModel.SelectedItemList?.Clear();
                }
                else
                {
                    // On failure the message and recipients are kept, so sending again needs no
                    // new selection.
                    SelectedContactText = AppResources.Send_Notification_Failed;
                }
            }
        }

        /// <summary>
        /// Insted Notification object
        /// </summary>
        /// <returns></returns>
        private Notification CreateNotificationObject()
        {
            // Tags name the recipients. Department mode uses names with spaces turned into
            // underscores, Employee mode uses trimmed emails, and All mode uses the single tag
            // ALL. For example, " Sales Team " is trimmed to "Sales Team" and becomes
            // "Sales_Team". An unmatched mode leaves the tag list empty.
            var item = new Notification();
            var tags = new List<string>();
            switch (selectedItem)
            {
                case DEPARTMENT:
                    // ToList takes a snapshot of the selection, and the lambda reads that
                    // snapshot.
                    sendMessageDataModel?.SelectedItemList?.ToList().ForEach(o =>
                    {
                        //Used Tag List to post the notification
                        var text = o?.Name?.Trim().Replace(" ", "_");
                        tags?.Add(text);
                    });
                    break;
                case EMPLOYEE:
                    sendMessageDataModel?.SelectedItemList?.ToList().ForEach(o =>
                    {
                        //Used Tag List to post the notification
                        var text = o?.Email?.Trim();
                        tags?.Add(text);
                    });
                    break;
                case ALL:
                    tags?.Add("ALL");
                    break;
            }

            item.Tags = tags;
            //Identifying to which platform need to send the notification.
            item.Platform = new List<MobilePlatform>();
            item.Platform?.Add(MobilePlatform.apns);
            item.Platform?.Add(MobilePlatform.fcm);
            item.Content = Message;
            return item;
        }

        /// <summary>
        /// Invoked when Radio button is selected from popup
        /// </summary>
        /// <param name="obj">Common object</param>
        private void RadioButtonSelected(object obj)
        {
            // The cast throws if the command parameter is not a RadioButton.
            RadioBtn = (RadioButton)obj;
            IsNextButtonVisible = true;
            HideOrEnableSendButton();
        }

        /// <summary>
        /// Invoked when the "+" button is clicked
        /// </summary>
        /// <param name="obj">Common object</param>
        private async void AddContacts(object obj)
        {
            // The returned string is the text of the tapped button; it is null or the cancel text
            // when nothing is chosen.
            var action = await Application.Current.MainPage.DisplayActionSheet(AppResources.Send_to, AppResources.Cancel, null, AppResources.All, AppResources.Employee, AppResources.Department);
            // Cancel leaves the mode and the recipients as they were.
            if (!string.IsNullOrEmpty(action) && !action.Equals(AppResources.Cancel))
            {
                // Moving to a different mode while recipients exist asks for confirmation.
                // Answering No returns before the mode changes, so the old mode and list both
                // stay.
                if (!action.Equals("Cancel") && !string.IsNullOrEmpty(selectedItem) && !selectedItem.Equals(action))
                {
                    
                    if (sendMessageDataModel.SelectedItemList?.Count > 0)
                    {
                       if (await Application.Current.MainPage.DisplayAlert(AppResources.Title_Alert, AppResources.MSG_Delete_Selection, AppResources.Yes, AppResources.No))
                        {
                            sendMessageDataModel?.SelectedItemList?.Clear();
                        }
                        else
                        {
                            return;
                        }

                       
                    }
                }

                // The mode is stored before UpdateSelectedContactText runs, because that method
                // reads selectedItem to build the status text.
                selectedItem = action;
                UpdateSelectedContactText();
                OnActionSelected(action);
                // Clearing the search box runs the SearchText setter, which filters the popup list
                // again for the new mode with an empty query.
                if (!string.IsNullOrEmpty(SearchText))
                {
                    SearchText = string.Empty;
                }

                HideOrEnableSendButton();
            }
        }

        /// <summary>
        /// Invoked when the Action Button is Selected
        /// </summary>
        /// <param name="action">Department or Employee or ALL</param>
        private void OnActionSelected(string action)
        {
            // Department mode lists departments with the picker hidden. Employee mode lists
            // employees of SelectedDepartment with the picker shown. The placeholder reads like
            // "Search Employee".
            switch (action)
            {
                case ALL:
                    IsPopupVisible = false;
                    break;
                case DEPARTMENT:
                    PopuplateDepartmentData();
                    IsDeptPickerVisible = false;
                    IsPopupVisible = true;
                    PlaceHolderText = AppResources.Search + " " + action;
                    break;
                case EMPLOYEE:
                    FilterEmployeeListBasedOnDepartment();
                    IsDeptPickerVisible = true;
                    IsPopupVisible = true;
                    PlaceHolderText = AppResources.Search + " " + action;
                    break;
                default:
                    IsPopupVisible = false;
                    break;
            }
        }

        /// <summary>
        /// Invoked when Department selected in Picker control
        /// </summary>
        /// <param name="sender">Common object</param>
        private void DepartmentSelected(object sender)
        {
            // Focusing the picker lets the user choose; the choice arrives through
            // SelectedIndexChanged in DepartmentSelectedAsync.
            var departmentPicker = CurrentPage.FindByName<PickerCtrl>("DepartmentPicker");
            departmentPicker?.Focus();
        }

        /// <summary>
        /// Invoked when cross button in clicked
        /// </summary>
        /// <param name="obj">Common Object</param>
        private async void DeleteItemTapped(object obj)
        {
            if (obj != null)
            {
                // Any parameter that is not this model type becomes null through the as cast.
                var item = obj as EmployeeDeparmentModel;
                if (await Application.Current.MainPage.DisplayAlert(AppResources.Title_Alert, AppResources.MSG_Delete_Confirmation, AppResources.Yes, AppResources.No))
                {
                    sendMessageDataModel?.SelectedItemList?.Remove(item);
                    // When the last recipient is removed, the status falls back to the no-contacts
                    // text; otherwise the current text is kept.
                    SelectedContactText = sendMessageDataModel?.SelectedItemList?.Count == 0 ? AppResources.No_contacts_are_selected_yet : SelectedContactText;
                }
            }
            // Runs whether or not the removal was confirmed, so the send button always reflects
            // the list.
            HideOrEnableSendButton();
            
            
        }

        /// <summary>
        /// Invoked when try to close the popup
        /// </summary>
        /// <param name="obj">common object</param>
        private void ClosePopup(object obj)
        {
            IsPopupVisible = false;
            HideOrEnableSendButton();
            // Status text is rebuilt on close, so it matches whatever was toggled while the popup
            // was open.
            UpdateSelectedContactText();
        }

        /// <summary>
        /// To update SelectedContactText
        /// </summary>
        private void UpdateSelectedContactText()
        {
            // With recipients, the text reads like "Selected Employee:". With none, All mode shows
            // the send-to-all text, which HideOrEnableSendButton counts as having recipients.
            if (sendMessageDataModel.SelectedItemList?.Count > 0)
            {
                // A cancelled sheet leaves the mode as it was, so it never holds the Cancel text
                // here.
                if (selectedItem != AppResources.Cancel)
                {
                    SelectedContactText = AppResources.Selected + " " + selectedItem + ":";
                }
            }
            else
            {
                // Needs a mode to have been picked, because selectedItem is null before the first
                // action-sheet choice.
                SelectedContactText = selectedItem.Equals(AppResources.All) ? AppResources.Message_will_be_sent_to_all : AppResources.No_contacts_are_selected_yet;
            }
        }

        /// <summary>
        /// To Add or Delete the selected Item to Selection List(Employee List collection) 
        /// </summary>
        /// <param name="selectedItem">User selected Item</param>
        private void AddOrDeleteSelectedItem(EmployeeDeparmentModel selectedItem)
        {
            // SelectedItem is first set to an empty model and then to the tapped row. The manager
            // then uses it to add the row to SelectedItemList or remove it.
            sendMessageDataModel.SelectedItem = new EmployeeDeparmentModel();
            // The selection list is created on first use so the manager always gets a list to
            // change.
            if (sendMessageDataModel.SelectedItemList == null)
            {
                sendMessageDataModel.SelectedItemList = new System.Collections.ObjectModel.ObservableCollection<EmployeeDeparmentModel>();
            }

            sendMessageDataModel.SelectedItem = selectedItem;
            // The manager returns the updated model, which replaces the current one.
            sendMessageDataModel = _sendMessageManager?.AddOrDeleteItemSelected(sendMessageDataModel);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// User Search text in Search box
        /// </summary>
        private string _searchText;

        /// <summary>
        /// Search Text will set in below property get and set method
        /// </summary>
        public string SearchText
        {
            get => _searchText;
            set
            {
                if (string.Equals(_searchText, value, StringComparison.Ordinal))
                {
                    return;
                }

                _searchText = value;
                RaisePropertyChanged();
                // Each real change filters the list again; the equality check above prevents
                // repeat filtering for the same text.
                SearchTextChanged(_searchText);
            }
        }

        /// <summary>
        /// Selected item will set and get in below property
        /// </summary>
        private EmployeeDeparmentModel _selectedItem;

        /// <summary>
        /// Selected Item 
        /// </summary>
        public EmployeeDeparmentModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(_selectedItem, value))
                {
                    return;
                }

                _selectedItem = value;
                RaisePropertyChanged();
                // Setting a row toggles it. ItemSelected then sets SelectedItem back to null,
                // which re-enters this setter; the nested ItemSelected call stops at its null
                // check. Because of that reset, tapping the same row again counts as a change.
                ItemSelected(_selectedItem);
            }
        }

        private string _message;

        public string Message
        {
            get => _message;
            set
            {
                if (string.Equals(_message, value, StringComparison.Ordinal))
                {
                    return;
                }

                _message = value;
                RaisePropertyChanged();
                // Every edit to the message refreshes the send button.
                HideOrEnableSendButton();
            }
        }

        /// <summary>
        /// Hide or enable Send button while user select or deselect the contact
        /// </summary>
        private void HideOrEnableSendButton()
        {
            // When MessageTrimmed is set, this call leaves the editor color alone and clears the
            // flag, so a color set together with the flag lasts for one update.
            if (MessageTrimmed)
            {
                MessageTrimmed = false;
            }
            else
            {
                EditorBoxColor = Color.White;
            }
            
            // All mode is recognised by the status text, not by the mode. After a successful send
            // in All mode the status becomes the success text, so the button stays off until All
            // is picked again.
            if (SelectedContactText == AppResources.Message_will_be_sent_to_all || sendMessageDataModel.SelectedItemList?.Count > 0)
            {
                // A message of only whitespace keeps the button disabled, because
                // IsNullOrWhiteSpace also covers empty strings.
                if (!string.IsNullOrEmpty(Message) && !string.IsNullOrWhiteSpace(Message))
                {
                    IsSendButtonEnabled = true;
                    return;
                }
            }

            IsSendButtonEnabled = false;
        }


        /// <summary>
        /// Item Selected
        /// </summary>
        /// <param name="selectedItem">Item which is selected from Employee List</param>
        private void ItemSelected(EmployeeDeparmentModel selectedItem)
        {
            if (selectedItem == null)
            {
                return;
            }


            // Each tap flips the row's check state, and AddOrDeleteSelectedItem then updates the
            // recipient list.
            selectedItem.IsSelected = !selectedItem.IsSelected;
            AddOrDeleteSelectedItem(selectedItem);
            // Clearing the binding lets the same row be tapped again.
            SelectedItem = null;
        }

        /// <summary>
        /// Identify the Selected department then filter the Employee list
        /// </summary>
        private void FilterEmployeeListBasedOnDepartment()
        {
            // Both lists are created on first use, before the manager fills them.
            if (sendMessageDataModel?.EmployeeDepartmentList == null)
            {
                sendMessageDataModel.EmployeeDepartmentList = new System.Collections.ObjectModel.ObservableCollection<EmployeeDeparmentModel>();
                sendMessageDataModel.SearchResultList = new System.Collections.ObjectModel.ObservableCollection<EmployeeDeparmentModel>();
            }

            // The full list is rebuilt first; the visible results are then narrowed to
            // SelectedDepartment.
            sendMessageDataModel.EmployeeDepartmentList?.Clear();
            sendMessageDataModel = _sendMessageManager.EmployeeDepartmentListPopulation(sendMessageDataModel);
            sendMessageDataModel.SearchResultList?.Clear();
            sendMessageDataModel = _sendMessageManager.SearchResultListGeneration(sendMessageDataModel, SelectedDepartment);
            sendMessageDataModel?.SelectedItemList?.Where(x => x.Department == SelectedDepartment).ToList();
            // Existing recipients are passed as a new list so the manager can mark rows that are
            // already chosen.
            if (sendMessageDataModel.SelectedItemList?.Count > 0)
            {
                CheckSelectedItems(sendMessageDataModel.SelectedItemList.ToList());
            }
        }

        /// <summary>
        /// Identify the selection list and display check mark and partial check mark
        /// </summary>
        /// <param name="selectionList">user selected List</param>
        private void CheckSelectedItems(List<EmployeeDeparmentModel> selectionList)
        {
            sendMessageDataModel = _sendMessageManager.CheckSelectedItems(sendMessageDataModel, selectionList);
        }

        /// <summary>
        /// To populate the Department data
        /// </summary>
        private void PopuplateDepartmentData()
        {
            if (sendMessageDataModel.EmployeeDepartmentList == null)
            {
                sendMessageDataModel.EmployeeDepartmentList = new System.Collections.ObjectModel.ObservableCollection<EmployeeDeparmentModel>();
                sendMessageDataModel.SearchResultList = new System.Collections.ObjectModel.ObservableCollection<EmployeeDeparmentModel>();
            }

            // Both lists are emptied before the manager refills them from the loaded Departments,
            // so the popup holds only this mode's rows.
            sendMessageDataModel.EmployeeDepartmentList.Clear();
            sendMessageDataModel.SearchResultList.Clear();
            sendMessageDataModel = _sendMessageManager.PopuplateDepartmentData(sendMessageDataModel, sendMessageDataModel.Departments);
            if (sendMessageDataModel.SelectedItemList?.Count > 0)
            {
                CheckSelectedItems(sendMessageDataModel.SelectedItemList.ToList());
            }
        }

        /// <summary>
        /// To  handle the searching text changes in edit box
        /// </summary>
        /// <param name="searchText">User entered search text </param>
        private void SearchTextChanged(string searchText)
        {
            // Filtering uses the current mode and SelectedDepartment, so the same query searches
            // departments or employees depending on the mode.
            sendMessageDataModel.SearchResultList?.Clear();
            sendMessageDataModel = FilterEmplpoyeeOrDepartments(searchText);
        }

        /// <summary>
        /// To handle department selection changes in dropdown
        /// </summary>
        /// <param name="sender">Common object</param>
        /// <param name="e">Event arg</param>
        public void DepartmentSelectedAsync(object sender, EventArgs e)
        {
            // Public so ViewIsAppearing can attach it to the picker's SelectedIndexChanged. The
            // cast throws if the sender is not a Picker.
            var selectedDepartment = (Picker)sender;

            if (selectedDepartment != null)
            {
                //Set the selected Department
                var department = selectedDepartment;
                // With no picker selection the previous department is kept, and the list is still
                // filtered again.
                SelectedDepartment = department?.SelectedItem != null ? department.SelectedItem.ToString() : SelectedDepartment;
                FilterEmployeeListBasedOnDepartment();
            }
        }

        /// <summary>
        /// To filter the employee based on search text
        /// </summary>
        /// <param name="searchText">Searching text</param>
        /// <returns></returns>
        public SendMessageDataModel FilterEmplpoyeeOrDepartments(string searchText)
            {
            // Returns the same model it stores, so SearchTextChanged assigning it again is ignored
            // by the setter's equality check.
            sendMessageDataModel = _sendMessageManager.FilterEmplpoyeeOrDepartments(sendMessageDataModel, SelectedDepartment, searchText, selectedItem);
            return sendMessageDataModel;
        }

        /// <summary>
        /// To get all employees
        /// </summary>
        /// <returns></returns>
        private async Task GetAllEmployees()
        {
            // Each appearance reloads employees inside its own loading dialog, after the
            // department load has finished.
            using (var dialogs = UserDialogs.Instance.Loading())
            {
                await RefreshToken();
                sendMessageDataModel.EmployeeList = await _sendMessageManager.GetAllEmployees();
            }
        }

        /// <summary>
        /// to get all departments
        /// </summary>
        /// <returns></returns>
        private async Task GetAllDepartments()
        {
            using (var dialogs = UserDialogs.Instance.Loading())
            {
                await RefreshToken();
                // departments refers to the same model instance, so this assignment fills
                // sendMessageDataModel.Departments.
                var departments = sendMessageDataModel;
                departments.Departments = await _sendMessageManager.GetDepartments();
                if (sendMessageDataModel.Departments != null)
                {
                    // The first department becomes the default filter; an empty list gives null.
                    SelectedDepartment = sendMessageDataModel?.Departments?.FirstOrDefault();
                }
            }
        }

        #endregion
    }
}
