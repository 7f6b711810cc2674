/*
 * Builds an IEC and a UL main circuit in an InMemoryGraph, using the real environment, data
 * providers, repositories and creators. The assertions check the groups and properties these
 * write. Fakes that switch on names supply the infeed, feeder and (for UL) load defaults, and
 * every other IMainCircuitDefaults property comes from a deep fake. Order matters: register the
 * group types, build the environment, build the creator and helper on it, call Initialize, and
 * only then create the infeed and two load feeders. The tests then check each group's kind,
 * settings, load, feeder and link back to its load feeder group.
 */
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CableDimensioning.Common.Ul;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.DataProvider;
using Siemens.Dalrilin.CPD.Product.MainCircuit;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederBase;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeeder;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederUl;
using Siemens.Dalrilin.CPD.Product.Objects.FeederUl;
using Xunit;

namespace Dalrilin.CPD.Designer.Tests;

/// <summary>
/// Designing an IEC main circuit: an infeed with its settings, then two load feeders, each with its electrical
/// load and its feeder (controls group), built by the designer's own creators in the project graph.
/// </summary>
public class MainCircuitDesignTests
{
    /// <summary>The group types as the plug-in registers them (the plug-in sets them when it starts).</summary>
    private sealed class GroupTypes : CpdGroupTypes
    {
        /// <summary>
        /// Sets the static group types on the CpdGroupTypes base, so the IsXxxGroup checks have
        /// types to compare with. Each test calls it again and replaces them with new instances.
        /// </summary>
        public static void Register()
        {
            InfeedIec = new InfeedIecExtensibleGroupType(null, null);
            LoadFeederIec = new LoadFeederIecExtensibleGroupType(null);
            FeederConfigIec = new FeederConfigIecExtensibleGroupType(null, null);
            MainSwitchConfig = new MainSwitchConfigGroupType(null, null);
            InfeedUl = new InfeedUlExtensibleGroupType(null, null);
            LoadFeederUl = new LoadFeederUlExtensibleGroupType(null);
            FeederConfigUl = new FeederConfigUlExtensibleGroupType(null, null);
        }
    }

