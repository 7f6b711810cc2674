/*
 * Runs the load-group calculation for an ET200BL device and reports each row of the resulting
 * table as a load-group result.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.ET200BL.Rules
{
    internal sealed class HasLoadGroupRule : IRule<IEt200BlDevice>
    {
        private const int ExpectedRowValueCount = 4;
        public IEnumerable<IResult> Execute(IEt200BlDevice device)
        {
            var calculationResults = device.CalculateDataTable();

            foreach (System.Data.DataRow loadGroup in calculationResults.Rows)
            {
                // Rows without exactly four values are dropped here, so
                // LoadGroupExceededInvestigator only sees four-value rows.
                if (loadGroup.ItemArray.Length == ExpectedRowValueCount)
                    yield return new HasLoadGroupResult(device, loadGroup);
            }
        }
    }
}
