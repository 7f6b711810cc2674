/*
 * Three product checks that share the ServiceLocator collection. The panel popup test builds a
 * catalog provider over the Cables stub and reads counts and maximums through the value setters.
 * The selectivity test fills a factory-built accessory model and reads the order lines it yields.
 * The repair test points the global service locator at two mocks and runs the repair action
 * returned for an old project version on a graph with two power supply devices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Data;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Panels.Model;
using Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core;
using Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Core.ArticlesActions;
using Cyravex.Talnedor.Product.SitopAccessoryConfigurator.Helper;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// The Sinumerik MC panel popup's quantities, the SITOP selectivity modules' order lines, and the repair of an old
/// project with a power supply device that lacks its power supply article.
/// </summary>
[Collection("ServiceLocator")]
public class PanelPopupAndSitopAccessoryTests
{
    [Fact]
    public void ThePanelPopupShowsStoredAccessoryCountsAndLocksOnlyOtherCablesWhileACableSetIsChosen()
    {
        // The provider takes its cable sets SET-A and SET-B and its only other cable, CABLE, from
        // the Cables stub below.
        var provider = new CatalogDataProvider(null!, null!, new Cables());

        // An accessories-only panel (no panel order number) keeps its stored counts when the popup opens again.
        var model = new PanelModel { Accessories = { new PanelAccessoryModel { Mlfb = "CABLE", Count = 3 } } };
        // GetValue returns the stored count of 3 for CABLE, even though the panel has no order
        // number of its own.
        Assert.Equal(3, new PanelValueSetter(model, provider).GetValue(Article("CABLE")));

        // A chosen cable set pins the other cables at 0; the panel and the cable sets keep their own maximum.
        var panel = Article("PANEL");
        // Only SET-A has a value of 1, which makes it the chosen cable set; every other article is
        // at 0.
        var setA = Article("SET-A", 1);
        var setB = Article("SET-B");
        var cable = Article("CABLE");
        var onScreen = new[] { panel, setA, setB, cable };
        var setter = new PanelValuesSetter(provider);
        // With SET-A chosen, only CABLE, which counts as an other cable, is capped at 0; a null
        // result means no extra cap is applied.
        Assert.Equal(0, setter.GetMax(onScreen, cable));
        Assert.Null(setter.GetMax(onScreen, setB));
        Assert.Null(setter.GetMax(onScreen, setA));
        Assert.Null(setter.GetMax(onScreen, panel));
    }

    [Fact]
    public void ASelectivityModuleWithoutCountDoesNotDropTheOrderLinesOfTheModulesAfterIt()
    {
        var factory = new SitopAccessoryConfiguratorFactory(null!);
        var model = factory.CreateRootGraph();
        // Current distribution is switched on before the selectivity modules list is filled.
        StructureHelper.GetCurrentDistributionOption(model).Value = true;
        var list = StructureHelper.GetSelectivityModulesListOption(model);
        // Two list elements are added in this order: the first gets the article SEL-A but no
        // count, the second gets SEL-B with a count of 2.
        var withoutCount = UserSelectionConfiguratorListHelper.AddNewListElement(model, list, factory.ModelInitializer);
        var withCount = UserSelectionConfiguratorListHelper.AddNewListElement(model, list, factory.ModelInitializer);
        StructureHelper.GetModuleMlfbOption(model, withoutCount).Value = "SEL-A";
        StructureHelper.GetModuleMlfbOption(model, withCount).Value = "SEL-B";
        StructureHelper.GetModuleCountOption(model, withCount).Value = 2;

        var lines = new CreateSelectivityModules().GetArticles(model).ToList();

        // SEL-B's count of 2 yields two lines of quantity 1 each, while SEL-A without a count
        // yields none and does not stop the element after it.
        Assert.Equal(new[] { Tuple.Create("SEL-B", 1), Tuple.Create("SEL-B", 1) }, lines);
    }

    [Fact]
    public void ARepairSkipsAPowerSupplyDeviceWithoutSupplyArticleAndStillRepairsTheDevicesAfterIt()
    {
        var products = new Mock<IProductService>();
        // The product service treats PSU as a power supply article; the group service puts SEL in
        // both selectivity groups and lists it as the only single-channel member.
        products.Setup(p => p.IsMemberOfArticleGroup("PSU", "PowerSupply")).Returns(true);
        var groups = new Mock<IGroupService>();
        groups.Setup(g => g.IsMemberOfGroup("SEL", It.IsIn("SelectivityModule", "SelectivityModule_SingleChannel"))).Returns(true);
        groups.Setup(g => g.GetGroupMembers("SelectivityModule_SingleChannel")).Returns(new[] { "SEL" });
        var locator = new Mock<IServiceLocator>();
        locator.Setup(l => l.GetInstance<IProductService>()).Returns(products.Object);
        locator.Setup(l => l.GetInstance<IGroupService>()).Returns(groups.Object);
        // Every GetInstance call in the repair reaches these two mocks; any other service request
        // gets Moq's default.
        ServiceLocator.SetLocatorProvider(() => locator.Object);

        var graph = new SolutionGraph();
        var project = graph.CreateProject(graph.CreateSolution("S"), "P");
        // The first device holds only the selectivity accessory and no supply article; the second
        // holds both and comes after the first.
        var withoutSupply = graph.CreateDevice(project, "Old", DeviceTypes.PowerSupplies.SitopSmart);
        graph.CreateAccessory(withoutSupply, "SEL");
        var complete = graph.CreateDevice(project, "Complete", DeviceTypes.PowerSupplies.SitopSmart);
        graph.CreateAccessory(complete, "PSU");
        graph.CreateAccessory(complete, "SEL");

        // MustRepairSolutionGraph returns the repair for the given saved version, and the
        // null-forgiving Invoke relies on one being returned.
        SitopAccessoryRepairer.MustRepairSolutionGraph(graph, "2017.1.0.0")!.Invoke();

        // The device without a supply article is left without the property, while the complete
        // device after it still receives 99.
        Assert.Null(withoutSupply.GetProperty("CurrentDistributionCount"));
        Assert.Equal(99, complete.GetProperty("CurrentDistributionCount"));
    }

    /// <summary>
    /// Test articles differ only in their order number and their shown value; all the other
    /// constructor arguments are the same for every article.
    /// </summary>
    private static PanelConfiguratorArticle Article(string mlfb, int value = 0) =>
        new(mlfb, 0, 0, 9, false) { Value = value };

    /// <summary>
    /// The stub loader behind the catalog provider lists SET-A and SET-B as cable sets and CABLE as
    /// the only other cable, matching the articles the popup test uses.
    /// </summary>
    private sealed class Cables : ICableLoader
    {
        public IEnumerable<CableSet> LoadCableSets() => new[] { new CableSet { Mlfb = "SET-A" }, new CableSet { Mlfb = "SET-B" } };

        public IEnumerable<OtherCable> LoadOtherCables() => new[] { new OtherCable { Mlfb = "CABLE" } };
    }
}
