/*
 * Checks SlotListExporterXlsx.GetExportData on a slot list whose parents come from a mocked
 * solution graph: a CPU under a PLC and a project, and an input module nested below it under an IO
 * station, the PLC and the project. The text provider returns each id as its own text, so the
 * cells hold the plain names.
 */
using System.Data;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList.Exporters;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SlotList.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Text;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>The slot list's Excel export: one row per entry, its devices and project in the level columns.</summary>
public class SlotListExporterXlsxTests
{
    [Fact]
    public void ANestedEntryKeepsParentsDeeperThanAnyTopLevelEntry()
    {
        var project = SolutionFactory.CreateProject("Project");
        var plc = SolutionFactory.CreateDevice("PLC", "S7_1500");
        var station = SolutionFactory.CreateDevice("IO station", "ET200SP");
        var cpu = SolutionFactory.CreateModule("6ES7511-1AK02-0AB0");
        var inputModule = SolutionFactory.CreateModule("6ES7131-6BF01-0BA0");
        var graph = new Mock<ISolutionGraph>();
        // The CPU has two parents and the input module three, each listed with the nearest parent
        // first.
        graph.Setup(g => g.GetParents<Identifiable>(cpu)).Returns([plc, project]);
        graph.Setup(g => g.GetParents<Identifiable>(inputModule)).Returns([station, plc, project]);
        var texts = new Mock<ITextProvider<string>>();
        texts.Setup(t => t.GetText(It.IsAny<string>())).Returns((string id) => id);
        var slotList = new SlotList
        {
            SolutionGraph = graph.Object,
            ProductService = Mock.Of<IProductService>(),
            TextProvider = texts.Object,
            Visibilities = new SlotListVisibilities(),
            Summaries = [new SlotSummary(cpu) { Children = [new SlotSummary(inputModule) { Children = [] }] }]
        };

        DataTable table = new SlotListExporterXlsx().GetExportData(slotList);

        // Row 1 is the nested module: its three parents fill the first three level columns from
        // the outermost, project first, even though the top-level entry has only two.
        Assert.Equal(new object[] { "Project", "PLC", "IO station" }, table.Rows[1].ItemArray.Take(3));
    }
}
