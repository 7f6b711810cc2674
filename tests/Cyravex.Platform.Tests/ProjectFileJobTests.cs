/*
 * Round-trips a solution graph through the .tia project file format and opens an industry
 * configuration XML into a solution graph. Both tests that open a solution start from the graph
 * that CloudJobTests.CreateGraph builds, so the expected names ("Plant", "PLC_1", "S7_1500", the
 * rack article) are the values put into that graph. The .tia test writes to a temporary file and
 * deletes it in finally. The industry configuration tests build their XML in memory: a root, a
 * caller element that carries the action, and a business element whose private child wraps the
 * saveData.
 */
using System.Xml.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Serialization;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.File;
using Cyravex.SelectionTool.Platform.Siemens.IndustryConfiguration;
using Moq;
using Xunit;
using ActionTypes = Cyravex.Base.SelectionTool.Services.IndustryConfigurationValues.Caller.AttributeValues.ActionTypes;

namespace Cyravex.Platform.Tests;

/// <summary>
/// Project files: a solution saved as a .tia file and opened again, and an industry configuration (the XML that the
/// mall hands back, with the solution in its saveData) opened into a solution.
/// </summary>
public class ProjectFileJobTests
{
    [Fact]
    public void ASolutionIsSavedAsATiaFileAndOpenedAgain()
    {
        var graph = CloudJobTests.CreateGraph();
        // A new GUID in "N" format (32 hex digits, no hyphens) gives each run its own file name,
        // so repeated or parallel runs never share a file.
        var path = Path.Combine(Path.GetTempPath(), $"project-{Guid.NewGuid():N}.tia");
        try
        {
            var factory = new TiaFileSerializerFactory();
            // Construct with a graph gives a serializer that writes that graph; Construct with no
            // argument, below, gives an empty one that Deserialize fills from the file.
            factory.Construct(graph).Serialize(path);

            var opened = factory.Construct();
            opened.Deserialize(path);

            // The root element of the written file must carry Type="Solution"; the refusal test
            // below shows that a root with any other Type is rejected.
            Assert.Equal("Solution", XElement.Load(path).Attribute("Type")?.Value);
            Assert.Equal("Plant", opened.SolutionGraph.GetSolution().Name);
            var device = Assert.Single(opened.SolutionGraph.GetDevices());
            Assert.Equal("S7_1500", device.DeviceTypeId);
            Assert.Equal("6ES7590-1AB60-0AA0", Assert.Single(opened.SolutionGraph.GetRacks(device)).Mlfb);
            // Opening a file also yields a structured context container alongside the graph.
            Assert.NotNull(opened.StructuredContextContainer);
        }
        finally
        {
            System.IO.File.Delete(path);
        }
    }

    [Fact]
    public void AFileThatHoldsNoSolutionIsRefused()
    {
        var opened = new TiaFileSerializerFactory().Construct();

        // The XElement overload is called directly, so no file is needed: a root whose Type is
        // "Library" is not a solution and must raise TiaFileSerializerException.
        Assert.Throws<TiaFileSerializerException>(() => opened.Deserialize(new XElement("graph", new XAttribute("Type", "Library"))));
    }

    [Fact]
    public void AnIndustryConfigurationOpensIntoItsSolution()
    {
        var graph = CloudJobTests.CreateGraph();

        // SaveDataElement turns the graph into the saveData element, and Deserialze returns the
        // solution graph while handing back the caller element's attributes through the out
        // parameter.
        var opened = CreateService().Deserialze(CreateIndustryConfiguration(new SaveDataElement(graph).ToXElement()), out var callerAttributes);

        // The caller element was built with ActionTypes.Edit, so its attributes must include the
        // pair action=Edit.
        Assert.Contains(new KeyValuePair<string, string>("action", nameof(ActionTypes.Edit)), callerAttributes);
        Assert.Equal("Plant", opened.GetSolution().Name);
        Assert.Equal("PLC_1", Assert.Single(opened.GetDevices()).Name);
    }

    [Fact]
    public void AnIndustryConfigurationWithUnreadableSaveDataIsRefused()
    {
        // Neither the binary graph nor the old format (converted by 265 through a named memory map) can be read.
        Assert.ThrowsAny<Exception>(() => CreateService().Deserialze(CreateIndustryConfiguration(new XElement("saveData", "not a graph")), out _));
    }

    private static IndustryConfigurationService CreateService()
    {
        // The settings need only DataFolderPath, which points at the system temp folder.
        var settings = new LocalCloud.Settings(new Dictionary<string, string> { ["DataFolderPath"] = Path.GetTempPath() });
        // The device factory and product service are bare mocks, which is all these tests need to
        // open the XML.
        return new IndustryConfigurationService(Mock.Of<IDeviceFactoryService>(), Mock.Of<IProductService>(), settings);
    }

    private static XElement CreateIndustryConfiguration(XElement saveData)
    {
        var factory = new IndustryConfigurationFactory();
        var root = factory.CreateIndustryConfigurationElement().ToXElement();
        root.Add(IndustryConfigurationFactory.CreateCallerElement(ActionTypes.Edit, "en", "TIA Selection Tool").ToXElement());
        var business = factory.CreateBusinessElement(configuratorName: "TIA Selection Tool", configuratorVersion: "1", xmlVersion: "1.0").ToXElement();
        // The saveData element goes inside a private element under the business element, which is
        // where these tests place it for Deserialze.
        business.Add(new XElement("private", saveData));
        root.Add(business);
        return root;
    }
}
