/*
 * Unit checks of platform services. Each test builds its input inline, from temp files, XML and
 * JSON literals or mocks, and asserts one behaviour. The private classes at the end adapt abstract
 * bases for testing. One points the migration mapping at a file that does not exist; the other is
 * a patch whose actions just return a fixed element.
 */
using System.Text;
using System.Text.Json;
using System.Xml.Linq;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.PropertyGrid;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.SelectionTool.Platform.Data.XmlService;
using Cyravex.SelectionTool.Platform.FeatureFlags.Expressions;
using Cyravex.SelectionTool.Platform.FeatureFlags.Serialization;
using Cyravex.SelectionTool.Platform.Logging;
using Cyravex.SelectionTool.Platform.OptionHandling.Model;
using Cyravex.SelectionTool.Platform.Product;
using Cyravex.SelectionTool.Platform.Version;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Undo;
using Moq;
using Xunit;

namespace Cyravex.Platform.Tests;

/// <summary>Platform services: catalog, data XML, feature flag JSON, logs, option handling, versions.</summary>
public class PlatformServicesTests
{
    [Fact]
    public async Task AMigrationLookupThatThrowsStillCallsBack()
    {
        // The mapping path is a random temp file that does not exist, so loading the mappings
        // fails.
        var service = new MissingMappingService();
        var done = new TaskCompletionSource<IList<KeyValuePair<string, MigrationTargetInfo>>>();

        // The service reports through a callback. SetResult, passed as a method group, turns that
        // callback into an awaitable task.
        service.GetMappingsForMultibleMlfb(["6ES7315-2AH14-0AB0"], done.SetResult);

        // WaitAsync makes a missing callback fail the test after 10 seconds instead of hanging it.
        var result = await done.Task.WaitAsync(TimeSpan.FromSeconds(10));
        // One entry comes back per requested article, with a null target.
        Assert.Null(Assert.Single(result).Value);
    }

    [Fact]
    public void XmlGraphsAndPropertyGridsReadTheirElements()
    {
        // A unique temp directory, removed recursively in the finally block.
        var data = Directory.CreateTempSubdirectory("platform").FullName;
        try
        {
            // The test places family F's file under a folder of the same name inside the data
            // location that the resource mock reports.
            Directory.CreateDirectory(Path.Combine(data, "F"));
            File.WriteAllText(Path.Combine(data, "F", "F.xml"), """
                <DeviceFamily><Context Type="Decisions"><SelectionGroup SelectionTypeId="G" SelectionGroupType="Main">
                  <SelectionCategory SelectionTypeId="G.1" SelectionCategoryType="Count">
                    <SelectionOption SelectionTypeId="G.1.1" SelectionOptionType="Spinner" Min="1" Max="8" />
                  </SelectionCategory>
                </SelectionGroup></Context></DeviceFamily>
                """);
            var resources = Mock.Of<IXmlResourceService>(r => r.GetDataLocation() == data);
            var family = new DeviceFamily("F");
            var graph = new XmlService(resources, Mock.Of<IProductDatabaseService>(), Mock.Of<IFeatureService>()).GetDecisionGraph(family);

            // A spinner without ValueCondition compares for equality, like a list option.
            var category = Assert.Single(graph.GetSelectionCategories(Assert.Single(graph.GetSelectionGroups(family))));
            // The spinner in the XML has no ValueCondition attribute. The expected default is
            // "Equal".
            Assert.Equal("Equal", Assert.IsType<SpinnerOption>(Assert.Single(graph.GetSelectionOptions(category))).ValueCondition);
        }
        finally
        {
            Directory.Delete(data, true);
        }

        // Each hyperlink category shows its own links only.
        var xml = XElement.Parse("""
            <DeviceType><Context Type="HwConfigImport"><Group SelectionTypeId="G">
              <Category SelectionTypeId="A" CategoryType="TextWithHyperLink"><Hyperlink Index="1" UriTextId="TA" UriId="UA" /></Category>
              <Category SelectionTypeId="B" CategoryType="TextWithHyperLink"><Hyperlink Index="1" UriTextId="TB" UriId="UB" /></Category>
            </Group></Context></DeviceType>
            """);
        // The mock returns the XML only for family ET200SP and type IM155.
        var xmlService = Mock.Of<IXmlService>(s => s.GetXmlFileByDeviceType("ET200SP", "IM155") == xml);
        var items = XmlHwConfigHelper.GetHwConfigInformations(xmlService, new DeviceType("IM155", new DeviceFamily("ET200SP"))).ToList();
        // items[1] is category B. Its hyperlink list must hold only TB/UB and not A's link.
        var second = Assert.IsType<PropertyGridTextWithHyperLinkItem>(items[1]);
        Assert.Equal(Tuple.Create("TB", "UB"), Assert.Single(second.HyperLinks));
    }

