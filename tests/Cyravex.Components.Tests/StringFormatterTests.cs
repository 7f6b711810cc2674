/*
 * Checks that formatting inserts a JSON argument with nested braces unchanged, closing braces
 * included.
 */
using Cyravex.Shared;
using Xunit;

namespace Cyravex.Components.Tests;

public class StringFormatterTests
{
    [Fact]
    public void Format_keeps_the_closing_braces_of_an_inserted_nested_json_value()
    {
        var result = StringFormatter.Format("Payload: {0}", "{\"a\":{\"b\":1}}");

        Assert.Equal("Payload: {\"a\":{\"b\":1}}", result);
    }
}
