/*
 * Supplies rules organised as rule groups.
 */
using System.Collections.Generic;
using Cyravex.Rule;

namespace Cyravex.Base.Rules;

public interface IRulesProvider
{
    IEnumerable<IRulesGroup> GetRulesGroups();
}
