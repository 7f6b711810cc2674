/*
 * Engine contract: takes backend services and rule providers, initializes and deinitializes,
 * exposes graph and motion control, and optionally collects rule names.
 */
using System.Collections.Generic;

using Cyravex.Plugin;

namespace Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;

public interface IAdapterRulesEngine
{
	ICollection<string>? RuleNameLogger { get; set; }
	
	void SetTstServices(IBackendServiceContainer tstServices);
	
	void Initialize();
	
	void DeInitialize();
	
	IReadOnlyGraph GetGraph();

	IMotionControl GetMotionControl();
	
	void AddRules(IAdapterRuleProvider ruleProvider); 
}
