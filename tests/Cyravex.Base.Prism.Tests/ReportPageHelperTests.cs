/*
 * Checks ReportPageHelper's index over Stimulsoft pages: pages are collected per device from a
 * PartialReport, and GetIndexList gives a device entry followed by one entry per page, with any
 * chapter number split off the header.
 */
using Cyravex.Base.Prism.SelectionTool.Printing;
using Cyravex.Base.Prism.SelectionTool.Printing.Helpers;
using Cyravex.Business.SelectionTool.Model;
using Stimulsoft.Report.Components;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>The index of a report: one entry per device and one per numbered page of the device.</summary>
public class ReportPageHelperTests
{
    [Fact]
    public void IndexSplitsTwoDigitChapterNumbersAndKeepsUnnumberedPages()
    {
        var graph = SolutionFactory.CreateGraphWithSolutionAndProject("Solution", "Project");
        var device = SolutionFactory.CreateDevice("PLC_1", "S7_1500");
        ProjectHelper.AddDevice(graph, graph.GetProjects(graph.GetSolution()).First(), device);
        var helper = new ReportPageHelper(new Identifiable[] { device });
        // Two pages of the device: one header carries the chapter number 12.1, the other has none.
        helper.CollectIdentifiablePages(device, new PartialReport(new[] { Page("12.1 Pumps", 4), Page("Pumps", 5) }, null, 0));

        var index = helper.GetIndexList(graph);

        // The device name comes first, then both pages under the chapter text Pumps, with 12.1 cut
        // off the numbered one.
        Assert.Equal(new[] { "PLC_1", "Pumps", "Pumps" }, index.Select(entry => entry.Chapter));
        // The split-off chapter number keeps its trailing space.
        Assert.Equal("12.1 ", index[1].ChapterNumber);
        // Page numbers are taken from the Page text, so Page 4 of 9 gives 4.
        Assert.Equal(new[] { "4", "5" }, index.Skip(1).Select(entry => entry.PageNum));
    }

    /// <summary>
    /// Builds a page with the two tagged text components the helper reads, a Header text and a Page
    /// text of the form Page n of 9.
    /// </summary>
    private static StiPage Page(string header, int number)
    {
        var page = new StiPage();
        page.Components.Add(new StiText { TagValue = "Header", Text = header });
        page.Components.Add(new StiText { TagValue = "Page", Text = $"Page {number} of 9" });
        return page;
    }
}
