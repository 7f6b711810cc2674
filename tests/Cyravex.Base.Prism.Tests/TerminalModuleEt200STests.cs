/*
 * Checks TerminalModuleEt200S.MapAccessoryMlfbsToInfeed with a product service that puts every
 * article in both the Terminalmodule and the NoInfeed groups.
 */
using Cyravex.Base.Prism.SelectionTool.Filters.Accessories.AccessoryType;
using Cyravex.Business.SelectionTool.Services;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>ET 200S terminal modules offered after an interface module: the infeed variants of the given ones.</summary>
public class TerminalModuleEt200STests
{
    [Fact]
    public void NonInfeedTerminalModulesWithoutInfeedVariantAreLeftOut()
    {
        var product = new Mock<IProductService>();
        product.Setup(p => p.IsMemberOfArticleGroup(It.IsAny<string>(), "Terminalmodule")).Returns(true);
        product.Setup(p => p.IsMemberOfArticleGroup(It.IsAny<string>(), "NoInfeed")).Returns(true);
        var filter = new TerminalModuleEt200S(product.Object, null);

        // Of the two order numbers only the first has an infeed variant, 3RK1903-0AB10 mapping to
        // 3RK1903-0AB00; the second is dropped from the result.
        var mapped = filter.MapAccessoryMlfbsToInfeed(new[] { "3RK1903-0AB10", "3RK1903-9ZZ10" });

        Assert.Equal(new[] { "3RK1903-0AB00" }, mapped);
    }
}
