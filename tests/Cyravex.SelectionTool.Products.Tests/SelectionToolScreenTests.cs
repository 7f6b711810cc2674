/*
 * Three screen tests share the process-wide service locator, and the collection attribute keeps
 * them from running alongside other tests that replace it. The tag test drives the tag list's
 * move-up command directly. The limits test allocates its view model without a constructor and
 * writes only the two private fields its property reads. The accessory test installs a locator
 * provider before building the mapping worker. The private Set helper writes a private instance
 * field by name and throws if no field of that name exists.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Services;
using Cyravex.Base.Text;
using Cyravex.Base.ValueObjects.ModuleAccessories;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.States;
using Cyravex.ComponentModel;
using Cyravex.SelectionTool.Product.DeviceTag.ViewModel;
using Cyravex.SelectionTool.Product.Limits.ViewModel;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.ViewModels.Catalog;
using Cyravex.ServiceLocation;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>
/// Selection-tool screens: moving equipment tags, the limits tab's device lookup and the accessories shown for a
/// catalog entry.
/// </summary>
[Collection("ServiceLocator")]
public class SelectionToolScreenTests
{
    [Fact]
    public void MovingUpKeepsASelectedBlockAtTheTopInItsOrder()
    {
        var tags = new UnitViewModel(Mock.Of<IEquipmentIdentifierService>(), Mock.Of<IChangeTrackingService>(), Mock.Of<ITextAppComponent>());
        foreach (var name in new[] { "A", "B", "C", "D" })
        {
            // Every tag except C is selected, so the selection is A, B and D, with unselected C
            // between B and D. Guid and Identifier share the letter, which lets the assertion read
            // identifiers back.
            tags.ItemsList.Add(new EquipmentTagViewModel(new EquipmentTag { Guid = name, Identifier = name }, Mock.Of<ITextAppComponent>())
                { IsSelected = name != "C" });
        }

        // A and B already sit at the top and cannot move further, so they stay put. D moves up
        // past the unselected C, giving A, B, D, C, and the selected tags keep their relative
        // order.
        tags.MoveItemsUpCommand.Execute();

        Assert.Equal(new[] { "A", "B", "D", "C" }, tags.ItemsList.Select(t => t.Identifier).ToArray());
    }

    [Fact]
    public void TheLimitsTabFallsBackToTheSelectedStateDeviceWhenNothingIsSelected()
    {
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "PLC", "S7_1500");
        // The flag lives on the device, so the view model can only see it through whichever device
        // it resolves.
        device["ConfigurationControl"] = true;
        var stateMachine = new Mock<IStateMachineClientBusiness>();
        // The current state is a projects state with an empty list, so it offers no selection. The
        // device must then come from GetState of the devices-selected state.
        stateMachine.Setup(s => s.GetCurrentState()).Returns(new ProjectsSelectedState { Projects = new List<Project>() });
        stateMachine.Setup(s => s.GetState<DevicesSelectedState>()).Returns(new DevicesSelectedState { Device = device });

        // The constructor names 283's IPopupService (see NetworkJobTests): the view model gets only the fields read.
        var limits = (LimitsViewModel)RuntimeHelpers.GetUninitializedObject(typeof(LimitsViewModel));
        // The field names must match the view model's private fields exactly. A wrong name makes
        // GetField return null, and SetValue then throws.
        Set(limits, "_solutionGraph", graph);
        Set(limits, "_stateMachineClientBusiness", stateMachine.Object);

        // The flag set on the device reaches the property even though the current state lists no
        // projects.
        Assert.True(limits.HasConfigurationControl);
    }

    [Fact]
    public void WithoutASelectedSlotTheCatalogEntryShowsTheUnmappedAccessories()
    {
        var locator = new Mock<IServiceLocator>();
        locator.Setup(l => l.GetInstance<IProductService>()).Returns(Mock.Of<IProductService>());
        locator.Setup(l => l.GetInstance<ILocaleAppComponent>()).Returns(Mock.Of<ILocaleAppComponent>());
        // For any array of type names, the accessory type service returns an empty list.
        locator.Setup(l => l.GetInstance<IAccessoryTypeService>())
            .Returns(Mock.Of<IAccessoryTypeService>(a => a.GetAccessoriesTypes(It.IsAny<string[]>()) == new List<string>()));
        locator.Setup(l => l.GetInstance<ICommercialService>()).Returns(Mock.Of<ICommercialService>());
        // This replaces the provider for the whole process, which is why the test runs inside the
        // serialising collection.
        ServiceLocator.SetLocatorProvider(() => locator.Object);
        var worker = new InformationObjectWorker(new ConfiguratorCore(Mock.Of<ITextAppComponent>(), Mock.Of<IProductService>()));
        var selection = new AccessoriesSelectionItem("Connector", "S7_1500");
        // A count of 2 is what the mapping expands: the article number must appear twice in the
        // selection's list.
        var accessory = new InformationValueObject("6ES7-ACC", "Connector") { IdentityAccessoryMlfbsCount = 2 };

        // The collection expression passes the single accessory. ToList enumerates the result once
        // before any assertion, so both the returned entries and the selection's list are checked
        // after the mapping has run.
        var shown = worker.StartMappingAccessoryMlfbs(selection, new InformationValueObject("6ES7-MOD", "Module"), [accessory]).ToList();

        // With no slot selected, the selection receives the accessory's number once per count, so
        // a count of 2 gives two identical entries.
        Assert.Equal(new[] { "6ES7-ACC", "6ES7-ACC" }, selection.AccessoryMlfbs);
        // The shown list holds one entry for the accessory, not one per count, and that entry
        // keeps the count of 2.
        var entry = Assert.Single(shown);
        Assert.Equal("6ES7-ACC", entry.ArticleMlfb);
        Assert.Equal(2, entry.IdentityAccessoryMlfbsCount);
    }

    private static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)!.SetValue(target, value);
}
