using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.Services;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.ValueObjects;
using Cyravex.Graph;
using Cyravex.Plugin;
using System.Xml.Linq;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>
/// The 24 V network check's texts on a device: the plug-in status lists each of them, before and after the solution is
/// saved and opened again. It runs beside AutoSaveServiceTests, not at the same time: 047's serializer caches its
/// reflection per type without a lock.
/// </summary>
[Collection("ServiceLocator")]
public class Dc24VoltStatusTests
{
    [Fact]
    public void TheNetworkErrorTextsReachThePluginStatusAndSurviveSaveAndOpen()
    {
        var graph = new SolutionGraph();
        var device = graph.CreateDevice(graph.CreateProject(graph.CreateSolution("S"), "P"), "PLC", "S7_1500");
        Dc24VoltNetworkHelper.SetErrorProperties(device, [Tuple.Create("Warning", "Dc24.Overload"), Tuple.Create("Error", "Dc24.NoSupply")]);

        var rules = new Mock<IRuleViolationsInformationService>();
        rules.Setup(r => r.GetText(It.IsAny<object>())).Returns<object>(id => "text of " + ((TextId)id).Id);
        var status = new StatusCalculationService(Mock.Of<IStatusProcessor>(), graph, Mock.Of<IPluginGraphAccessorFactory>(),
            Mock.Of<ILocaleTextService>(), Mock.Of<ILocaleAppComponent>(), rules.Object);
        IEnumerable<string> Messages(Device d) => status.GetMessagesDirect(Mock.Of<IReadOnlyDeviceImplementation>(a => a.Device == d))
            .Where(m => m.ResultType == CalculationResultType.Error).Select(m => m.Message);

        Assert.Equal(["text of Dc24.NoSupply", "text of Dc24.Overload"], Messages(device));

        var opened = (ISolutionGraph)GraphXmlSerializer.Deserialize(XElement.Parse(GraphXmlSerializer.Serialize(graph).ToString()), new SolutionGraphFactory());
        Assert.Equal(["text of Dc24.NoSupply", "text of Dc24.Overload"], Messages(opened.GetIdentifiable<Device>(device.Id)));
    }
}
