using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.ValueObjects;
using Cyravex.Talnedor.Program.TiaPortalOpenness;
using Cyravex.Talnedor.Program.TiaPortalOpenness.Core;
using Xunit;
using Accessory = Cyravex.Talnedor.Program.TiaPortalOpenness.Core.Constants.Import.AccessoryPage;

namespace Cyravex.TiaPortal.Tests;

/// <summary>
/// The rules under the import selection of the engineering-portal exchange (277). The selection itself runs through
/// ServiceWrapper and 268's UserSelectionConfiguratorCore, which take 024's IDialogService: that type does not load
/// without PresentationFramework, so the selection job has no run-time test here.
/// </summary>
public class ImportRulesTests
{
    [Fact]
    public void ConflictRepairChoiceDecidesTheImportMode()
    {
        Assert.Equal(ProjectImportMode.NewGroup, new ImportConfiguratorResult("TiaPortal.ImportConfigurator.ConflictPage.ImportInNewGroup").ImportMode);
        Assert.Equal(ProjectImportMode.NoImport, new ImportConfiguratorResult("TiaPortal.ImportConfigurator.ConflictPage.NoImport").ImportMode);
        Assert.Equal(ProjectImportMode.ReplaceItems, new ImportConfiguratorResult("TiaPortal.ImportConfigurator.ConflictPage.ImportWithReplace").ImportMode);
        Assert.Throws<TiaPortalOpennessException>(() => new ImportConfiguratorResult("TiaPortal.ImportConfigurator.ConflictPage.Other"));
    }

    [Fact]
    public void DeviceTypeConflictsOnlyWhenEveryImportedDeviceOfItClashes()
    {
        var solution = Graph(("PLC_1", "S7_1500"), ("PLC_2", "S7_1500"), ("IO_1", "ET200_SP"));

        var sameStations = Graph(("PLC_1", "S7_1500"), ("PLC_2", "S7_1500"), ("IO_9", "ET200_SP"));
        Assert.Equal(["S7_1500"], solution.GetConflictingDeviceTypes(sameStations));
        Assert.True(solution.HasConflictingNamesWith(sameStations));

        // A third imported S7-1500 with a new name: that type no longer counts as a conflict, though names clash.
        var oneMore = Graph(("PLC_1", "S7_1500"), ("PLC_2", "S7_1500"), ("PLC_3", "S7_1500"));
        Assert.Empty(solution.GetConflictingDeviceTypes(oneMore));
        Assert.True(solution.HasConflictingNamesWith(oneMore));

        Assert.False(solution.HasConflictingNamesWith(Graph(("PLC_7", "S7_1500"))));
    }

    [Fact]
    public void BaseUnitWiringChoicesBecomePlugTypes()
    {
        // Digital one conductor and analog without conductor share a plug type, as do three conductors and with conductor.
        Assert.Equal(PlugType.OneConductor, TranslationHelper.TranslatePlugType(Accessory.Et200SpDiConnectionOption.OneConductor));
        Assert.Equal(PlugType.OneConductor, TranslationHelper.TranslatePlugType(Accessory.Et200SpAqConnectionOption.WithoutConductor));
        Assert.Equal(PlugType.TwoConductors, TranslationHelper.TranslatePlugType(Accessory.Et200SpDqConnectionOption.TwoConductor));
        Assert.Equal(PlugType.ThreeConductors, TranslationHelper.TranslatePlugType(Accessory.Et200SpAiConnectionOption.WithConductor));
        Assert.Equal(default, TranslationHelper.TranslatePlugType(string.Empty));
    }

    private static SolutionGraph Graph(params (string Name, string Type)[] devices)
    {
        var graph = new SolutionGraph();
        var project = graph.CreateProject(graph.CreateSolution("Plant"), "Plant");
        foreach (var (name, type) in devices)
        {
            ProjectHelper.AddDevice(graph, project, new Device(name, type));
        }

        return graph;
    }
}
