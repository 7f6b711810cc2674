/*
 * Round-trips data through the IO layer: a folder is packed into a SimpleArchive file and
 * restored, and rows are written by the CSV service and read back into a DataTable. Each test
 * instance gets its own temporary folder. xUnit calls Dispose after each test, and Dispose deletes
 * that folder with everything in it.
 */
using System.Data;
using System.Text;
using Cyravex.IO;
using Xunit;

namespace Cyravex.Tests;

public sealed class IoTests : IDisposable
{
    private readonly string _folder = Directory.CreateTempSubdirectory("cyravex-io-").FullName;

    public void Dispose() => Directory.Delete(_folder, true);

    [Fact]
    public void Folder_is_packed_compressed_and_restored_in_place()
    {
        var source = Path.Combine(_folder, "source");
        Directory.CreateDirectory(Path.Combine(source, "sub"));
        File.WriteAllText(Path.Combine(source, "a.txt"), "first file");
        // The 70000 bytes repeat the values 0 to 255, so the data compresses well; the size check
        // at the end depends on that.
        File.WriteAllBytes(Path.Combine(source, "sub", "b.bin"), Enumerable.Range(0, 70000).Select(i => (byte)i).ToArray());
        var expected = File.ReadAllBytes(Path.Combine(source, "sub", "b.bin"));
        var archive = Path.Combine(_folder, "project" + SimpleArchive.FileExtension);

        SimpleArchiveHelper.CreateAndCompress(new SimpleArchive(), archive, source);
        // The source is removed so that the asserts below can only read files that extraction put
        // back.
        Directory.Delete(source, true);
        // The archive keeps the full paths, so extracting puts the files back where they were.
        SimpleArchiveHelper.DecompressAndExtract(new SimpleArchive(), archive, Path.Combine(_folder, "unused"));

        // The archive must come out smaller than the 70000-byte file alone, which shows the
        // content was compressed.
        Assert.True(new System.IO.FileInfo(archive).Length < expected.Length);
        Assert.Equal("first file", File.ReadAllText(Path.Combine(source, "a.txt")));
        Assert.Equal(expected, File.ReadAllBytes(Path.Combine(source, "sub", "b.bin")));
    }

    [Fact]
    public void Csv_is_written_and_read_back()
    {
        var file = Path.Combine(_folder, "order.csv");
        // The second row holds the separator character and double quotes, so reading it back
        // proves both survive quoting.
        var rows = new[] { ("6ES7 123", "2"), ("with;separator", "say \"hi\"") };
        ICsvService service = new CsvService();

        var writer = service.CreateCsvWriter<(string Mlfb, string Quantity)>(file, true, ";");
        // The names given here are the ones the read table must report as its column names.
        service.CreateCsvColumn(writer, "Mlfb", r => r.Mlfb);
        service.CreateCsvColumn(writer, "Quantity", r => r.Quantity);
        service.WriteCsvFileContent(writer, rows);
        service.FinishCsvWriter(writer, Encoding.Unicode);
        DataTable table = service.CreateCsvReader(file, true, ";").GetCsvContent();

        Assert.Equal(new[] { "Mlfb", "Quantity" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
        // Every value was written as a string, so each row's ItemArray must equal the pair of
        // strings it came from.
        Assert.Equal(rows.Select(r => new object[] { r.Item1, r.Item2 }), table.Rows.Cast<DataRow>().Select(r => r.ItemArray));
    }
}
