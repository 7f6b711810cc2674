/*
 * Checks that a multi-axis group kind is read back from a group's stored properties. A fake graph
 * hands out one fake group for the id G1, and the read-only persistence reads through a property
 * persistence over that graph. The kind stays null until the property is present.
 */
using System.Collections.Generic;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.PlugIn.Persistence;
using Shared.MultiAxis.Infrastructure.Interfaces.Navigation;
using Shared.MultiAxis.Infrastructure.Persistence;
using Xunit;

namespace Shared.Services.Tests;

public class MultiAxisPersistenceTests
{
    private static MultiAxisGroupKind? ReadKind(Dictionary<string, string> storedProperties)
    {
        // The fake group answers only GetProperty, looking the name up in the given dictionary; a
        // missing key and any other member call both give null.
        var group = Fake<IReadOnlyExtensibleGroup>.Of((name, args) =>
            name == "GetProperty" ? storedProperties.GetValueOrDefault((string)args[0]) : null);
        var graph = Fake<IReadOnlyGraph>.Of((name, args) => name == "GetExtensibleGroup" && (string)args[0] == "G1" ? group : null);
        var persistence = new ReadOnlyMultiAxisPersistence(new TstReadOnlyPropertyPersistence(graph));
        return persistence.GetMultiAxisGroupKind(new SizerMultiAxis("G1"));
    }

    [Fact]
    public void GroupKindIsNullUntilStored()
    {
        Assert.Null(ReadKind(new Dictionary<string, string>()));
        // The stored text "1" must come back as MultiAxis.
        Assert.Equal(MultiAxisGroupKind.MultiAxis, ReadKind(new Dictionary<string, string> { ["MultiAxisGroupKind"] = "1" }));
    }
}
