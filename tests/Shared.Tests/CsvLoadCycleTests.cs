/*
 * Reads load-cycle CSV text through the same serializer settings as the import. The text is
 * written to a temporary file first because the reader takes a path. The tests cover decimal
 * commas and points, quoted cells, blank lines, a missing mandatory column and a cell that cannot
 * be parsed.
 */
using Desktop.Common.Infrastructure.Inputformats.Csv;
using Xunit;

namespace Shared.Tests;

public class CsvLoadCycleTests
{
    // The columns of the load-cycle import (171 LoadCycleImportController, unit line "[s];[rpm];[Nm];[Nm];[kgm^2];[yes/no]").
    public class LoadCycleRow
    {
        public double Duration { get; set; }
        public double EndSpeed { get; set; }
        public double StartTorque { get; set; }
        public double EndTorque { get; set; }
        public double Inertia { get; set; }
        /// <summary>
        /// Only this column may be left out of the file; the other five properties are mandatory,
        /// so a file that lacks any of them is rejected.
        /// </summary>
        [CsvOptionalColumn] public bool TorqueOff { get; set; }
    }

    // The configuration the load-cycle import uses: column names plus unit line, mandatory columns enforced.
    private static LoadCycleRow[] Read(string content)
    {
        // The temporary file is deleted in finally, so a failing parse does not leave it behind.
        var path = Path.GetTempFileName();
        File.WriteAllText(path, content);
        try
        {
            using var reader = new CsvFileReader(path);
            // Two header rows means the column names and then the unit line; the test below shows
            // that the unit line is not read as data.
            return new CsvSerializer<LoadCycleRow>(new CsvSerializerConfiguration
            {
                HeaderRowCount = 2,
                ThrowsExceptionIfNotAllHeaderColumnsFound = false,
                ThrowsExceptionIfNotAllMandatoryColumnsFound = true
            }).Deserialize(reader.GetRows()).ToArray();
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void LoadCycleFile_IsReadRowByRow()
    {
        // Row one mixes a decimal comma with decimal points, and row two has a quoted cell and a
        // decimal comma. The empty line between the rows must not become a row, which is why only
        // two rows are expected.
        var rows = Read("Duration;EndSpeed;StartTorque;EndTorque;Inertia;TorqueOff\n" +
                        "[s];[rpm];[Nm];[Nm];[kgm^2];[yes/no]\n" +
                        "0,5;3000;10;12.5;0.01;no\n\n" +
                        "\"1\";0;-4;0;0,02;yes\n");

        Assert.Equal(2, rows.Length);
        Assert.Equal(0.5, rows[0].Duration);
        Assert.Equal(3000, rows[0].EndSpeed);
        Assert.Equal(12.5, rows[0].EndTorque);
        Assert.False(rows[0].TorqueOff);
        Assert.Equal(1, rows[1].Duration);
        Assert.Equal(-4, rows[1].StartTorque);
        Assert.Equal(0.02, rows[1].Inertia);
        Assert.True(rows[1].TorqueOff);
    }

    [Fact]
    public void MissingMandatoryColumn_ThrowsCsvException()
    {
        // The file has only two of the five mandatory columns, so the column check throws before
        // any row is read.
        Assert.Throws<CsvException>(() => Read("Duration;EndSpeed\n[s];[rpm]\n1;2\n"));
    }

    [Fact]
    public void BadCell_ThrowsCsvParseException_WithRowAndCell()
    {
        var e = Assert.Throws<CsvParseException>(() =>
            Read("Duration;EndSpeed;StartTorque;EndTorque;Inertia\n[s];[rpm];[Nm];[Nm];[kgm^2]\n1;2;3;4;5\n1;fast;3;4;5\n"));
        // Row and cell are counted from 1 over the whole file, header rows included: "fast" is on
        // the fourth line, in the second column.
        Assert.Equal(4, e.Row);
        Assert.Equal(2, e.Cell);
    }
}