    [Fact]
    public void FeatureExpressionsWithoutOrOfUnknownTypeAreReadAndWrittenBack()
    {
        // An operand without $type is read like one of an unknown type: as null, not endlessly.
        var options = new JsonSerializerOptions { Converters = { new IEvaluateableConverter() } };
        var not = JsonSerializer.Deserialize<NotExpression>("""{"Expression":{"ConfigKey":"X"}}""", options);
        Assert.Null(not!.Expression);

        // The null kept for an unknown element is written back as null.
        var and = JsonSerializer.Deserialize<AndExpression>("""{"Evaluateables":[{"$type":"Unknown.Condition, Nowhere"}]}""");
        var json = JsonSerializer.Serialize(and);
        // Serializing and reading back keeps that single null element.
        Assert.Equal([null], JsonSerializer.Deserialize<AndExpression>(json)!.Evaluateables);
    }

    [Fact]
    public void ImportLogsAreClosedAndNeedAGraph()
    {
        var writer = new ImportLogWriter(Mock.Of<ITextAppComponent>());
        var errors = new Dictionary<Device, HashSet<string>> { [new Device("PLC", "S7_1500")] = ["broken"] };
        // A null graph with errors must not throw; Record.Exception returns null when nothing was
        // thrown.
        Assert.Null(Record.Exception(() => writer.LogGraphWithErrors(null, string.Empty, errors)));

        var first = Path.GetTempFileName();
        var second = Path.GetTempFileName();
        try
        {
            var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Plant", "Line");
            // Two graphs are logged to different files before Dispose. The first file is read only
            // after Dispose and must still hold the solution name "Plant".
            writer.LogGraph(graph, first);
            writer.LogGraph(graph, second);
            writer.Dispose();
            Assert.Contains("Plant", File.ReadAllText(first));
        }
        finally
        {
            File.Delete(first);
            File.Delete(second);
        }
    }

    [Fact]
    public void AnEt200AlWithOneOptionIsExportedAsAnArrayWithItsInterfaceFirst()
    {
        var device = new Device("AL1", "ET200_AL");
        var record = new OptionRecord(new ConfigurationOption("Base", "") { Sort = 1 });
        // Two modules are plugged in slots "1" and "2" of a single option record.
        record.PluggedModule.Add(SolutionFactory.CreateSlot("1", 1), new SlotArticle(SolutionFactory.CreateModule("6ES7141-5AF00-0BA0"), null));
        record.PluggedModule.Add(SolutionFactory.CreateSlot("2", 2), new SlotArticle(SolutionFactory.CreateModule("6ES7142-5AF00-0BA0"), null));
        var optionDevice = new OptionHandlingDevice(device, 1, 0, false, 20, false);
        optionDevice.Records.Add(record);
        var document = new OptionHandlingDocument();
        document.AddOptionHandlingDevice(optionDevice);

        using var reader = new StreamReader(document.WriteFile());
        // Splitting on '\n' and trimming makes a trailing '\r' and indentation irrelevant to the
        // comparisons.
        var lines = reader.ReadToEnd().Split('\n').Select(line => line.Trim()).ToList();

        // One option record gives an array with the single index range 0..0.
        Assert.Contains("OHAL1 : Array[0..0] of \"typeRecord196ET200AL\";", lines);
        // The first line that mentions ETcon1 must be the interface's slot assignment.
        Assert.StartsWith("OHAL1[0].ETcon1Interface.slotNumberReal := 0;", lines.First(line => line.Contains("ETcon1")));
    }

