/*
 * For both device type ids, the factory builds the root graph and every triggered action runs
 * once. The test then picks a type, reruns the last action and checks the articles offered.
 * Products, groups and module applications come only from the mocks placed in the Locator.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Core;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>The runtime options configurator: the types it offers and the articles it lists for the chosen type.</summary>
[Collection("ServiceLocator")]
public class RuntimeOptionsTests
{
    [Theory]
    [InlineData("RuntimeOptionsCPU")]
    [InlineData("RuntimeOptions")]
    public void AnOfferedTypeListsEveryRuntimeArticleOfThatType(string deviceTypeId)
    {
        var products = new Mock<IProductService>();
        // A belongs to Basic and Comfort, B only to Comfort, so the offered types are exactly
        // those two.
        products.Setup(p => p.GetDeviceTypeIdsForArticle("A", EditionsFilterMode.None)).Returns(["Basic", "Comfort"]);
        products.Setup(p => p.GetDeviceTypeIdsForArticle("B", EditionsFilterMode.None)).Returns(["Comfort"]);
        var groups = new Mock<IGroupService>();
        // It.IsIn matches either group name, and both return A and B.
        groups.Setup(g => g.GetGroupMembers(It.IsIn("RuntimeOptions", "Panel"))).Returns(["A", "B"]);
        var modules = Mock.Of<IProductApplicationService>(m => m.GetModules(It.IsAny<string>(), false) == new[] { "RuntimeOptions" });
        Locator.Install(new Dictionary<Type, object>
        {
            [typeof(IProductService)] = products.Object,
            [typeof(IGroupService)] = groups.Object,
            [typeof(IProductApplicationService)] = modules
        });
        // Every other argument is null, so the path tested here must not touch them.
        var factory = new RuntimeOptionFactory(new ModelInitializer(), null!, SolutionFactory.CreateDevice("Runtime", deviceTypeId), null!, null!, products.Object, null!, null!);
        var model = factory.CreateRootGraph();
        var actions = factory.TriggeredActions.ToList();
        actions.ForEach(action => action.Execute(model, []));

        var typeOption = deviceTypeId == "RuntimeOptions" ? StructureHelper.GetPanelTypeOption(model) : StructureHelper.GetControlDeviceTypeOption(model);
        Assert.Equal(new[] { "Basic", "Comfort" }, typeOption.AvailableValues);
        typeOption.Value = "Comfort";
        // Only the last action runs again, after the type has changed. Both A and B carry Comfort,
        // so both are listed.
        actions.Last().Execute(model, []);

        var articleOption = deviceTypeId == "RuntimeOptions" ? StructureHelper.GetPanelMlfbOption(model) : StructureHelper.GetCpuMlfbOption(model);
        Assert.Equal(new[] { "A", "B" }, articleOption.AvailableValues);
    }
}