    [Fact]
    public void An_iec_infeed_with_main_switch_and_two_load_feeders_gets_settings_loads_and_feeders()
    {
        GroupTypes.Register();
        var (graph, store) = InMemoryGraph.Create();
        // Counter captured by the name service so every created name is unique: the second
        // argument followed by a running number, so a second argument X gives X1, then X2.
        var names = 0;
        var nameService = Fake<INameService>.Of((name, args) => name == "CreateName" ? $"{args[1]}{++names}" : null);
        // The host's global defaults as the program's settings write them: a TN-S net of 400 V, 50 Hz, 50 kA.
        var infeedDefaults = Fake<IInfeedDefaultsIec>.Of((name, _) => name switch
        {
            "get_SystemConfiguration" => IecSystemConfiguration.TN_S,
            "get_NominalVoltage" => ValueWithUnit.Create(400, Unit.Volt),
            "get_Frequency" => ValueWithUnit.Create(50, Unit.Hertz),
            "get_MaximumShortCircuitCurrentRating" => ValueWithUnit.Create(50000, Unit.Ampere),
            _ => null
        });
        // Feeders: fused, direct start, thermal overload relay class 10, coordination type 2, 24 V DC control voltage.
        var feederDefaults = Fake<IFeederDefaultsIec>.Of((name, _) => name switch
        {
            "get_ProtectionType" => ProtectionType.Fused,
            "get_OverloadClass" => OverloadClass.Class10,
            "get_ConnectionType" => Cyravex.Plugin.Product.LoadFeeder.ConnectionType.ScrewCopperConductor,
            "get_CoordinationType" => Cyravex.Plugin.Product.LoadFeeder.CoordinationType.CoordType2,
            "get_OverloadProtection" => OverloadProtection.ThermalOverloadRelay,
            "get_StartType" => StartType.Direct,
            "get_ControlCircuitVoltage" => Siemens.Dalrilin.CPD.ValueWithUnitExtensions.AsVoltage(ValueWithUnit.Create(24, Unit.Volt), Cyravex.Plugin.Product.LoadFeeder.VoltageType.Dc),
            "get_TemperatureInside" => ValueWithUnit.Create(35, Unit.DegreeCentiGrade),
            "get_NoOfLoadsInDuct" => ValueWithUnit.Create(1, Unit.Number),
            _ => null
        });
        // The deep fake supplies every defaults property the test does not set, so those
        // properties return objects rather than null.
        var otherDefaults = DeepFake.Of<IMainCircuitDefaults>();
        var defaults = Fake<IMainCircuitDefaults>.Of((name, _) => name switch
        {
            "get_InfeedDefaultsIec" => infeedDefaults,
            "get_FeederDefaultsIec" => feederDefaults,
            _ => typeof(IMainCircuitDefaults).GetProperty(name[4..])!.GetValue(otherDefaults)
        });
        // The environment is given the in-memory graph, and later lookups of infeeds, loads and
        // feeders go through it.
        var environment = new CpdMainCircuitEnvironmentIec(defaults, Fake<IStatusCalculationService>.Of(), graph, Fake<IPluginCommandFactory>.Of());
        var loads = new LoadDataProviderIec(environment);
        // The creator uses the load provider and the counting name service; the navigation,
        // statistics and device factory fakes return null for everything.
        ILoadFeederGroupCreator<IEC> creator = new LoadFeederIecGroupCreator(loads, environment, nameService,
            Fake<INavigationService>.Of(), Fake<ICpdStatistics>.Of(), Fake<IDeviceFactory>.Of());
        var backend = Fake<ICpdBackendServiceContainer>.Of((name, _) => name == "get_NameService" ? nameService : null);
        var services = Fake<ICpdServiceContainer>.Of((name, _) => name == "get_Backend" ? backend : null);
        // The main switch repository reaches the name service only through the container's
        // Backend; every other member of both containers returns null.
        var mainSwitches = new MainSwitchIecRepository(services);
        var infeedHelper = new InfeedIecHelper(environment, Fake<IPluginCommandFactory>.Of(), Fake<IStatusCalculationService>.Of(),
            Fake<ICpdStatistics>.Of(), creator, mainSwitches, nameService, Fake<IPluginPopupService>.Of(),
            Fake<IHybridStarterHelper>.Of(), Fake<ITextProvider>.Of(), Fake<ILoadGroupCbIecRepository>.Of(), Fake<ICpdServiceContainer>.Of(),
            Fake<IAddFeederDialogService>.Of(), Fake<ISinamicsLoadHelper>.Of());
        // The helper, the creator and the load provider are built from the environment, so the
        // environment can receive them only afterwards. This call must come before any group is
        // created.
        environment.Initialize(infeedHelper, loads, new FeederIecRepository(defaults, loads));

        // The IEC infeed is created through the helper, which also adds the main switch group
        // checked below.
        var infeed = infeedHelper.CreateNewInfeed(graph, store.Project, "test");
        var infeedGroup = infeed.Group;
        foreach (var _ in Enumerable.Range(0, 2))
        {
            // Each call adds one load feeder with a directly switched motor load under the infeed
            // group.
            creator.CreateNewLoadFeeder(new CreateLoadFeederGroupInfo(infeedGroup) { ElectricalLoadType = CpdElectricalLoadType.MotorDirectlySwitched }, graph);
        }

        Assert.True(IEC.IsInfeedIecGroup(infeedGroup));
        Assert.NotNull(infeedGroup.GetProperty(Constants.InfeedSettingsPropertyId));
        Assert.Single(infeedGroup.GetGroups(), MainSwitchConfigGroupType.IsMainSwitchGroup);
        Assert.NotNull(mainSwitches.GetMainSwitch(infeedGroup));
        var loadFeederGroups = infeedGroup.GetGroups().Where(IEC.IsLoadFeederIecGroup).ToList();
        Assert.Equal(2, loadFeederGroups.Count);
        // The infeed stores its navigation order as the load feeder ids joined by semicolons, in
        // group order; ids a and b give "a;b".
        Assert.Equal(string.Join(";", loadFeederGroups.Select(g => g.Id)), infeedGroup.GetProperty(Constants.NavigationSortingKey));
        foreach (var loadFeederGroup in loadFeederGroups)
        {
            var load = Assert.Single(environment.GetElectricalLoads(loadFeederGroup));
            Assert.Equal(CpdElectricalLoadType.MotorDirectlySwitched, load.LoadType);
            var feeder = Assert.Single(environment.GetFeeders(loadFeederGroup));
            // Each feeder's controls group links back to its load feeder group through the
            // LoadFeederGroupIdKey property.
            Assert.Equal(loadFeederGroup.Id, feeder.ControlDevicesGroup.GetProperty(Constants.LoadFeederGroupIdKey));
        }

        // A search of the whole graph finds exactly the two feeders, so none were created twice or
        // missed.
        Assert.Equal(2, environment.GetFeeders(graph).Count());
    }

