/*
 * Page model of the Home page: it passes its services to BasePageModel, sets the title and
 * refreshes the employee's app permissions when the view appears.
 */
using System;
using WeldeRo.Functions.BaseFunctions;
using WeldeRo.Managers.Interfaces;
using WeldeRo.Resources;
using WeldeRo.Services.Services.Utility;

namespace WeldeRo.DashBoard.Home
{
    public class HomePageModel : BasePageModel
    {
        public HomePageModel(ICacheService cacheService, ISimpleGraphService simpleGraphService, IAuthService authService, IBaseManager baseManager)
            : base(cacheService, simpleGraphService, authService, baseManager)
        {
            Title = AppResources.Home;
        }

        /// <summary>
        /// The signed-in employee's permissions are fetched each time Home appears.
        /// </summary>
        protected override void ViewIsAppearing(object sender, EventArgs e)
        {
            // base.ViewIsAppearing is not called, so this is the only step run on appearing.
            AssignAppPermissions();
        }
    }
}
