using System.Globalization;
using System.Linq;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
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
    public void The_result_lists_show_a_hybrid_starters_and_a_ul_rows_ratings_in_kA()
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var feeder = CableDimensioningTests.NewMotorFeeder(host);
        feeder.SwitchingTechnology = FeederSwitchingTechnology.Hybrid;
        var starter = Assert.Single(host.Plugin.HybridStarterHelper.SelectDevices(feeder, host.Plugin.Environments.Iec.GetInfeeds(feeder.LoadFeederGroup).Single(), out _));
        // The type E row of the 2 hp motor at 480 V, 65 kA (its SCCR in kA), as the UL feeder page selects it.
        var row = Assert.Single(new UlBaseDOlFilter(host.Plugin.Services.Backend).SelectBestFeeder(new UlDeviceSelectorInputArgs
        {
            UlMainCircuitVoltage = UlMainCircuitVoltage.AC480, Power = 2, CurrentFlc = 3.4, CurrentFla = 3.4, ServiceFactor = 1.15,
            UlConstructionType = UlConstructionType.E, StartType = StartType.Direct, OverloadProtection = CpdOverloadProtection.InMCB,
            CoordinationType = CpdCoordinationType.CoordType1, ShortCircuitCurrentRating = 65, ConnectionType = ConnectionType.ScrewTerminal,
            ControlCircuitVoltageType = ControlSupplyVoltageType.DC, ControlCircuitVoltage = 24, Frequency = 60, TemperatureInsidePanel = 40,
        }, out _, out _));

        Assert.Contains("Icu = 55 kA", ResultListET200SPHelper.Convert(starter, CultureInfo.InvariantCulture));
        Assert.Contains("Icu = 65 kA", ResultListDeviceSelectorHelper.Convert(row, CultureInfo.InvariantCulture));
    }
}
