/*
 * Answers queries over the product definition graph that link groups, option lists, their values
 * and conditioned actions. Each method walks from a group to its option lists, then to the list
 * values, then to the actions or the selections. Most results are lazy LINQ queries, so their work
 * and any exceptions happen when the caller enumerates them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.ProductDefinition.Model;
using Cyravex.Business.ProductDefinition.Model.BaseObjects;
using Cyravex.Business.ProductDefinition.Model.ConditionedActions;
using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Graph.Algorithms;
using Cyravex.XGraph;
using Block = Cyravex.Business.ProductDefinition.Model.BaseObjects.DeliveryElement;

namespace Cyravex.Business.ProductDefinition.Services
{
    public sealed class ProductDefinitionGraphService : IProductDefinitionGraphService
    {
        public IEnumerable<ConditionedAction> GetConditionedActionsForListInGroup(
            IProductDefinitionGraph graph,
            Model.Structure.Group   group
        )
        {
            // Options that are not OptionList are skipped. The conditioned actions of every value
            // of every list in the group are merged into one sequence.
            return graph.GetOptionsFromGroup(group).OfType<OptionList>()
                        .SelectMany(graph.GetOptionListValuesFromOption)
                        .SelectMany(graph.GetConditionedActionsFromInputElement);
        }

        public OptionList GetFirstVisibleOptionListForGroup(
            IProductDefinitionGraph graph,
            Model.Structure.Group   ipcComponentGroup
        )
        {
            // First throws InvalidOperationException at once if the group has no visible option
            // list.
            return graph.GetOptionsFromGroup(ipcComponentGroup).OfType<OptionList>().First(ol => ol.Visible);
        }

        public IEnumerable<OptionListValue> GetSelectedOptionListValues(
            IProductDefinitionGraph               graph,
            IEnumerable<Model.Structure.Group > groups
        )
        {
            // Each group must have exactly one OptionList, otherwise Single throws, but only when
            // the result is enumerated. Groups with no selection are skipped, and the first
            // selected entry is cast with as, giving null if it is not an OptionListValue.
            return groups.Select(
                                  component => graph.GetOptionsFromGroup(component).OfType<OptionList>().Single()
                                                    .Value.ListValue
                                 )
                         .Where(selectedOption => selectedOption.Count > 0)
                         .Select(selectedOption => selectedOption.First() as OptionListValue);
        }
        public IEnumerable<ConditionedAction> GetAllConditionedActionsOnListValue(
            IProductDefinitionGraph graph,
            OptionListValue         listValue
        )
        {
            // The value's list and that list's group set the search scope, so actions on every
            // list in the same group are checked.
            var group = graph.GetGroup(graph.GetOptionList(listValue));
            return GetConditionedActionsForListInGroup(graph, group)
                .Where(ca => GetConditionsOnOption(graph, ca, listValue).Any());
        }
        private IEnumerable<ConditionExpression> GetConditionsOnOption(
            IProductDefinitionGraph graph,
            ConditionedAction       ca,
            OptionListValue         listValueInCondition
        )
        {
            // An action matches if any operand of any of its condition expressions targets the
            // value. For example, with values V1 and V2 and an action conditioned on V1, the
            // action is returned for V1 but not for V2.
            return graph.GetConditionExpressions(ca)
                        .Where(
                               ce => graph.GetOperands(ce).Any(
                                                               op => op.Target == listValueInCondition
                                                              )
                              );
        }
    }
}
