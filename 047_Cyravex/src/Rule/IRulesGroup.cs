/*
 * Named group of rules with a NormalizedFunc member predicate.
 */
using System.Collections.Generic;

namespace Cyravex.Rule
{
    public interface IRulesGroup
    {
        NormalizedFunc MemberPredicate { get; }

        string Name { get; }

        ICollection<IRule> Rules { get; }
    }
}
