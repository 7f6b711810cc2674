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
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.SS_GetPowerConnectionLengthCheckDetails;
using Shared.Cable.DomainModel.ConnectionSelection;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using System.Collections.Generic;
using System.Globalization;
using System;

namespace Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;

/// <summary>
/// Builds power length-check controllers from an axis, a power settings provider and a culture.
/// </summary>
public interface IPowerConnectionDetailsLengthCheckControllerFactory
{
    /// <summary>
    /// The two info factories are public here as well as on the controllers. Callers can therefore
    /// reach them without first creating a controller.
    /// </summary>
    ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }
    ISelectedConverterInfoFactory4DriveSystem SelectedConverterInfoFactory4DriveSystem { get; }
    /// <summary>
    /// The parameters match those of the details controller factory's Create. A caller building
    /// both controllers can pass the same axis, provider and culture.
    /// </summary>
    IPowerConnectionDetailsLengthCheckController Create(IReadOnlyAxis axis, IPowerConnectionSettingsProvider settingsProvider, CultureInfo cultureInfo);
}
