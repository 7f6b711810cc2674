/*
 * Supplies the cable adapter rules to the rules engine: four storage-triggered rules, no
 * graph-triggered rules and one graph-manipulation rule. Each enumeration creates new rule
 * instances, and only the cable status rule receives the globalization service.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Shared.Common.Infrastructure.Globalization;


namespace Desktop.Cable.Infrastructure.Adapter.Rules
{
    public class CableRulesProvider : IAdapterRuleProvider
    {
        private readonly ISizerGlobalization _globalization;

        public CableRulesProvider(ISizerGlobalization globalization)
        {
            _globalization = globalization;
        }

        public IEnumerable<IStorageTriggeredRule> StorageTriggeredRules
        {
            get
            {
                yield return new AxisStatusCableConnectionsValidationRule(_globalization);
                yield return new HintMoreThanTwoEncodersInAxisRule();
                yield return new HintGantryEncoderNecessityRule();
                yield return new HintMainSubEncoderNecessityRule();
            }
        }

        public IEnumerable<IGraphTriggeredRule> GraphTriggeredRules
        {
            get
            {
                // yield break returns an empty sequence, not null.
                yield break;
            }
        }

        public IEnumerable<IGraphManipulationRule> GraphManipulationRules
        {
            get
            {
                yield return new DeleteCablesIfConnectedDeviceWasDeletedRule();
            }
        }
    }
}
