/*
 * Checks that unpacking with override into a folder that holds the archive, directly or in a
 * subfolder, keeps the archive and still writes the files.
 */
using System.IO;
using Cyravex.Windows.Extensions.ComponentOne.Zip;
using Xunit;

namespace Cyravex.Windows.Tests;

/// <summary>
/// Unpacking with overriding into a folder that holds the archive itself.
/// </summary>
public class ZipUnpackTests : System.IDisposable
{
    private readonly string _root = Path.Combine(Path.GetTempPath(), "zipunpack-" + System.Guid.NewGuid().ToString("N"));

    public ZipUnpackTests()
    {
        Directory.CreateDirectory(Path.Combine(_root, "source"));
        File.WriteAllText(Path.Combine(_root, "source", "a.txt"), "alpha");
    }

    public void Dispose() => Directory.Delete(_root, true);

    [Theory]
    [InlineData("in")]
    [InlineData("")]
    public void OverridingATargetThatHoldsTheArchiveKeepsTheArchive(string archiveFolder)
    {
        var service = new ZipService();
        var target = Path.Combine(_root, "target");
        // Path.Combine skips the empty segment, so "" puts the archive directly in target, and
        // "in" puts it in target/in.
        var archive = Path.Combine(target, archiveFolder, "data.zip");
        Assert.True(service.PackArchive(archive, true, Path.Combine(_root, "source", "a.txt")));

        // The target is given with a trailing separator.
        Assert.True(service.UnpackArchive(archive, true, target + Path.DirectorySeparatorChar));

        // The archive must still exist after the override unpack, and the packed file must sit in
        // the target.
        Assert.True(File.Exists(archive));
        Assert.Equal("alpha", File.ReadAllText(Path.Combine(target, "a.txt")));
    }
}
