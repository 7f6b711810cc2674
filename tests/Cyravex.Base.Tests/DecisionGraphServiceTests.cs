using Cyravex.Base.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Moq;
using Xunit;

namespace Cyravex.Base.Tests;

/// <summary>
/// The decision graph service builds a family's decision graph through the product service and presets its options
/// from the filter settings stored for that family: an option is found by its selection type id.
/// </summary>
[Collection("ServiceLocator")]
public class DecisionGraphServiceTests
{
    [Fact]
    public void AFamilysGraphIsPresetFromTheFilterSettingsStoredForIt()
    {
        var graph = new DecisionGraph(null);
        var failsafe = new BooleanOption("Failsafe", string.Empty, string.Empty);
        var motion = new BooleanOption("MotionEnabled", string.Empty, string.Empty);
        graph.AddNode(failsafe);
        graph.AddNode(motion);
        var productService = new Mock<IProductService>();
        productService.Setup(p => p.CreateDecisionGraph(It.IsAny<DeviceFamily>())).Returns(graph);
        var locator = new Mock<IServiceLocator>();
        locator.Setup(l => l.GetInstance<IProductService>()).Returns(productService.Object);
        ServiceLocator.SetLocatorProvider(() => locator.Object);

        var family = new DeviceFamily("ET200SP");
        var service = new DecisionGraphService();
        service.FilterSettings[family.Id] = new Dictionary<string, object> { ["Failsafe"] = bool.TrueString, ["Unknown"] = bool.TrueString };

        Assert.Same(graph, service.CreateDecisionGraph(family, service.FilterSettings));
        Assert.Equal(bool.TrueString, failsafe.Value);
        Assert.Null(motion.Value);
    }
}
