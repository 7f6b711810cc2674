/*
 * Tests that setting MessageIds to null after a non-empty list brings TooltipDuration back to 0.
 */
using Desktop.Common.UI.DataTypes;
using Xunit;

namespace Shared.Infrastructure.Tests;

public class SelectableItemWithInfoTests
{
    [Fact]
    public void Clearing_the_message_ids_resets_the_tooltip_duration()
    {
        var item = new SelectableItemWithInfo { MessageIds = ["a", "b"] };

        item.MessageIds = null;

        Assert.Equal(0, item.TooltipDuration);
    }
}
