/*
 * One test puts an empty violations service mock into the Locator and builds the view model from a
 * single error whose object is a plain string, which is not a graph node.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.RulesViewer.ViewModels;
using Cyravex.Base.Services;
using Cyravex.Rule;
using Moq;
using Xunit;

namespace Cyravex.Base.Prism.Tests;

/// <summary>The rules viewer's list, built from the rule violations it is given.</summary>
[Collection("ServiceLocator")]
public class RulesViewerTests
{
    [Fact]
    public void AnErrorOnAnObjectOutsideTheSolutionGraphIsListedWithItsActions()
    {
        var violations = new Mock<IRuleViolationsInformationService>();
        Locator.Install(new Dictionary<Type, object> { [typeof(IRuleViolationsInformationService)] = violations.Object });

        var rules = new RulesContentViewModel([new RuleConstraintViolation { Object = "Plant", RuleType = "Error" }]);

        // The single message must not be hideable.
        Assert.False(rules.GetMessages().Single().CanHide);
        Assert.True(rules.ErrorExists());
    }
}
