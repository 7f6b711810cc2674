/*
 * A generic class without members of its own that implements IRulePassedFact for any rule type T.
 */
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;

public class OptionRulePassedFact<T> : IRulePassedFact<T>
	where T : IRule;
