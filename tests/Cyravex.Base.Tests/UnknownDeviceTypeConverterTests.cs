/*
 * Checks that UnknownDeviceTypeConverter restores a device's original type after Convert has run
 * twice. The product service knows only "S7_1500", so the "S7_300" device counts as unknown. If
 * the second Convert overwrote the remembered type with the placeholder, ConvertBack would not
 * return "S7_300".
 */
using Cyravex.Base.SelectionTool.Converters;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Services.Editions;
using Moq;
using Xunit;

namespace Cyravex.Base.Tests;

/// <summary>A device whose type the product service doesn't know gets the placeholder and gets its type back.</summary>
public class UnknownDeviceTypeConverterTests
{
    [Fact]
    public void ConvertingTwiceStillRestoresTheOriginalType()
    {
        var products = new Mock<IProductService>();
        // Whatever filter mode is passed, only "S7_1500" is known.
        products.Setup(p => p.GetAllDeviceTypeIds(It.IsAny<EditionsFilterMode>())).Returns(["S7_1500"]);
        var converter = new UnknownDeviceTypeConverter(products.Object, Mock.Of<IEditionsService>());
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "Old", "S7_300");

        converter.Convert(graph);
        // By now the device already holds the placeholder, and this second call must leave the
        // remembered "S7_300" alone.
        converter.Convert(graph);
        converter.ConvertBack(graph);

        Assert.Equal("S7_300", device.DeviceTypeId);
    }
}
