// Interface of the cable UI backend (missing from the tree): the members of its implementation in 107 that callers use.
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Cable.UI.Common.ConnectionSelection.Common;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Desktop.Cable.UI.Common.ConnectionSelection.Signal;
using Desktop.Cable.UI.Common.ConnectionSelection;
using Desktop.Common.Infrastructure.Commons.NumericValue;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.ApplicationServices.SS_GetAddPowerCables;
using Shared.Cable.ApplicationServices.SS_GetBasicPowerCables;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System;

namespace Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;

/// <summary>
/// Power form of the cable-selection controller, with TCable fixed to PowerCable. It adds the power
/// settings provider, a selection environment, a group-drive hint flag and the power connector
/// choice. The segmentation, mounting, slot and length members come from the base interface. The
/// connector pair repeats the one on ICableSelectionsProvider.
/// </summary>
public interface IPowerConnectionSelectionCableController : IConnectionSelectionCableControllerBase<PowerCable>
{
    /// <summary>
    /// The details, current-check and length-check controllers expose this same provider type.
    /// </summary>
    IPowerConnectionSettingsProvider SettingsProvider { get; }
    /// <summary>
    /// Returns the environment for power cable selection as one PowerCableSelectionEnvironment
    /// object rather than as separate values.
    /// </summary>
    PowerCableSelectionEnvironment GetSelectionEnvironment();
    /// <summary>
    /// A plain flag; the wording of any hint is not part of this contract.
    /// </summary>
    bool GetShowGroupDriveHint();
    /// <summary>
    /// Availability and value are kept apart, as with the mounting components. This method says
    /// whether the connector choice applies, and the pair below holds the chosen
    /// S120MoMoPowerConnectorType.
    /// </summary>
    bool IsPowerConnectorAvailable();
    S120MoMoPowerConnectorType GetPowerConnector();
    void SetPowerConnector(S120MoMoPowerConnectorType value);
}
