/*
 * Declares queries over option lists and conditioned actions that take the graph as an argument on
 * each call, so one service can serve any product definition graph.
 */
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;

namespace Cyravex.Business.ProductDefinition.Model;

public interface IProductDefinitionGraphService
{
	IEnumerable<ConditionedAction> GetConditionedActionsForListInGroup(IProductDefinitionGraph graph, Group group);

	/// <summary>
	/// The result is nullable, so callers must check it before use.
	/// </summary>
	OptionList? GetFirstVisibleOptionListForGroup(IProductDefinitionGraph graph, Group ipcComponentGroup);

	IEnumerable<OptionListValue> GetSelectedOptionListValues(IProductDefinitionGraph graph, IEnumerable<Group> groups);
	
	IEnumerable<ConditionedAction> GetAllConditionedActionsOnListValue(IProductDefinitionGraph graph, OptionListValue listValue);
}
