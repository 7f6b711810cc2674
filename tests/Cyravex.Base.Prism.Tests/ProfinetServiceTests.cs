using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>The PROFINET rules of the shell when no plug-in decides for the device.</summary>
public class ProfinetServiceTests
{
    /// <summary>An S7-1500 station may be an I/O device only while it is not set up for high availability.</summary>
    [Fact]
    public void AnS71500StationIsNoIoDeviceOnceItIsHighlyAvailable()
    {
        var graph = new SolutionGraph();
        var station = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "PLC", "S7_1500");
        var service = new ProfinetService(Mock.Of<IProductService>(), Mock.Of<IPluginRepository>(), Mock.Of<IPluginGraphAccessorFactory>());

        Assert.True(service.CanBeIoDevice(station, null));

        station.SetProperty("HighAvailabilityAndRedundancy", "True");
        Assert.False(service.CanBeIoDevice(station, null));
    }
}
