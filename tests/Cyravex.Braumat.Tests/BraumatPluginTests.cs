using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ProjectDeviceProperties.Model.Strategies;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Braumat.Adapter;
using Cyravex.Talnedor.Product.Braumat.Business;
using Cyravex.Talnedor.Product.Braumat.Business.Model.Configurator;
using Cyravex.Talnedor.Product.Braumat.Business.Modules;
using Cyravex.Talnedor.Product.Braumat.Business.Rules;
using Cyravex.Talnedor.Product.Braumat.Business.Structure.Components;
using Newtonsoft.Json;
using Unity;
using Xunit;

namespace Cyravex.Braumat.Tests;

/// <summary>
/// The process-control plug-in as the shell configures it (behind the loader's signature check, see BraumatHost).
/// </summary>
public class BraumatPluginTests
{
    [Fact]
    public void Plugin_corrects_the_stored_configuration_of_a_process_control_device_after_a_transaction()
    {
        var host = new BraumatHost();
        var device = host.AddBraumatDevice();
        var area = new AreaModel { Name = "Brewhouse" };
        area.InfrastructureModel.ServerKind = ServerKind.Lean;
        area.InfrastructureModel.NumberPcus = 5;
        area.InfrastructureModel.NumberClientsSingleArea = 40;
        area.HardwareModel.Servers.Add(new ArticleModel { Mlfb = "6AG4112-3KE12-0JX1", Count = 2 });
        area.HardwareModel.Pcus.Add(new ArticleModel { Mlfb = "6ES7518-4AP00-0AB0", Count = 3 });
        // A download number (MES API IOS) in an order on DVD.
        area.SoftwareModel.SelectedOptionalMlfbs.Add("6DL5210-1JX28-2DB0");
        var model = new BraumatModel { DeliveryMode = DeliveryMode.Dvd, Areas = { area } };
        device.SetProperty(Persistence.DataKey, JsonConvert.SerializeObject(model));

        host.CompleteTransaction();

        var stored = new Persistence(device).Load();
        var storedArea = Assert.Single(stored.Areas);
        // A lean server plans exactly one PCU and one server; the single-area clients stay within the client budget.
        Assert.Equal(1, storedArea.InfrastructureModel.NumberPcus);
        Assert.Equal(32, storedArea.InfrastructureModel.NumberClientsSingleArea);
        Assert.Equal(1, storedArea.HardwareModel.Servers.Single().Count);
        Assert.Equal(1, storedArea.HardwareModel.Pcus.Single().Count);
        // The DVD number, with the SQL adapter that it requires in the area and the server software for the plant.
        Assert.Equal(["6DL5210-1JX28-2YB0", "6DL5210-1FX28-2YB0"], storedArea.SoftwareModel.SelectedOptionalMlfbs);
        Assert.Equal(["6DL5210-1KX28-2YB0", "6DL5210-1GX28-2YB0"], stored.SoftwareModel.SelectedOptionalMlfbs);
        Assert.Equal(CalculationResultType.Ok, host.Results[new TooManyPcusRule(stored).Guid].ResultType);

        // The adapter's properties strategy is in the shell's repository: software devices show prices, no main article.
        var softwareDevice = new Device("software", BraumatDeviceTypeIds.SoftwareDevice.ToString().ToUpperInvariant());
        var strategy = host.Container.Resolve<IDevicePropertiesStrategyRepository>().For(softwareDevice);
        Assert.Equal("SoftwareDevicePropertiesStrategy", strategy.GetType().Name);
        Assert.True(strategy.DisplayPrices(new SolutionGraph(), softwareDevice));
        Assert.Null(strategy.GetMainArticle(new SolutionGraph(), softwareDevice));

        // Corrected once: the next transaction finds nothing to write.
        var json = device.GetProperty(Persistence.DataKey);
        host.CompleteTransaction();
        Assert.Same(json, device.GetProperty(Persistence.DataKey));
    }

    [Fact]
    public void Process_control_device_is_created_from_the_catalog_configured_in_its_module_and_corrected()
    {
        var host = new BraumatHost();
        Assert.Single(host.Plugin.GetCatalogEntries()).OnSelected(host.Store.Project);
        var device = Assert.Single(host.Graph.GetDevices());
        var module = (PluginDeviceModule)Assert.Single(((PluginDeviceType)device.DeviceType).ProgramModules);
        Assert.Contains(module, host.Plugin.GetProgramModules());
        var configurator = (ConfiguratorViewModel)module.OnShow(device);

        // Software on DVD; a lean area with more single-area clients than the budget and no controller unit planned.
        var areaPage = configurator.Pages.OfType<AreaPage>().Single();
        areaPage.DeliveryMode.Value = areaPage.DeliveryMode.Values.Single(v => v.Id == BraumatProgramTexts.Configure.AreaPage.Area.AreaSoftware.Dvd);
        var infrastructure = configurator.CreateArea().Area.Infrastructure;
        infrastructure.ServerKindList.Value = infrastructure.ServerKindList.Values
            .Single(v => v.Id == BraumatProgramTexts.Configure.AreaPage.AreaPopup.Infrastructure.ServerKind.Lean);
        infrastructure.NumberClientsSingleArea.Value = 40;
        configurator.Save();
        host.CompleteTransaction();
        module.OnChange(configurator, null);

        var area = Assert.Single(configurator.Areas);
        Assert.Equal(32, area.Area.Infrastructure.NumberClientsSingleArea.Value);
        Assert.Equal(1, area.Area.Infrastructure.NumberPcus.Value);

        // The controller-unit catalog of a lean area offers the all-in-one IPC bundles, one at most; the first is taken.
        List<CatalogConfiguratorItem> offered = null;
        host.Choose(root =>
        {
            offered = root.GetItems().SelectMany(group => group.GetItems()).Cast<CatalogConfiguratorItem>().ToList();
            Assert.All(offered, bundle => Assert.Equal(1, bundle.Max));
            return [(offered[0], 1)];
        });
        area.SelectPcu();
        configurator.Save();
        host.CompleteTransaction();
        module.OnChange(configurator, null);

        Assert.Equal(Talnedor.Product.Braumat.Business.Mlfbs.GetAllInOneBundles.Where(id => id.StartsWith("AllInOneIPC")), offered.Select(b => b.GetSubTitle(CultureInfo.InvariantCulture)));
        area = Assert.Single(configurator.Areas);
        // An all-in-one bundle is the area's server and its controller unit.
        Assert.Equal("AllInOneIPC1507S", Assert.Single(area.Hardware.Pcus).Mlfb);
        Assert.Equal("AllInOneIPC1507S", Assert.Single(area.Hardware.Servers).Mlfb);
        Assert.Equal(CalculationResultType.Ok, host.Results[new TooManyPcusRule(configurator.Model).Guid].ResultType);
    }
}