    [Fact]
    public void An_ul_infeed_with_two_load_feeders_gets_settings_loads_and_feeders()
    {
        GroupTypes.Register();
        var (graph, store) = InMemoryGraph.Create();
        var names = 0;
        // Same counting name service as in the IEC test, so names stay unique within this test.
        var nameService = Fake<INameService>.Of((name, args) => name == "CreateName" ? $"{args[1]}{++names}" : null);
        // The host's UL defaults as the program's settings write them: 480Y/277 V, 60 Hz, grounded wye, 65 kA; feeders direct
        // started with a thermal relay.
        var infeedDefaults = Fake<IInfeedDefaultsUl>.Of((name, _) => name switch
        {
            "get_SystemConfiguration" => SystemConfigurationUl.GroundedWye,
            "get_NominalVoltage" => MainCircuitVoltageUl.AC480Y_277,
            "get_Frequency" => ValueWithUnit.Create(60, Unit.Hertz),
            "get_MaximumShortCircuitCurrentRating" => ValueWithUnit.Create(65000, Unit.Ampere),
            _ => null
        });
        // The UL feeder defaults carry a construction type but no protection type or overload
        // class, and use coordination type 1.
        var feederDefaults = Fake<IFeederDefaultsUl>.Of((name, _) => name switch
        {
            "get_ConnectionType" => Cyravex.Plugin.Product.LoadFeeder.ConnectionType.ScrewCopperConductor,
            "get_ConstructionType" => ConstructionTypeUl.Type1SD,
            "get_CoordinationType" => Cyravex.Plugin.Product.LoadFeeder.CoordinationType.CoordType1,
            "get_OverloadProtection" => OverloadProtection.ThermalOverloadRelay,
            "get_StartType" => StartType.Direct,
            "get_ControlCircuitVoltage" => Siemens.Dalrilin.CPD.ValueWithUnitExtensions.AsVoltage(ValueWithUnit.Create(24, Unit.Volt), Cyravex.Plugin.Product.LoadFeeder.VoltageType.Dc),
            "get_TemperatureInside" => ValueWithUnit.Create(40, Unit.DegreeCentiGrade),
            "get_NoOfLoadsInDuct" => ValueWithUnit.Create(1, Unit.Number),
            _ => null
        });
        // The UL load defaults cover the cable side: length, minimum cross-section, outside
        // temperature, loads per duct and terminal temperature.
        var loadDefaults = Fake<ILoadDefaultsUl>.Of((name, _) => name switch
        {
            "get_CableLength" => ValueWithUnit.Create(50, Unit.Meter),
            "get_MinimumCableCrossSectionOutside" => CrossSectionUl._10,
            "get_TemperatureOutside" => ValueWithUnit.Create(30, Unit.DegreeCentiGrade),
            "get_NoOfLoadsInDuct" => ValueWithUnit.Create(1, Unit.Number),
            "get_MaximumTerminalTemperature" => ValueWithUnit.Create(75, Unit.DegreeCentiGrade),
            _ => null
        });
        var otherDefaults = DeepFake.Of<IMainCircuitDefaults>();
        // Same fallback as in the IEC test, with the UL infeed, load and feeder defaults
        // overridden.
        var defaults = Fake<IMainCircuitDefaults>.Of((name, _) => name switch
        {
            "get_InfeedDefaultsUl" => infeedDefaults,
            "get_LoadDefaultsUl" => loadDefaults,
            "get_FeederDefaultsUl" => feederDefaults,
            _ => typeof(IMainCircuitDefaults).GetProperty(name[4..])!.GetValue(otherDefaults)
        });
        var environment = new CpdMainCircuitEnvironmentUl(defaults, Fake<IStatusCalculationService>.Of(), graph, Fake<IPluginCommandFactory>.Of());
        var loads = new LoadDataProviderUl(environment);
        ILoadFeederGroupCreator<UL> creator = new LoadFeederUlGroupCreator(loads, environment, nameService, Fake<INavigationService>.Of(), Fake<ICpdStatistics>.Of());
        var infeedHelper = new InfeedUlHelper(Fake<IPluginCommandFactory>.Of(), environment, Fake<IStatusCalculationService>.Of(), Fake<ICpdStatistics>.Of(),
            creator, Fake<IMainSwitchUlRepository>.Of(), nameService, Fake<IAddFeederDialogService>.Of());
        // Same ordering rule as in the IEC test: Initialize runs after the helper and creator
        // exist and before any group is created.
        environment.Initialize(infeedHelper, loads, new FeederUlRepository(defaults, loads));

        // Unlike in the IEC test, the creator makes the UL infeed directly, with the project as
        // its parent.
        var infeedGroup = creator.CreateNewInfeed(new CreateLoadFeederGroupInfo(store.Project), graph);
        foreach (var _ in Enumerable.Range(0, 2))
        {
            creator.CreateNewLoadFeeder(new CreateLoadFeederGroupInfo(infeedGroup), graph);
        }

        Assert.True(UL.IsInfeedUlGroup(infeedGroup));
        var net = infeedHelper.GetInfeedSettings(infeedGroup).ElectricalNet;
        // GroundedWye and AC480Y_277 from the defaults must come back in the net settings as the
        // UlSystemConfiguration and UlMainCircuitVoltage values, so this checks the mapping
        // between the two enum sets.
        Assert.Equal((UlSystemConfiguration.SolidlyGroundedWye, UlMainCircuitVoltage.AC480Y_277), (net.SystemConfiguration, net.NominalVoltage));
        var loadFeederGroups = infeedGroup.GetGroups().Where(UL.IsLoadFeederUlGroup).ToList();
        Assert.Equal(2, loadFeederGroups.Count);
        foreach (var loadFeederGroup in loadFeederGroups)
        {
            Assert.Single(environment.GetElectricalLoads(loadFeederGroup));
            var feeder = Assert.Single(environment.GetFeeders(loadFeederGroup));
            // As in the IEC test, each feeder's controls group points back to its load feeder
            // group.
            Assert.Equal(loadFeederGroup.Id, feeder.ControlDevicesGroup.GetProperty(Constants.LoadFeederGroupIdKey));
        }
    }
}
