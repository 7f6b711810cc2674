/*
 * A rule constraint whose Object is a key/value pair.
 */
using System.Collections.Generic;

namespace Cyravex.Rule
{
    public class KeyValueRuleConstraint<TKey, TValue> : RuleConstraint<KeyValuePair<TKey, TValue>>
    {
    }
}
