/*
 * Gives the adapter rules engine its multi-axis rules: no storage-triggered rules, CuaInfoRule as
 * the only graph-triggered rule and RemoveCua as the only graph-manipulation rule. Each
 * enumeration creates new rule instances.
 */
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

namespace Desktop.Multiaxis.Rules
{
    public class MultiAxisRulesProvider : IAdapterRuleProvider
    {
        public IEnumerable<IStorageTriggeredRule> StorageTriggeredRules
        {
            get
            {
                // An empty sequence is returned, not null.
                yield break;
            }
        }
        public IEnumerable<IGraphTriggeredRule> GraphTriggeredRules
        {
            get
            {
                yield return new CuaInfoRule();
            }
        }
        public IEnumerable<IGraphManipulationRule> GraphManipulationRules
        {
            get
            {
                yield return new RemoveCua();
            }
        }
    }
}
