/*
 * Backs the 24 V sidebar. It exposes group current and terminal adapter suitability details, the
 * names of devices without a connector, and product article information, with separate events for
 * suitability changes and article changes.
 */
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Interfaces;
using Desktop.DCLink.UI.Backend.Models;
using Shared.Common.UI.Backend.Suitability;
using Shared.DCLink.DomainModel.DcLink24V;
using System;
using System.Collections.Generic;

namespace Desktop.DCLink.UI.Backend.DcLink24V
{
    public interface ISidebarController : IController
    {
        event EventHandler SuitabilityDetailsChanged;
        event EventHandler ArticlesChanged; 
        IList<SuitabilityDetail> GroupCurrents { get; }
        IEnumerable<SuitabilityDetail> TerminalAdapterSuitabilities { get; }
        IList<string> DevicesWithoutConnector { get; }
        ProductArticlesInformation ArticlesInfo { get; }
        bool HasItems { get; }
        bool IsChassis { get; }

        /// <summary>
        /// Returns a 24 V device details model for one selected DcLink24VConsumer.
        /// </summary>
        DeviceDetailsModelFor24V GetDeviceDetailsModel(DcLink24VConsumer selectedItem);
    }
}
