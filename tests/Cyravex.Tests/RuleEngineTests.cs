/*
 * Exercises RulesEngine: rules are added, facts are asserted, and FireAllRules runs each rule's
 * Then when its When is true. MaxLengthRule sorts LengthFacts into violations (longer than 10) and
 * conformities, then inserts a CheckedFact holding the count. ReportRule needs that fact, so it
 * can fire only after MaxLengthRule even though it was added first. The engine collects
 * violations, conformities and the fired rules in firing order, and rejects a second rule with the
 * same name.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Xunit;

namespace Cyravex.Tests;

public class RuleEngineTests
{
    private sealed class LengthFact : IFact
    {
        public LengthFact(string name, int length)
        {
            Name = name;
            Length = length;
        }

        public string Name { get; }

        public int Length { get; }
    }

    private sealed class CheckedFact : IFact
    {
        public CheckedFact(int count) => Count = count;

        public int Count { get; }
    }

    /// <summary>Violated by every fact longer than the limit, passed by the others.</summary>
    private sealed class MaxLengthRule : Rule.Rule
    {
        public override bool When()
        {
            // The base When runs first and its result is discarded; only the fact check decides.
            base.When();
            return FactLocator.Exists<LengthFact>(this);
        }

        public override void Then()
        {
            // The facts are taken into a list once, so the count inserted at the end matches the
            // facts that were checked.
            var facts = FactLocator.Resolve<LengthFact>(this).ToList();
            foreach (var fact in facts)
            {
                // With the limit 10, "short" (3) becomes a conformity and "much too long" (13) a
                // violation.
                if (fact.Length > 10)
                    ConstraintViolations.Add(new RuleConstraintViolation(fact.Name, this));
                else
                    Conformities.Add(new RuleConformity { Object = fact.Name, Rule = this });
            }

            // Inserting this fact during Then is what turns ReportRule's When true in a later
            // pass.
            FactLocator.Insert(new CheckedFact(facts.Count), this);
        }
    }

    /// <summary>Waits for the fact the other rule inserts.</summary>
    private sealed class ReportRule : Rule.Rule
    {
        /// <summary>
        /// Stays -1 unless Then has run.
        /// </summary>
        public int Checked { get; private set; } = -1;

        public override bool When()
        {
            base.When();
            return FactLocator.Exists<CheckedFact>(this);
        }

        /// <summary>
        /// Single requires exactly one CheckedFact; here it carries 2, the number of LengthFacts.
        /// </summary>
        public override void Then() => Checked = FactLocator.Resolve<CheckedFact>(this).Single().Count;
    }

    [Fact]
    public void Engine_reports_passed_and_violated_rules_and_refires_waiting_rules()
    {
        var engine = new RulesEngine();
        var report = new ReportRule();
        var maxLength = new MaxLengthRule();
        engine.AddRule(report);
        engine.AddRule(maxLength);
        engine.Assert(new LengthFact("short", 3), new LengthFact("much too long", 13));

        engine.FireAllRules();

        Assert.Equal(new object[] { "much too long" }, engine.ConstraintViolations.Select(v => v.Object));
        Assert.Same(maxLength, engine.ConstraintViolations.Single().Rule);
        Assert.Equal(new object[] { "short" }, engine.Conformities.Select(c => c.Object));
        // The report rule came first but had no fact yet; the inserted fact fired it afterwards.
        Assert.Equal(2, report.Checked);
        // MaxLengthRule fired first and ReportRule only after the inserted fact, so the list is in
        // that order.
        Assert.Equal(new IRule[] { maxLength, report }, engine.FiredRules);
    }

    [Fact]
    public void Rule_names_must_be_unique()
    {
        var engine = new RulesEngine();
        engine.AddRule(new ReportRule());

        // Two instances of the same class count as the same name here, so the second add throws.
        Assert.Throws<RulesEngineException>(() => engine.AddRule(new ReportRule()));
    }
}
