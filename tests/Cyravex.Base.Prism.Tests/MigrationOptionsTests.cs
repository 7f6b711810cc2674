using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Model;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>The migration wizard's choice lists (a migration target, an alternative for a CPU).</summary>
public class MigrationOptionsTests
{
    /// <summary>Choosing an entry of a single-selection list clears the entry chosen before.</summary>
    [Fact]
    public void ChoosingAnEntryClearsThePreviousChoice()
    {
        var list = MigrationFactory.CreateSingleSelectionListOption(Ids.S7400_MigrationTargetChoice, "Migration.MigrationTargetS7400");
        var first = MigrationFactory.CreateSelectionOption(Ids.General_Group, "First");
        var second = MigrationFactory.CreateSelectionOption(Ids.MigrationAlternatives_Group, "Second");
        first.IsSelected = true;
        list.AddValues(first, second);

        second.IsSelected = true;

        Assert.False(first.IsSelected);
        Assert.Same(second, list.SelectedOption);
    }
}
