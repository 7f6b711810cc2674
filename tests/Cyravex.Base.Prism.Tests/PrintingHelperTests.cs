using Cyravex.Base.Prism.SelectionTool.Printing.Utility;
using Cyravex.Base.SelectionTool.Printing;
using Stimulsoft.Report;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>
/// The export of a finished report to the target its print options name; "print on paper" (the WLAN distance
/// configurator's printer button) hands the rendered report to the printer.
/// </summary>
public class PrintingHelperTests
{
    [Fact]
    public void AReportForThePrinterIsPrintedAsRendered()
    {
        using var report = new StiReport();
        PrintingHelper.Export(new PrintOptions { TargetFormat = PrintFormats.Printer }, report);
        Assert.True(report.IsRendered);
        Assert.False(report.NeedsCompiling);
    }
}
