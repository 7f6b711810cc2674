/*
 * Status rule driven by persistent storage: it declares relevant property names, device or group
 * type Guids and an extensible group type, and its When and Then accept a nullable change set.
 */
using System;
using System.Collections.Generic;

using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

public interface IStorageTriggeredRule : IStatusRuleBase
{
	Guid[] DeviceorGroupTypeGuid { get; }

	ExtensibleGroupType? ExtGroupType { get; }

	IReadOnlyList<string> RelevantStoragePropertyNames { get; }

	bool When(IEnumerable<PersistentStorageChange>? changeSet);

	void Then(IStatusCalculationService statusCalculationService,
	          IPersistentStorage storage,
	          IReadOnlyGraph graph,
	          IEnumerable<PersistentStorageChange>? changeSet);
}
