/*
 * Adds a RuleId, under which pending flags and results are recorded per object.
 */
using System;

namespace Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

public interface IStatusRuleBase : IRuleBase
{
	Guid RuleId { get; }
}
