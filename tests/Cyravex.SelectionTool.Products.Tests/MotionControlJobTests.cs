using System.Collections.Generic;
using System.Linq;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Plugin;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Product.Sinumerik.Rules;
using Moq;
using Xunit;

namespace Cyravex.SelectionTool.Products.Tests;

/// <summary>The motion-control configurator: the Sinumerik rules check a controller's configuration against its limits.</summary>
public class MotionControlJobTests
{
    private const string Ppu = "6FC5370-6AA30-0AA0";

    /// <summary>
    /// A SINUMERIK 808D ADVANCED takes as many axes as its PPU allows; one axis more and the rules report the maximum of
    /// axes as exceeded for that device.
    /// </summary>
    [Fact]
    public void TheRulesFlagAnAxisBeyondThePpusMaximum()
    {
        var productService = new Mock<IProductService>();
        productService.Setup(p => p.GetArticleGroupMembers("Sinumerik808DAdvanced", EditionsFilterMode.Use, It.IsAny<string[]>()))
                      .Returns(new[] { Ppu });
        productService.Setup(p => p.GetPropertyValueById(Ppu, "MaximumAxisCount", false)).Returns(ValueWithUnit.Create(4, Unit.Number));
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "CNC", "Sinumerik808DAdvanced");
        graph.CreateAccessory(device, Ppu);
        device.SetProperty("Filter.MainAxes", "1");
        device.SetProperty("NcFeedAxes", "3");
        var factory = new RuleFactory(productService.Object, Mock.Of<IMotionControlAccessorProvider>());

        List<IResult> Results() => factory.Rules(graph).SelectMany(rule => rule.Execute()).ToList();

        Assert.Empty(Results());

        device.SetProperty("NcPositionAxes", "1");

        var result = Assert.Single(Results());
        Assert.Same(device, result.AssociatedObject.Identifiable);
        Assert.Equal("MaximumAxes", result.GetType().GetProperty("Kind")!.GetValue(result)!.ToString());
    }
}
