/*
 * Checks that ExcelFile reports failures through the caller's callback. An asynchronous read of a
 * missing file delivers a result carrying an Exception. A migrated write from a DataSet that holds
 * no table reports false.
 */
using System.Data;
using System.Threading.Tasks;
using Cyravex.IO.Excel;
using Cyravex.Windows.Extensions.ComponentOne.Excel;
using Xunit;

namespace Cyravex.Windows.Tests;

/// <summary>
/// Failures of the Excel file are reported to the caller's callback.
/// </summary>
public class ExcelFileTests
{
    [Fact]
    public void AsyncArrayReadOfAMissingFileReportsAnError()
    {
        var done = new TaskCompletionSource<ExcelResult>();
        var settings = new ReadExcelSettings(Formats.TwoDimensionalArray, FileType.Excel, "missing.xlsx", "Sheet1");

        new ExcelFile().ReadFileAsync(settings, result => done.SetResult(result));

        // The callback runs asynchronously; up to 10 seconds are allowed before the test gives up.
        Assert.True(done.Task.Wait(System.TimeSpan.FromSeconds(10)));
        Assert.NotNull(done.Task.Result.Exception);
    }

    [Fact]
    public void MigratedWriteWithoutATableReportsFailure()
    {
        bool? written = null;
        var settings = new WriteExcelSettings(FileType.Excel, new DataSet()) { TargetPath = "result.xlsx" };

        new ExcelFile().WriteMigratedDataToFile(settings, ok => written = ok);

        // Stays null if the callback never runs, and null fails this assert, so the callback must
        // have been called with false.
        Assert.False(written);
    }
}
