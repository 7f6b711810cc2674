/*
 * Checks that an empty cell in an optional string column is read as null, not as an empty string.
 */
using Desktop.Common.Infrastructure.Inputformats.Csv;
using Xunit;

namespace Shared.Tests;

public class CsvOptionalColumnTests
{
    public class NamedRow
    {
        public double Duration { get; set; }
        [CsvOptionalColumn] public string Comment { get; set; }
    }

    [Fact]
    public void OptionalStringColumn_WithAnEmptyCell_IsReadAsNull()
    {
        var path = Path.GetTempFileName();
        // There is only one header row, and the data line ends right after the separator, so the
        // Comment cell is empty.
        File.WriteAllText(path, "Duration;Comment\n0,5;\n");
        try
        {
            using var reader = new CsvFileReader(path);
            var rows = new CsvSerializer<NamedRow>(new CsvSerializerConfiguration { HeaderRowCount = 1 }).Deserialize(reader.GetRows()).ToArray();

            Assert.Null(Assert.Single(rows).Comment);
        }
        finally
        {
            File.Delete(path);
        }
    }
}
