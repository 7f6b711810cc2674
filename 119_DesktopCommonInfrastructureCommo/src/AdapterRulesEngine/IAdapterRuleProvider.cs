/*
 * Supplies storage-triggered, graph-triggered and graph-manipulation rules as three sequences,
 * which IAdapterRulesEngine.AddRules accepts.
 */
using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

public interface IAdapterRuleProvider
{
	IEnumerable<IStorageTriggeredRule> StorageTriggeredRules { get; }

	IEnumerable<IGraphTriggeredRule> GraphTriggeredRules { get; }

	IEnumerable<IGraphManipulationRule> GraphManipulationRules { get; }
}
