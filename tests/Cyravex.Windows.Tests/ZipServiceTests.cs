/*
 * Checks ZipService against real files under a temporary root. Packing with the path of a.txt
 * brings back both a.txt and sub/b.txt, so the whole containing folder is packed. With override
 * off, an existing archive name gets a numbered one. Update replaces only the entries already in
 * the archive. The constructor builds the source tree, and Dispose deletes the root.
 */
using System.IO;
using Cyravex.IO.Zip;
using Cyravex.Windows.Extensions.ComponentOne.Zip;
using Xunit;

namespace Cyravex.Windows.Tests;

/// <summary>
/// The zip service of 053 (on the zip stand-in): packing a folder, unpacking it, updating entries.
/// </summary>
public class ZipServiceTests : System.IDisposable
{
    /// <summary>
    /// The "N" format gives 32 hex digits without dashes, so each test instance gets its own root.
    /// </summary>
    private readonly string _root = Path.Combine(Path.GetTempPath(), "zipservice-" + System.Guid.NewGuid().ToString("N"));

    public ZipServiceTests()
    {
        Directory.CreateDirectory(Path.Combine(_root, "source", "sub"));
        File.WriteAllText(Path.Combine(_root, "source", "a.txt"), "alpha");
        File.WriteAllText(Path.Combine(_root, "source", "sub", "b.txt"), "beta");
    }

    public void Dispose() => Directory.Delete(_root, true);

    [Fact]
    public void PackedFolderUnpacksToTheSameFiles()
    {
        var service = new ZipService();
        // The "out" folder does not exist yet, so packing must create it.
        var archive = Path.Combine(_root, "out", "data.zip");

        Assert.True(service.PackArchive(archive, true, Path.Combine(_root, "source", "a.txt")));
        Assert.True(service.UnpackArchive(archive, false, Path.Combine(_root, "target")));

        Assert.Equal("alpha", File.ReadAllText(Path.Combine(_root, "target", "a.txt")));
        Assert.Equal("beta", File.ReadAllText(Path.Combine(_root, "target", "sub", "b.txt")));
    }

    [Fact]
    public void ExistingArchiveGetsANumberedNameUnlessOverridden()
    {
        var service = new ZipService();
        var archive = Path.Combine(_root, "data.zip");
        service.PackArchive(archive, true, Path.Combine(_root, "source", "a.txt"));

        // Override is off and data.zip exists, so the new archive must be named data(1).zip.
        service.PackArchive(archive, false, Path.Combine(_root, "source", "a.txt"));

        Assert.True(File.Exists(Path.Combine(_root, "data(1).zip")));
    }

    [Fact]
    public void UpdateOnlyReplacesEntriesThatAreThere()
    {
        var service = new ZipService();
        var archive = Path.Combine(_root, "data.zip");
        service.PackArchive(archive, true, Path.Combine(_root, "source", "a.txt"));
        File.WriteAllText(Path.Combine(_root, "new.txt"), "gamma");
        File.WriteAllText(Path.Combine(_root, "a2.txt"), "alpha2");
        // The keys are files on disk and the values are entry names: a2.txt replaces the entry
        // "a.txt", and new.txt has no entry to replace.
        var properties = new ZipProperties(archive, new System.Collections.Generic.Dictionary<string, string>
        {
            { Path.Combine(_root, "a2.txt"), "a.txt" },
            { Path.Combine(_root, "new.txt"), "new.txt" }
        }) { ZipAction = ZipActions.Update };

        Assert.True(service.UpdateArchive(properties));

        // Read returns a stream over the entry's content.
        using var content = new StreamReader(service.Read(archive, "a.txt"));
        Assert.Equal("alpha2", content.ReadToEnd());
        // Read gives null for a missing entry, which shows the update did not add new.txt.
        Assert.Null(service.Read(archive, "new.txt"));
    }
}
