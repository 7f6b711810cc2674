/*
 * Wraps a drive device whose Mlfb is taken from its plugged article. It can be connected to an
 * electrical load together with that load's infeed and feeder. Connecting copies the load's power
 * in watts into RatedPower and sets Phases to 1 or 3. Navigation opens the device configurator at
 * the accessor's id.
 */
using Cyravex.Plugin;
using Cyravex.Shared.Units;
using Siemens.CPD.LineSideDevices;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Helpers;
using System;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;

public class DtDrive : LoadDefinedDriveBase
{
    /// <summary>
    /// Article in DT configurator, eg. Mlfb.
    /// </summary>
    public IReadOnlyArticle? Article { get; set; }

    /// <inheritdoc/>
    public override string? Mlfb => Article?.Mlfb;

    /// <inheritdoc/>
    public override string Source { get; } = "DTConfigurator";

    /// <inheritdoc/>
    public DtDrive(IReadOnlyDevice dtConfigurator)
        : base(dtConfigurator)
    {
    }

    /// <inheritdoc/>
    public DtDrive(IReadOnlyDevice dtConfigurator, IReadOnlyArticle article, HasProtectionDeviceState hasProtectionDevices = HasProtectionDeviceState.Unknown)
        : base(dtConfigurator)
    {
        // This constructor requires an article; HasProtectionDevices keeps Unknown unless a state
        // is passed.
        ArgumentValidator.AssertNotNull(() => article);

        Article = article;
        HasProtectionDevices = hasProtectionDevices;
    }

    /// <inheritdoc/>
    public DtDrive(IReadOnlyDevice dtConfigurator, IReadOnlyArticle article, ICpdElectricalLoad electricalLoad, ICpdInfeed infeed, ICpdFeeder feeder, HasProtectionDeviceState hasProtectionDevices = HasProtectionDeviceState.Unknown)
        : base(dtConfigurator)
    {
        ArgumentValidator.AssertNotNull(() => electricalLoad);
        ArgumentValidator.AssertNotNull(() => infeed);
        ArgumentValidator.AssertNotNull(() => feeder);

        Article = article;
        // Connecting inside the constructor sets RatedPower and Phases as the drive is built.
        ConnectToLoad(electricalLoad, infeed, feeder);
        HasProtectionDevices = hasProtectionDevices;
    }

    /// <summary>
    /// Connect the DT drive to the CPD load.
    /// </summary>
    /// <param name="electricalLoad"></param>
    /// <param name="infeed"></param>
    /// <param name="feeder"></param>
    public void ConnectToLoad(ICpdElectricalLoad electricalLoad, ICpdInfeed infeed, ICpdFeeder feeder)
    {
        ArgumentValidator.AssertNotNull(() => electricalLoad);

        ConnectToLoadBase(electricalLoad, infeed, feeder);

        // RatedPower is stored in watts.
        RatedPower = electricalLoad.Power.GetDouble(Unit.Watt);
        // Single-phase loads give 1 phase; all others give 3.
        Phases = electricalLoad.IsSinglePhaseLoad() ? 1 : 3;
    }

    /// <inheritdoc/>
    public override void NavigateTo(INavigationService navigationService)
    {
        ArgumentNullException.ThrowIfNull(navigationService);

        // Without an accessor there is no id to navigate to, so the call does nothing.
        if (Accessor != null)
        {
            navigationService.Navigate(Accessor.Id, ProgramModule.DeviceConfigurator);
        }
    }
}
