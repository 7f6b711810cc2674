/*
 * Round trip of an S7-300 station through the HW Config text format. The constructor derives every
 * catalogue answer from one small table of article groups and installs the mock in the Locator.
 * The test builds the station, exports it, and writes the exported text to a temp file. It then
 * parses that file and imports the parsed devices, and compares the plugged modules by slot name.
 * Each test instance gets its own file name, and Dispose deletes the file after the test.
 */
using System.Globalization;
using Cyravex.Base.Locale;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Platform.HwConfig.Export;
using Cyravex.SelectionTool.Platform.HwConfig.Import;
using Cyravex.Shared.Units;
using Moq;
using Xunit;

namespace Cyravex.Platform.Tests;

/// <summary>
/// A hardware configuration exported to the HW Config text format and imported back (HwConfigExportService,
/// HwConfigParseService, HwConfigImportService), on an S7-300 station whose catalogue answers come from the test.
/// </summary>
public class HwConfigJobTests : IDisposable
{
    /// <summary>
    /// The rack article is not in the group table: only CheckMlfbExists and GetSlotTypes answer for
    /// it.
    /// </summary>
    private const string Rack = "6ES7390-1AB60-0AA0";
    private const string Cpu = "6ES7315-2AH14-0AB0";
    private const string DigitalInput = "6ES7321-1BL00-0AA0";
    private const string AnalogOutput = "6ES7332-5HD01-0AB0";

    /// <summary>
    /// The GUID in "N" form makes the file name unique, so parallel test runs do not write to the
    /// same file.
    /// </summary>
    private readonly string _file = Path.Combine(Path.GetTempPath(), $"hwconfig-{Guid.NewGuid():N}.cfg");
    private readonly Mock<IProductService> _catalogue = new() { DefaultValue = DefaultValue.Empty };

    public HwConfigJobTests()
    {
        // This table is the single source for group, article, existence and device type answers;
        // an article missing from it gets an empty group list.
        var groups = new Dictionary<string, string[]>
        {
            [Cpu] = ["Cpu"],
            [DigitalInput] = ["DigitalInput"],
            [AnalogOutput] = ["AnalogOutput"],
        };
        _catalogue.Setup(p => p.GetArticleGroupNames(It.IsAny<string>()))
            .Returns((string mlfb) => groups.GetValueOrDefault(mlfb, []));
        // For example, (DigitalInput, "DigitalInput") gives true, while (Rack, "Cpu") gives false
        // because the rack has no entry.
        _catalogue.Setup(p => p.IsMemberOfArticleGroup(It.IsAny<string>(), It.IsAny<string>()))
            .Returns((string mlfb, string group) => groups.GetValueOrDefault(mlfb, []).Contains(group));
        _catalogue.Setup(p => p.IdIsArticle(It.IsAny<string>())).Returns((string mlfb) => groups.ContainsKey(mlfb));
        // Existence is the three table articles plus the rack, so the rack line survives the
        // import though it is not an article.
        _catalogue.Setup(p => p.CheckMlfbExists(It.IsAny<string>(), It.IsAny<EditionsFilterMode>()))
            .Returns((string mlfb, EditionsFilterMode _) => groups.ContainsKey(mlfb) || mlfb == Rack);
        // Every known article belongs to the S7_300 device type only; unknown ones belong to none.
        _catalogue.Setup(p => p.GetDeviceTypeIdsForArticle(It.IsAny<string>(), It.IsAny<EditionsFilterMode>()))
            .Returns((string mlfb, EditionsFilterMode _) => groups.ContainsKey(mlfb) ? ["S7_300"] : []);
        _catalogue.Setup(p => p.GetDeviceFamily(It.IsAny<string>())).Returns(new DeviceFamily("Controller"));
        _catalogue.Setup(p => p.GetArticlePropertyValue(It.IsAny<string>(), It.IsAny<string>()))
            .Returns(ValueWithUnit.CreateNull(Unit.String));
        // Moq uses the most recent matching setup, so "IsFailsafe" gets false, while every other
        // property stays a null string value from the line above.
        _catalogue.Setup(p => p.GetArticlePropertyValue(It.IsAny<string>(), "IsFailsafe")).Returns(ValueWithUnit.Create(false));
        _catalogue.Setup(p => p.GetNetworkInterfacesWithNetworkPorts(It.IsAny<string>()))
            .Returns(() => new Dictionary<NetworkInterface, IEnumerable<Port>>());
        // Only for this rack under S7_300: eleven slot types, where i gives SlotType(i, "i", i,
        // rackType), for example SlotType(2, "2", 2, rackType).
        _catalogue.Setup(p => p.GetSlotTypes(Rack, "S7_300", It.IsAny<string>()))
            .Returns((string _, string _, string rackType) =>
                Enumerable.Range(1, 11).Select(i => new SlotType(i, i.ToString(CultureInfo.InvariantCulture), i, rackType)));
        Locator.Install(new Dictionary<Type, object> { [typeof(IProductService)] = _catalogue.Object });
    }

