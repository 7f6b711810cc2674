using System.Globalization;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Dalrilin.CPD.Designer.Tests;
using Moq;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.feeder.Common;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.DeviceSelection.Ul;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase.Views;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Xunit;
using ConnectionType = Cyravex.Plugin.Product.LoadFeeder.ConnectionType;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// Breaking capacities, which the catalogue and the UL master table give in kA, as a chosen feeder keeps them and as the
/// result lists (StarterListEntryTextConverter's helpers) show them; rows of <see cref="UserLoadSelectionTests" />,
/// <see cref="HybridStarterSelectionTests" /> and <see cref="UlFeederSelectionTests" />.
/// </summary>
public class ShortCircuitRatingTests
{
    [Fact]
    public void A_chosen_55_kA_breaker_is_kept_as_55_kA_and_listed_in_kA()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        host.Plugin.LoadFeederIecGroupCreator.CreateNewLoadFeeder(new CreateLoadFeederGroupInfo(host.Plugin.InfeedHelperIec.CreateNewInfeed(host.Graph,
            host.Store.Project, "test").Group) { ElectricalLoadType = CpdElectricalLoadType.UserDefinedLoad }, host.Graph);
        var feeder = Assert.Single(host.Plugin.Environments.Iec.GetFeeders(host.Graph));
        var infeed = host.Plugin.Environments.Iec.GetInfeeds(feeder.LoadFeederGroup).Single();
        feeder.UserDefinedConfig.MaxRatedCurrentOfShortCircuitProtectionDevice = 20;
        feeder.UserDefinedConfig.ShortCircuitProtectionDeviceType = ShortCircuitProtectionDeviceType.SystemProtector_3VA;
        // As the user-defined feeder page selects and creates its device (FeederIecUserDefinedConfigureViewModel).
        var breaker = Assert.Single(new UserDefinedIecDeviceSelectionHelper(host.Plugin.Services.Backend).SelectDevices(feeder, feeder.AssociatedLoad, infeed, out _));
        new IecSingleDeviceCreationHelper(host.Plugin.Services, host.Plugin.FeederDevicesCreatorIec)
            .CreateDevices(breaker, [breaker], feeder, feeder.AssociatedLoad, infeed, host.Graph);

        // The 3VA's 55 kA at 415 V: kept in A, and read in kA in the page's result list and the feeder list.
        Assert.Equal(55000, feeder.LoadFeederShortCircuitCurrentRating.GetDouble(Unit.Ampere));
        Assert.Contains("Icu = 55 kA", ResultList3VAHelper.Convert((Base3VAFilterResult)breaker, CultureInfo.InvariantCulture));
        Assert.Contains("Icu = 55 kA", ResultListFeederHelper.Convert(feeder, CultureInfo.InvariantCulture));
    }

    [Fact]
    public void A_chosen_hybrid_starter_is_kept_as_55_kA_and_the_result_lists_show_its_and_a_ul_rows_ratings_in_kA()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var feeder = CableDimensioningTests.NewMotorFeeder(host);
        var infeed = host.Plugin.Environments.Iec.GetInfeeds(feeder.LoadFeederGroup).Single();
        feeder.SwitchingTechnology = FeederSwitchingTechnology.Hybrid;
        var starter = Assert.Single(host.Plugin.HybridStarterHelper.SelectDevices(feeder, infeed, out _));
        // The direct-on-line page creates it for a new feeder (no station, a new load group: no slot); the host's factory
        // makes the ET 200SP station with a rack of slots and its panel temperature (its property class is the host's own).
        host.Store.PropertyInfos["TemperatureMax"] = new SizePropertyInfo(ValueWithUnit.Create(60, Unit.DegreeCentiGrade));
        host.Backend.Setup(b => b.DeviceFactory.CreateDevice(DeviceType.Et200Sp, It.IsAny<string>(), It.IsAny<IGroup>()))
            .Returns((DeviceType type, string name, IGroup group) => GraphNode.AddRack(group.CreateDevice(type.DeviceTypeId, name), 4));
        new IecDirectOnlineDeviceCreationHelper(host.Plugin.Services, host.Plugin.FeederDevicesCreatorIec)
            .CreateDevices(starter, null, feeder, feeder.AssociatedLoad, infeed, host.Graph);
        // The graph the feeders read their starter from, as the plug-in's InitWorkarounds sets it after the modules (no WPF here).
        FeederModelBase.Graph = host.Graph;
        // The type E row of the 2 hp motor at 480 V, 65 kA (its SCCR in kA), as the UL feeder page selects it.
        var row = Assert.Single(new UlBaseDOlFilter(host.Plugin.Services.Backend).SelectBestFeeder(new UlDeviceSelectorInputArgs
        {
            UlMainCircuitVoltage = UlMainCircuitVoltage.AC480, Power = 2, CurrentFlc = 3.4, CurrentFla = 3.4, ServiceFactor = 1.15,
            UlConstructionType = UlConstructionType.E, StartType = StartType.Direct, OverloadProtection = CpdOverloadProtection.InMCB,
            CoordinationType = CpdCoordinationType.CoordType1, ShortCircuitCurrentRating = 65, ConnectionType = ConnectionType.ScrewTerminal,
            ControlCircuitVoltageType = ControlSupplyVoltageType.DC, ControlCircuitVoltage = 24, Frequency = 60, TemperatureInsidePanel = 40,
        }, out _, out _));

        Assert.Equal(55000, feeder.LoadFeederShortCircuitCurrentRating.GetDouble(Unit.Ampere));
        Assert.Equal(55, feeder.InitialFeederConfiguration.LoadFeederShortCircuitCurrentRating);
        Assert.Contains("Icu = 55 kA", ResultListFeederHelper.Convert(feeder, CultureInfo.InvariantCulture));
        Assert.Contains("Icu = 55 kA", ResultListET200SPHelper.Convert(starter, CultureInfo.InvariantCulture));
        Assert.Contains("Icu = 65 kA", ResultListDeviceSelectorHelper.Convert(row, CultureInfo.InvariantCulture));
    }
}
