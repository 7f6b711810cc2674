/*
 * Checks that the article model loaded with the <M><N> rule gives ABCXY for the value ABC+X+Y,
 * dropping the plus signs.
 */
using com.siemens.pridarex.logikleser.modell;
using Xunit;

namespace ConfigurationEngines.Tests;

public class ArticleModelPlaceholderTests
{
    [Fact]
    public void N_placeholder_gives_the_plus_options_without_their_plus_signs()
    {
        var factory = new Modellfabrik(Modellfabrik.PUFFERSPEICHER);
        factory.put([LogicModelTests.Model("", "article", "MLFB", "A\t*\t<M><N>")]);

        Assert.Equal("ABCXY", factory.get("article").getWert("ABC+X+Y"));
    }
}
