/*
 * Rule contract with a When test and a Then step, a settable fact locator, and lists collecting
 * constraint violations and conformities.
 */
using System.Collections.Generic;

namespace Cyravex.Rule
{
    public interface IRule
    {
        void Clear();

        IList<RuleConstraintViolation> ConstraintViolations { get; }

        IList<RuleConformity> Conformities { get; }

        string RuleType { get; }

        IFactLocator FactLocator { get; set; }

        string Name { get; }

        void Then();

        bool When();
    }
}