    [Fact]
    public void ATenthCatalogSiblingStaysBelowItsOwnParent()
    {
        // The root is at position "0", ten folders sit at "0.1" to "0.10", and article A is at
        // "0.1.1". As text, "0.10" starts with "0.1".
        var entities = new List<CatalogItemEntity> { new() { Id = "Root", ItemType = "DeviceType", Position = "0" } };
        entities.AddRange(Enumerable.Range(1, 10).Select(i => new CatalogItemEntity { Id = $"F{i}", ItemType = "Folder", Position = $"0.{i}" }));
        entities.Add(new CatalogItemEntity { Id = "A", ItemType = "Article", Position = "0.1.1" });
        var database = Mock.Of<IProductDatabaseService>(d => d.GetCatalog("S7") == entities);

        var root = new CatalogService(database).GetCatalogFor("S7");

        // A must appear only under F1, and F10 must be a direct child of the root rather than of
        // F1.
        Assert.Equal(["A"], root.ChildrenUnfiltered.Single(child => child.Id == "F1").ChildrenUnfiltered.Select(child => child.Id));
        Assert.Single(root.ChildrenUnfiltered, child => child.Id == "F10");
    }

    [Fact]
    public void TransmitPowerOf80211NgAt40MHzPlusUsesThe11nColumn()
    {
        // The expected column for standard 802.11ng at 40MHzPlus with the value 5700.
        Assert.Equal("TransmitPower_40MHz_5.795GHz",
            IWlanDataHelper.GetTransmitPowerColumnName("802.11ng", "WlanDistanceCalculator.Settings.ChannelWidth.40MHzPlus", 5700));
    }

    [Fact]
    public void ParametersContinueTheQueryOfTheUrl()
    {
        using var cloud = new LocalCloud(_ => (200, "text/plain", Encoding.UTF8.GetBytes("ok")));

        // The extra parameter is appended to a URL that already has a query. The response is
        // disposed at once.
        cloud.HttpService.Get(cloud.BaseUrl + "/api/items?a=1", new Dictionary<string, string> { ["b"] = "2" }).Dispose();

        Assert.Equal("?a=1&b=2", Assert.Single(cloud.Requests).Query);
    }

    [Fact]
    public void PatchesApplyInVersionOrderAndWrapNestedMatches()
    {
        var patches = XElement.Parse("""<Patches><PatchGroup Version="10.0.0.0" /><PatchGroup Version="9.0.0.0" /></Patches>""");
        Assert.Equal(["9.0.0.0", "10.0.0.0"],
            PatchDescriptionXmlHelper.GetPatchGroupElementsFromVersion(patches, "8.0.0.0").Select(PatchDescriptionXmlHelper.GetPatchGroupVersionValue));

        var patch = new ValuePatch(XElement.Parse("<root><item><item /></item></root>"));
        // Every "item" element is wrapped, the nested one included, so the inner item gets its own
        // wrap.
        var result = new SurroundElementAction().Execute(patch, "item", "wrap");
        Assert.Equal("<root><wrap><item><wrap><item /></wrap></item></wrap></root>", result.ToString(SaveOptions.DisableFormatting));
    }

    private sealed class MissingMappingService : MigrationXmlServiceBase
    {
        /// <summary>
        /// A new random name on each call, so no earlier file can exist at the path.
        /// </summary>
        protected override string GetPathToMappingXml() => Path.Combine(Path.GetTempPath(), $"missing-{Guid.NewGuid()}.xml");
    }

    /// <summary>
    /// Has neither action nor inverse action. Both return the held element, which gives
    /// SurroundElementAction an XElement to work on.
    /// </summary>
    private sealed class ValuePatch(XElement value) : AbstractPatch<XElement>(value)
    {
        public override bool HasAction => false;
        public override bool HasInverseAction => false;
        public override XElement Action() => Value;
        public override XElement InverseAction() => Value;
    }
}
