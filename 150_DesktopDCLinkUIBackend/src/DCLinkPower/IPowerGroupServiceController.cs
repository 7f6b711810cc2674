/*
 * Manages power group data services keyed by an int group id. CreateAndInitService,
 * GetServiceResult and DeInitService each take that id, and the aggregated PowerData list is
 * exposed for the UI.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DCLink.UI.Backend.Models;
using Shared.DCLink.ApplicationServices.SS_GetPowerGroupData;

namespace Desktop.DCLink.UI.Backend.DCLinkPower
{
    public interface IPowerGroupServiceController : IController
    {
        List<PowerDataUI> PowerData { get; }
        /// <summary>
        /// Uses the System.ComponentModel ProgressChangedEventHandler, whose arguments carry a
        /// progress percentage and a user state object.
        /// </summary>
        event ProgressChangedEventHandler ProgressChanged;
        event StateChangedEventHandler StateChanged;
        void CreateAndInitService(int groupId);
        void DeInitService(int groupId);
        GetPowerGroupDataResult GetServiceResult(int groupId);
    }
}