    /// <summary>
    /// File.Delete does not throw when the file is missing, so a test that fails before writing
    /// still disposes cleanly.
    /// </summary>
    public void Dispose() => System.IO.File.Delete(_file);

    [Fact]
    public void StationIsExportedAndImportedBack()
    {
        var graph = new SolutionGraph();
        var device = CreateStation(graph, "Line 1 PLC");

        var files = new HwConfigExportService(graph, _catalogue.Object).Export(_file, device, string.Empty);

        var exported = Assert.Single(files);
        // HW Config names take no blanks: the station is written as "Line-1-PLC".
        Assert.Contains("STATION S7300 , \"Line-1-PLC\"", exported.File);
        // The article number is written with a blank after its first four characters, as "6ES7
        // 315-...".
        Assert.Contains("\"6ES7 315-2AH14-0AB0\"", exported.File);
        // The exported text is written back to the same temp file so the parse reads exactly what
        // the export produced.
        System.IO.File.WriteAllText(_file, exported.File);

        var parseService = new HwConfigParseService();
        var lines = parseService.ReadFile(_file, CultureInfo.InvariantCulture);
        var importDevices = HwConfigParse.Parse(lines, _catalogue.Object).ToList();
        // The locale mock reports the invariant culture, the same one passed to ReadFile and
        // Import.
        var importService = new HwConfigImportService(_catalogue.Object, Mock.Of<ILocaleAppComponent>(l => l.CurrentCulture == CultureInfo.InvariantCulture));
        // Import options per device type: both keys are present for S7_300 with null values.
        var properties = new Dictionary<string, IReadOnlyDictionary<string, object>>
        {
            ["S7_300"] = new Dictionary<string, object> { ["ConnectionTechnology"] = null, ["MemoryCard"] = null },
        };

        var imported = importService.Import(_file, importDevices, properties, CultureInfo.InvariantCulture, out var wrongConfigured, out _);

        Assert.Empty(wrongConfigured);
        var station = Assert.Single(imported.GetDevices());
        Assert.Equal("Line-1-PLC", station.Name);
        Assert.Equal("S7_300", station.DeviceTypeId);
        // The CPU, the first module after the rack line, and the I/O modules come back in their slots.
        var modules = station.GetArticlesPluggedInRacks<Module>(imported)
            .ToDictionary(module => module.GetSlotIncoming(imported).Name, module => module.Mlfb);
        // The rack occupies no slot entry here: the CPU is in slot 2 and the I/O modules are in
        // slots 4 and 5, as CreateStation placed them.
        Assert.Equal(new Dictionary<string, string> { ["2"] = Cpu, ["4"] = DigitalInput, ["5"] = AnalogOutput }, modules);
    }

    private static Device CreateStation(SolutionGraph graph, string name)
    {
        var solution = graph.CreateSolution("Plant");
        var project = graph.CreateProject(solution, "Plant");
        var device = new Device(name, "S7_300");
        ProjectHelper.AddDevice(graph, project, device);
        var rack = graph.CreateRack(device, Rack);
        // Slots are named "1" to "11" at positions 1 to 11, the same numbering the GetSlotTypes
        // mock returns.
        rack.Add(Enumerable.Range(1, 11).Select(i => SolutionFactory.CreateSlot(i.ToString(CultureInfo.InvariantCulture), i)).ToArray(), graph);
        graph.CreateModule(rack.GetSlot(graph, slot => slot.Name == "2"), Cpu);
        graph.CreateModule(rack.GetSlot(graph, slot => slot.Name == "4"), DigitalInput);
        graph.CreateModule(rack.GetSlot(graph, slot => slot.Name == "5"), AnalogOutput);
        return device;
    }
}
