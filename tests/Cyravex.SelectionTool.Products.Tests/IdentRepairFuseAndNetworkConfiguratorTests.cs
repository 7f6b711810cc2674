using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Product.Dalrilin.MainCircuit;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.NetworkConfigurator.Dc24VoltDetails.ViewModels;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Popups;
using Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.AdditionalInformation.Properties;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

[Collection("ServiceLocator")]
public class IdentRepairFuseAndNetworkConfiguratorTests
{
    private const string AntennaCount = "RfidConfigurator.TransponderAndReaderPage.AntennaCount";
    private const string ReaderCommunicationType = "RfidConfigurator.CommunicationPage.ReaderCommunicationType";

    /// <summary>
    /// A file whose RFID selections already hold the new keys needs no repair, so the repairer gives no action.
    /// </summary>
    [Fact]
    public void AnIdentFileWithCurrentKeysNeedsNoRepair()
    {
        var graph = CreateIdentGraph((AntennaCount, "2"), (ReaderCommunicationType, "Other"), ("RfidConfigurator.PropertiesPage.System", "RF200"));

        Assert.Null(IdentConfiguratorRepairer.MustRepairSolutionGraph(graph, "1.0"));
    }

    /// <summary>
    /// An old file misses the new keys and holds an old one: the repair adds the new keys and removes the old key.
    /// </summary>
    [Fact]
    public void RepairingAnOldIdentFileKeepsTheAddedKeysWhileRemovingTheOldOne()
    {
        const string oldKey = "RfidConfigurator.CommunicationPage.CommunicationType";
        var graph = CreateIdentGraph((oldKey, "Module"), ("RfidConfigurator.PropertiesPage.System", "RF200"));

        var repair = IdentConfiguratorRepairer.MustRepairSolutionGraph(graph, "1.0");
        Assert.NotNull(repair);
        repair();

        var keys = UserSelectionPersistenceHelper.GetUserSelections(graph.GetIdentifiables<Device>().Single(), null).Select(pair => pair.Key).ToList();
        Assert.Contains(AntennaCount, keys);
        Assert.Contains(ReaderCommunicationType, keys);
        Assert.DoesNotContain(oldKey, keys);
    }

    /// <summary>
    /// A stored fuse rating is written with a decimal point; a comma locale reads it as the same rating.
    /// </summary>
    [Fact]
    public void AStoredFuseRatingReadsTheSameOnACommaLocale()
    {
        var previous = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var group = Mock.Of<IReadOnlyGroup>(g => g.GetProperty("ProtectionGg") == "63.5");

            var fuses = new MainCircuitEnvironment(Mock.Of<ISolutionGraph>()).GetFeederProtectionFuses(group);

            Assert.Equal(63.5, fuses.Gg);
        }
        finally
        {
            CultureInfo.CurrentCulture = previous;
        }
    }

    /// <summary>
    /// Switching the load-current override on stores it on the module, also when the rounded sum is 0.
    /// </summary>
    [Fact]
    public void SwitchingTheLoadCurrentOverrideOnStoresItOnTheModule()
    {
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "ET 200SP", "ET200_SP");
        var module = graph.CreateModule(device, "6ES7131-6BF00-0BA0");
        var sum = new ModifiedLoadCurrentSumViewModel(Mock.Of<IDc24VoltCalculationService>(), Mock.Of<ILocaleAppComponent>(), graph, module);

        sum.HasModified = true;

        Assert.Equal("0", module.GetProperty("ModifiedL2Sum"));
    }

    /// <summary>
    /// Blanking the load or peak current of a row without an article marks the value as not correct.
    /// </summary>
    [Fact]
    public void BlankingTheCurrentsOfARowWithoutAnArticleMarksThemNotCorrect()
    {
        var data = new ArticleNetworkData(Mock.Of<ILocaleAppComponent>(l => l.CurrentCulture == CultureInfo.InvariantCulture))
        {
            IsConsumptionEditable = true,
            IsConsumptionMaxEditable = true,
            LoadCurrent = "1",
            PeakCurrent = "2",
        };

        data.LoadCurrent = "";
        Assert.False(data.IsValueCorrect);
        data.LoadCurrent = "1";
        data.PeakCurrent = " ";
        Assert.False(data.IsValueCorrect);
    }

    /// <summary>
    /// The SIPLUS folder of a power supply type lists the SIPLUS articles of that type.
    /// </summary>
    [Fact]
    public void TheSiplusFolderOfAPowerSupplyTypeListsItsSiplusArticles()
    {
        ServiceLocator.SetLocatorProvider(() => new Mock<IServiceLocator> { DefaultValue = DefaultValue.Mock }.Object);
        var products = new Mock<IProductService>();
        products.Setup(p => p.GetArticlesForDeviceType("SitopPsu")).Returns(new[] { "6EP1333-2BA20", "6AG1333-2BA20" });
        products.Setup(p => p.IsMemberOfArticleGroup("6AG1333-2BA20", "Siplus")).Returns(true);
        var root = new CatalogItem("SitopPsu", "SITOP", null, "Folder", null);
        var available = new[] { "6EP1333-2BA20", "6AG1333-2BA20" };

        var children = new PowerSupplyCatalogItemViewModel(root, available, products.Object, CultureInfo.InvariantCulture).Children;

        var siplusFolder = children.Single(child => child.CatalogItem.Id == "SIPLUS");
        Assert.Equal(new[] { "6AG1333-2BA20" }, siplusFolder.Children.Select(child => child.CatalogItem.Id));
    }

    private static SolutionGraph CreateIdentGraph(params (string Key, string Value)[] selections)
    {
        ServiceLocator.SetLocatorProvider(() => Mock.Of<IServiceLocator>(l => l.GetInstance<IProductService>() == Mock.Of<IProductService>()));
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "RFID", DeviceTypes.IdentificationSystems.RfidSystems);
        device.SetProperty("UserSelections", UserSelectionPersistenceHelper.GetFormattedUserSelections(
            selections.Select(s => new KeyValuePair<string, string>(s.Key, s.Value))));
        return graph;
    }
}
