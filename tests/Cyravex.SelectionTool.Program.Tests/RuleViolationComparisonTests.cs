using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Program.Solution.RulePrototype;
using Xunit;

namespace Cyravex.SelectionTool.Program.Tests;

/// <summary>
/// The comparer of the rule prototype (041) matches violation entries, whose object or parent id is null when the
/// violation's object is not identifiable.
/// </summary>
public class RuleViolationComparisonTests
{
    [Fact]
    public void EntriesWithoutObjectOrParentIdAreMatchedInASet()
    {
        var entries = new HashSet<RuleViolationEntry>(new RuleViolationComparer())
        {
            new("MaxIoLinkReaderRule", MessageType.Error, null, null, 1)
        };

        Assert.Contains(new RuleViolationEntry("MaxIoLinkReaderRule", MessageType.Error, null, null, 1), entries);
    }
}
