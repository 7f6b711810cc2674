using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.CPD.DeviceSelection;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.DeviceSelectionHelpers;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.ViewModels;
using Xunit;

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// The IEC load page of a new motor feeder and the link module that the accessories page offers, on the pieces that the configured
/// plug-in joined (<see cref="DesignerHost" />).
/// </summary>
public class LoadPageAndAccessoriesTests
{
    [Fact]
    public void The_iec_load_page_lists_the_iec_load_types()
    {
        var host = new DesignerHost();
        var feeder = CableDimensioningTests.NewMotorFeeder(host);

        // As the IEC load page creates its editor for a directly switched motor (ElectricalLoadIecConfigureViewModel).
        var page = new DirectOnlineLoadIecConfigViewModel(new ElectricalLoadIecViewModelArgs
        {
            ElectricalLoad = (ElectricalLoadIecModel)host.Plugin.Environments.Iec.GetElectricalLoads(feeder.LoadFeederGroup).Single(),
            LoadDevice = host.Graph.GetDevices().Single(new AllStandards().IsElectricalLoadDevice), Services = host.Plugin.Services,
            CpdService = host.Plugin.CpdService, LoadDataProvider = host.Plugin.LoadDataProviderIec, InfeedHelper = host.Plugin.InfeedHelperIec,
            MainCircuitEnvironmentIec = host.Plugin.Environments.Iec,
        });

        // The host enables no feature flag: the IEC types offered without one.
        Assert.Equal([CpdElectricalLoadType.MotorDirectlySwitched, CpdElectricalLoadType.MotorSoftStarted, CpdElectricalLoadType.UserDefinedLoad],
            page.AvailableLoadTypeViewModels.Select(option => option.LoadType));
    }

    [Theory]
    [InlineData(ProtectionType.MotorProtectiveCircuitBreaker)]
    [InlineData(ProtectionType.CircuitBreakerAndOverloadRelay)]
    public void A_feeder_under_a_breaker_choice_of_the_direct_on_line_page_gets_its_link_module_from_the_table_row(ProtectionType protection)
    {
        DeviceSelectionTests.WritePmdDatabase();
        var host = new DesignerHost(new DeviceSelectionTests.Catalogue());
        var feeder = CableDimensioningTests.NewMotorFeeder(host);
        // As the feeder page's protection choice stores it, then selects and equips the feeder.
        feeder.ProtectionType = protection;
        host.Plugin.Environments.Iec.SaveFeeder(feeder, host.Graph);
        var infeed = host.Plugin.Environments.Iec.GetInfeeds(feeder.LoadFeederGroup).Single();
        var selection = Assert.Single(new IecDirectOnlineClassicControlsDeviceSelectionHelper(host.Plugin.Services.Backend,
            new IecBaseDOlFilter(host.Plugin.Services.Backend)).SelectDevices(feeder, feeder.AssociatedLoad, infeed, out _));
        host.Plugin.FeederDevicesCreatorIec.CreateDevices(feeder, infeed, selection, host.Graph);
        feeder = host.Plugin.Environments.Iec.GetFeeders(host.Graph).Single();
        // The plug-in's link module creator, its association table holding one row (the shipped table is header only,
        // README): the link module of the feeder's breaker and contactor for direct start.
        var creator = ((IAccessoriesCreators)typeof(CpdDesktopPlugin).GetField("m_AccessoriesCreators", BindingFlags.NonPublic | BindingFlags.Instance)!
            .GetValue(host.Plugin)!).LinkModuleCreator;
        typeof(LinkModuleCreator).GetField("m_LinkModulesAssociatons", BindingFlags.NonPublic | BindingFlags.Instance)!.SetValue(creator,
            new Lazy<IReadOnlyList<LinkModulesAssociation>>(() => [new LinkModulesAssociation
            {
                CircuitBreaker = "^3RV2021-4", Contactor = "^3RT2015-1", LinkModule = "3RA2921-1AA00", LinkModuleAccessory = "",
                SupportedStartTypes = [StartType.Direct], MaxCurrent = "",
            }]));

        // As the accessories page offers it (AccessoriesConfigureViewModel.IsLinkModulePossible) and adds it: the row of the
        // feeder's devices is found and its link module goes into the breaker's accessories container.
        Assert.True(creator.AreAccessoriesPossible(new FeederCommonModel(feeder)));
        var created = creator.CreateAccessories(new FeederCommonModel(feeder), host.Graph);

        Assert.Equal(protection, feeder.ProtectionType);
        Assert.Equal("3RA2921-1AA00", Assert.Single(created.CreatedArticles).Mlfb);
    }
}
