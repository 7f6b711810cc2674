/*
 * Checks that after the engine fires a rule that resolved every Axis fact, Update on that rule's
 * FactLocator accepts the second asserted fact without throwing.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Xunit;

namespace Cyravex.Tests;

public class FactLocatorTests
{
    private sealed class Axis : IFact
    {
    }

    private sealed class AxisRule : Rule.Rule
    {
        public override bool When()
        {
            base.When();
            return FactLocator.Exists<Axis>(this);
        }

        /// <summary>
        /// ToList forces the enumeration, so both asserted facts are resolved before the test calls
        /// Update.
        /// </summary>
        public override void Then() => FactLocator.Resolve<Axis>(this).ToList();
    }

    [Fact]
    public void Every_resolved_fact_of_a_type_can_be_updated()
    {
        var engine = new RulesEngine();
        var rule = new AxisRule();
        engine.AddRule(rule);
        Axis first = new(), second = new();
        engine.Assert(first, second);
        engine.FireAllRules();

        var exception = Record.Exception(() => rule.FactLocator.Update(second));

        Assert.Null(exception);
    }
}
