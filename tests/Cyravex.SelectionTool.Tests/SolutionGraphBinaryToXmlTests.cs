using System.Text;
using System.Xml.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Graph;
using Cyravex.IO;
using Cyravex.Runtime.Serialization;
using Xunit;

namespace Cyravex.SelectionTool.Tests;

/// <summary>
/// 265 SolutionGraphBinaryToXml: the bytes 077 writes into the memory map (ASCII base64 of the
/// gzipped binary graph) go through the steps of Program.GetBytes/Main and come out as graph XML.
/// </summary>
public class SolutionGraphBinaryToXmlTests
{
    [Fact]
    public void MappedBytesOfASolutionGraphBecomeItsXml()
    {
        var graph = SolutionFactory.CreateGraph();
        graph.Add(SolutionFactory.CreateSolution("Plant"));
        var project = graph.CreateProject(graph.GetSolution(), "Line 1");
        var device = graph.CreateDevice(project, "PLC_1", "S7_1500");
        var rack = graph.CreateRack(device, "6ES7590-1AB60-0AA0");
        graph.CreateSlot(rack, "1", 1);

        // What 077 IndustryConfigurationDeserializer writes into the memory map.
        var mapped = Encoding.ASCII.GetBytes(Convert.ToBase64String(GZipHelper.Compress(SerializationHelper.Serialize(graph))));

        // Program.GetBytes after reading the view, then Main.
        var decompressedData = Convert.FromBase64String(Encoding.ASCII.GetString(mapped));
        var binaryData = GZipHelper.Decompress(decompressedData);
        var deserialized = SerializationHelper.Deserialize<ISolutionGraph>(binaryData);
        var xmlString = GraphXmlSerializer.Serialize(deserialized).ToString(SaveOptions.DisableFormatting);

        var back = (ISolutionGraph)GraphXmlSerializer.Deserialize(XElement.Parse(xmlString), new SolutionGraphFactory());
        Assert.Equal("Plant", back.GetSolution().Name);
        var backDevice = Assert.Single(back.GetDevices());
        Assert.Equal(device.Id, backDevice.Id);
        Assert.Equal("S7_1500", backDevice.DeviceTypeId);
        var slot = Assert.Single(back.GetRacks(backDevice).SelectMany(r => r.GetSlots(back)));
        Assert.Equal(1, slot.SlotPositionInRack);
    }
}
