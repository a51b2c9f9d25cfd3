/*
 * Builds the state of the help screen: a title and about text from resources, plus a Call tile and
 * a Mail tile held in an observable collection for binding. Picking a tile runs TileItemCommand,
 * whose handler checks the tile's selectedItem and asks the support manager to place a call or
 * start an email to the contact constants. Each property setter returns early on an equal value,
 * so change notifications are raised only on real changes. The tiles are built once, in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Acr.UserDialogs;
using WeldeRo.Common.Utilities;
using WeldeRo.DataModels;
using WeldeRo.Functions.BaseFunctions;
using WeldeRo.Managers.Interfaces;
using WeldeRo.Resources;
using WeldeRo.Services.Services.Utility;
using Xamarin.Forms;

namespace WeldeRo.Functions.Roster.PageModels
{
    /// <summary>
    /// Support page model.
    /// </summary>
    public class SupportPageModel : BasePageModel
    {
        #region -Private Members-
        /// <summary>
        /// Backing field for the support manager. The constructor sets it once through the
        /// _supportManager property.
        /// </summary>
        ISupportManager supportManager;
        /// <summary>
        /// Initialised inline because field initialisers run before the constructor body.
        /// LoadSupportItems can then add to it without a null check.
        /// </summary>
        ObservableCollection<SupportModel> _supportItems = new ObservableCollection<SupportModel>();
        string about;
        BaseCommand tileItemCommand;
        #endregion

        #region -Public Properties-
        /// <summary>
        /// Gets or sets the support manager.
        /// </summary>
        /// <value>The support manager.</value>
        ISupportManager _supportManager
        {
            get { return supportManager; }
            set
            {
                // Uses the static Equals, so a null old value or a null new value does not throw.
                if (Equals(supportManager, value))
                {
                    return;
                }
                supportManager = value;
                RaisePropertyChanged("_supportManager");
            }
        }

        /// <summary>
        /// Gets or sets the tile items.
        /// </summary>
        /// <value>The tile items.</value>
        public ObservableCollection<SupportModel> SupportItems
        {
            get { return _supportItems; }
            set
            {
                // Compares through the getter. Assigning a different collection raises
                // SupportItems so bindings rebind, while Add on the current collection notifies
                // through ObservableCollection itself.
                if (Equals(SupportItems, value))
                {
                    return;
                }
                _supportItems = value;
                RaisePropertyChanged("SupportItems");
            }
        }

        /// <summary>
        /// Gets or sets the about.
        /// </summary>
        /// <value>The about.</value>
        public string About
        {
            get
            {
                return about;
            }
            set
            {
                // Ordinal comparison, so null against null counts as equal and raises nothing.
                if (string.Equals(about, value, StringComparison.Ordinal))
                {
                    return;
                }
                about = value;
                RaisePropertyChanged("About");
            }
        }

        /// <summary>
        /// Gets or sets the TileItemCommand
        /// </summary>
        /// <value>The TileItemCommand.</value>
        public BaseCommand TileItemCommand
        {
            get
            {
                return tileItemCommand;
            }
            set
            {
                if (Equals(tileItemCommand, value))
                {
                    return;
                }
                tileItemCommand = value;
                RaisePropertyChanged("TileItemCommand");
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="T:WeldeRo.Functions.Roster.PageModels.SupportPageModel"/> class.
        /// </summary>
        /// <param name="cacheService">Cache service.</param>
        /// <param name="simpleGraphService">Simple graph service.</param>
        /// <param name="authService">Auth service.</param>
        /// <param name="supportManager">Support manager.</param>
        /// <param name="baseManager">Base manager.</param>
        public SupportPageModel(ICacheService cacheService, ISimpleGraphService simpleGraphService, IAuthService authService, ISupportManager supportManager, IBaseManager baseManager) : base(cacheService, simpleGraphService, authService, baseManager)
        {
            // Set through the property, so a change notification is raised during construction.
            _supportManager = supportManager;

            Title = AppResources.Help;
            About = AppResources.MSG_About;

            // The handler is async void, so the command starts it but does not wait for the call
            // or email to finish.
            TileItemCommand = new BaseCommand(TileItemCommandAsync);
            // Adds tiles without clearing first. A second call would append a duplicate Call tile
            // and a duplicate Mail tile.
            LoadSupportItems();
        }

        #region -Override Methods-
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            // The loading dialog is disposed when the using block ends, so it shows only while
            // hamburger items are disabled.
            using (UserDialogs.Instance.Loading())
            {
                this.DisableHamburgerItems();
            }
        }

        /// <summary>
        /// Handles the selected support tile
        /// </summary>
        /// <param name="obj"></param>
        private async void TileItemCommandAsync(object obj)
        {
            // A parameter that is not a SupportModel, null included, is ignored.
            if (obj is SupportModel supportTile)
            {
                switch (supportTile.selectedItem)
                {

                    case SupportPageSelectedItem.Call:
                        {
                            await _supportManager.PlacePhoneCall(Constants.ContactPhoneNo);
                            break;
                        }
                    case SupportPageSelectedItem.Mail:
                        {
                            // SendEmail takes a list of recipients. Here it holds one address,
                            // with the support subject and an empty body.
                            List<string> email = new List<string>();
                            email.Add(Constants.ContactMailid);
                            await _supportManager.SendEmail(Constants.ContactSubjectSupport, string.Empty, email);
                            break;
                        }
                    // Any other selectedItem value does nothing.
                    default:
                        break;
                }
            }
        }
        #endregion

        #region -Public Methods-

        /// <summary>
        /// Loads the Support items.
        /// </summary>
        void LoadSupportItems()
        {
            // The order of these Add calls is the tile order: Call first, then Mail.
            SupportItems.Add(new SupportModel
            {
                TileName = AppResources.Call,
                selectedItem = SupportPageSelectedItem.Call,
            });

            SupportItems.Add(new SupportModel
            {
                TileName = AppResources.Mail,
                selectedItem = SupportPageSelectedItem.Mail,
            });
        }
        #endregion
    }
}
