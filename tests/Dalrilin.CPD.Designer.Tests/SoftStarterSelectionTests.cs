/*
 * Runs the soft-starter engine from StsAppContainer for a 400 V motor with a rated power of 55,
 * then passes its selection to SoftStarterDeviceSelector for an IEC motor feeder.
 * SimulatedMotorFeeder sets both the engine's simulation inputs and the feeder model. Each test
 * takes the engine's first offered starter and checks either the parts list or the reason for no
 * result.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;

using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation;
using Siemens.Dalrilin.Sts.AppContainer;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Sts.Engine;
using Xunit;

namespace Dalrilin.CPD.Designer.Tests;

/// <summary>
/// Soft-starter selection for a motor load: the soft-starter engine (stand-in) sizes the starter for the motor,
/// the designer's selector turns the engine's selection into the feeder's parts list.
/// </summary>
public class SoftStarterSelectionTests
{
    /// <summary>
    /// Collects the notifications the engine raises; the tests never look at them.
    /// </summary>
    private sealed class Notifications : INotificationControl
    {
        public List<NotificationValue> Received { get; } = new();

        public void CreateNotification(NotificationValue value) => Received.Add(value);
    }

    private static (Siemens.Dalrilin.Sts.AppContainer.CpdInterface.ICpdInterface Cpd, FeederIecModel Feeder) SimulatedMotorFeeder(ProtectionType protectionType)
    {
        var cpd = new StsAppContainer("en", "SI").GetCpdInterface(new Notifications(), null);
        // The simulation's voltage and rated power decide which starters the engine offers in
        // SoftStarterSelection.
        cpd.EnvironmentAndSupplySimulation.Voltage.Value = "400";
        cpd.MotorSimulation.RatedPower.Value = 55;
        // No line contactor is required, which is why the contactor list is expected to be empty.
        var feeder = new FeederIecModel
        {
            AssociatedLoad = new ElectricalLoadIecModel { LoadType = CpdElectricalLoadType.MotorSoftStarted },
            ProtectionType = protectionType,
            CoordinationType = CpdCoordinationType.CoordType2,
            SoftStarterConfig = new SoftStarterConfig { IsLineContactorRequired = false }
        };
        return (cpd, feeder);
    }

    [Fact]
    public void A_motor_load_gets_the_selected_starter_with_fuse_protection_and_semiconductor_fuses()
    {
        var (cpd, feeder) = SimulatedMotorFeeder(ProtectionType.Fused);
        var selection = cpd.SoftStarterSelection;
        // First throws if the engine offers no starter for these inputs.
        var starter = selection.SoftStarters.Collection.First();

        var results = new SoftStarterDeviceSelector(Fake<ICpdServiceContainer>.Of())
            .SelectDevices(feeder, new InfeedIecSettings(), selection, starter).ToList();

        var result = Assert.Single(results);
        Assert.Equal(Siemens.Dalrilin.CPD.DeviceSelection.ReasonNoResult.None, result.NoResultFailureReason);
        Assert.Equal(selection.FinalArticleNumber.Value, result.SoftStarter.ArticleNumber);
        var fuse = Assert.Single(result.ShortCircuitProtectors);
        Assert.StartsWith("FUSE-", fuse.ArticleNumber);
        // Fused protection gives a single fuse article, ordered three times.
        Assert.Equal(3, fuse.OrderCount);
        Assert.NotNull(result.SemiconductorFuse);
        Assert.Empty(result.Contactors);
    }

    [Fact]
    public void A_control_supply_voltage_that_the_starter_does_not_take_gives_no_selection()
    {
        var (cpd, feeder) = SimulatedMotorFeeder(ProtectionType.Fused);
        // A 48 V DC control supply, which the starter does not take, makes the selector return one
        // result with no starter and the control-voltage reason.
        feeder.ControlSupplyVoltage = Siemens.Dalrilin.CPD.ValueWithUnitExtensions.AsVoltage(ValueWithUnit.Create(48, Unit.Volt), VoltageType.Dc);

        var result = Assert.Single(new SoftStarterDeviceSelector(Fake<ICpdServiceContainer>.Of())
            .SelectDevices(feeder, new InfeedIecSettings(), cpd.SoftStarterSelection, cpd.SoftStarterSelection.SoftStarters.Collection.First()));

        Assert.Equal(Siemens.Dalrilin.CPD.DeviceSelection.ReasonNoResult.ControlSupplyVoltageNotSupported, result.NoResultFailureReason);
        Assert.Null(result.SoftStarter);
    }
}
