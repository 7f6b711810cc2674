/*
 * Raises an error for each load-group row of an ET200BL device whose third value exceeds its
 * fourth.
 */
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using System.Collections.Generic;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL.Investigators
{
    internal sealed class LoadGroupExceededInvestigator : IInvestigator
    {
        private const int ExpectedRowValueCount = 4;
        private const string TextId = "ET200BL.LoadGroupExceededRule";

        public static string Id => TextId;
        public string OldRuleId => null;

        public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
        {
            var investigationDataObjects = results.In<IEt200BlDevice>().Of<HasLoadGroupResult>();

            foreach (var loadGroupResult in investigationDataObjects)
            {
                var row = loadGroupResult.LoadGroup.ItemArray;
                // The row must hold exactly four values, as HasLoadGroupRule already checks, and
                // both compared cells must be CalculationResult objects; a row with any other cell
                // type is skipped without an error. For example, cells 2 and 3 holding 10 and 8
                // give an error, while 8 and 10 give none.
                if (row.Length == ExpectedRowValueCount &&
                    row[2] is CalculationResult maxCurrentDraw &&
                    row[3] is CalculationResult currentDrawForConfiguration && 
                    maxCurrentDraw.ValueWithUnit > currentDrawForConfiguration.ValueWithUnit)
                    yield return new Message(Id, TextId, loadGroupResult.AssociatedObject, MessageType.Error);
            }
        }
    }
}
