/*
 * Checks four product behaviours against fakes and real models. A validation result with one
 * differing UL cable result raises only the cable-dimensioning flag. The export provider marks a
 * device as an electrical load when a feeder's load points back to it. BeforeFp4Migrator adds a
 * main switch to each UL infeed that lacks one. Soft-starter selection accepts a control-voltage
 * range listed after a non-matching value. Each fake is given a handler keyed on the member name,
 * such as get_Type for the Type getter, and the handler returns null for any member it does not
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.TstEcad;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.DataProvider.Quadato;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;
using Siemens.Dalrilin.CPD.Product.Project.Migrator;
using Siemens.Dalrilin.CPD.Product.SoftStarterSimulation;
using Siemens.Dalrilin.Sts.AppContainer;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Xunit;

namespace Dalrilin.CPD.Designer.Tests;

public class ValidationExportMigrationAndSoftStarterTests
{
    [Fact]
    public void Cable_dimensioning_change_alone_is_not_reported_as_a_hash_or_curve_change()
    {
        // The only change is adding one feeder to the list of UL feeders whose cable result
        // differs. Status is read after that add, so the test relies on Status reflecting the
        // list's contents when it is read.
        var result = new ProjectValidationResult();
        result.UlFeedersWithDifferentCableDimensioningResult.Add(new FeederUlModel());

        Assert.True(result.Status.HasFlag(ProjectStatus.CableDimensioningResultNotEqual));
        Assert.False(result.Status.HasFlag(ProjectStatus.InvalidHash));
        Assert.False(result.Status.HasFlag(ProjectStatus.CurveDataNotEqual));
    }

    [Fact]
    public void Load_device_of_a_supported_feeder_is_exported_as_electrical_load()
    {
        // The device's group reports a load-feeder IEC group type. The device id "load" is the
        // link the provider follows to the load whose DeviceId matches it.
        var loadFeederGroup = Fake<IReadOnlyExtensibleGroup>.Of((name, _) => name == "get_Type" ? new LoadFeederIecExtensibleGroupType(null) : null);
        var device = Fake<IReadOnlyDevice>.Of((name, _) => name switch { "get_Id" => "load", "GetGroup" => loadFeederGroup, _ => null });
        var load = Fake<ICpdElectricalLoad>.Of((name, _) => name switch
        {
            "get_LoadType" => CpdElectricalLoadType.MotorDirectlySwitched,
            "get_DeviceId" => "load",
            _ => null
        });
        var feeder = Fake<ICpdFeeder>.Of((name, _) => name == "get_AssociatedLoad" ? load : null);
        var environments = Fake<ICpdMainCircuitEnvironments>.Of((name, _) => name == "GetFeeders" ? new[] { feeder } : null);
        // Only the main-circuit environments are supplied and the other three dependencies are
        // null, so the IsElectricalLoad path must work without them.
        var provider = new DeviceInFeederQuadatoExportProvider(environments, null, null, null);

        var value = provider.Provide(EcadExportProperty.IsElectricalLoad, device);

        // A non-null value means the provider found the MotorDirectlySwitched load by going
        // through feeder, load and the matching device id.
        Assert.False(value.IsNull);
    }

    [Fact]
    public void Every_ul_infeed_without_main_switch_group_gets_one_even_after_an_infeed_that_has_one()
    {
        // Both fake infeeds share one group type instance, so both are recognised as UL infeeds.
        var infeedType = new InfeedUlExtensibleGroupType(null, null);
        var mainSwitchGroup = Fake<IExtensibleGroup>.Of((name, _) => name == "get_Type" ? new MainSwitchConfigGroupType(null, null) : null);
        // Builds a fake infeed whose GetGroups returns the given children. This lets one infeed
        // hold a main-switch group while the other holds none.
        IGroup Infeed(params IGroup[] children) => Fake<IExtensibleGroup>.Of((name, _) => name switch
        {
            "get_Type" => infeedType,
            "GetGroups" => children,
            _ => null
        });
        // The infeed that has a main switch comes first in the graph. This shows that meeting it
        // does not stop the migrator from handling the infeed after it.
        var withMainSwitch = Infeed(mainSwitchGroup);
        var withoutMainSwitch = Infeed();
        var graph = Fake<IGraph>.Of((name, _) => name switch
        {
            "GetGroups" => new[] { withMainSwitch, withoutMainSwitch },
            "GetDevices" => Array.Empty<IDevice>(),
            _ => null
        });
        var created = new List<IReadOnlyGroup>();
        // Records the group passed as the first argument of each CreateMainSwitch call, and
        // returns null for every call.
        var ulRepository = Fake<IMainSwitchUlRepository>.Of((name, args) =>
        {
            if (name == "CreateMainSwitch")
            {
                created.Add((IReadOnlyGroup)args[0]);
            }

            return null;
        });
        var migrator = new BeforeFp4Migrator(Fake<IMainSwitchIecRepository>.Of(), ulRepository, Fake<ILoadDataProviderIec>.Of(),
            Fake<ILoadDataProviderUl>.Of(), Fake<IInfeedIecHelper>.Of(), Fake<IFeederIecRepository>.Of(), Fake<ITextProvider>.Of());

        migrator.Migrate(graph, new List<IPropertyContainer>());

        // There must be exactly one creation, and it must be for the infeed that lacked a main
        // switch.
        Assert.Same(withoutMainSwitch, Assert.Single(created));
    }

    [Fact]
    public void Control_supply_voltage_matching_a_later_range_is_accepted_after_a_non_matching_single_value()
    {
        // A real container supplies the soft-starter selection that the device selector works on.
        // It is set to a 400 V supply and a motor rated power of 55.
        var cpd = new StsAppContainer("en", "SI").GetCpdInterface(Fake<INotificationControl>.Of(), null);
        cpd.EnvironmentAndSupplySimulation.Voltage.Value = "400";
        cpd.MotorSimulation.RatedPower.Value = 55;
        // 230 V AC does not equal the first offered value, but it lies inside 110-250 V AC, so the
        // selector has to keep scanning past the first entry.
        var feeder = new FeederIecModel
        {
            AssociatedLoad = new ElectricalLoadIecModel { LoadType = CpdElectricalLoadType.MotorSoftStarted },
            ProtectionType = ProtectionType.Fused,
            CoordinationType = CpdCoordinationType.CoordType2,
            SoftStarterConfig = new SoftStarterConfig { IsLineContactorRequired = false },
            // The list offers "24 V AC/DC" before "110-250 V AC".
            ControlSupplyVoltage = Siemens.Dalrilin.CPD.ValueWithUnitExtensions.AsVoltage(ValueWithUnit.Create(230, Unit.Volt), VoltageType.Ac)
        };
        var selection = cpd.SoftStarterSelection;

        // Only the first soft starter of the selection's collection is tried. All results are
        // materialised so their failure reasons can be inspected.
        var results = new SoftStarterDeviceSelector(Fake<ICpdServiceContainer>.Of())
            .SelectDevices(feeder, new InfeedIecSettings(), selection, selection.SoftStarters.Collection.First()).ToList();

        Assert.DoesNotContain(results, r => r.NoResultFailureReason == Siemens.Dalrilin.CPD.DeviceSelection.ReasonNoResult.ControlSupplyVoltageNotSupported);
        // The selector writes the matched range back into the selection's control supply voltage.
        Assert.Equal("110-250 V AC", selection.ControlSupplyVoltage.Value);
    }
}
