using System.Threading.Tasks;
using System.Collections.Generic;
using WeldeRo.Services.Models;
using WeldeRo.Common.Enum;

namespace WeldeRo.Managers.Interfaces
{
    /// <summary>
    /// Interface for the Funcitons which will be specific to the module - Availability,Calendar,etc..
    /// </summary>
    public interface IBaseManager
    {
        /// <summary>
        /// Check if the app features are disabled for the login user
        /// </summary>
        Task<IList<string>> AppFeaturesDisable();
    }
}
