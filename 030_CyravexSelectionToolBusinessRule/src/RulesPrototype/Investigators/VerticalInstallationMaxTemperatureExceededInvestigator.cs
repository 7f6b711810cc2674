/*
 * Turns each VerticalInstallationMaxTemperatureExceededResult into one failure message, with no
 * further filtering. The text id also serves as the message id. The associated object's name is
 * the only text parameter, and OldRuleId, which is null here, is passed along as well.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Investigators
{
	[ExcludeFromCodeCoverage]
    internal class VerticalInstallationMaxTemperatureExceededInvestigator : IInvestigator
    {
        private const string TextId = @"VerticalInstallationMaxTemperatureRule";

        public string OldRuleId => null;

    	/// <summary>
    	/// Creates an error message for each <seealso cref="VerticalInstallationMaxTemperatureExceededResult"/> result.
    	/// </summary>
    	/// <param name="results">Readonly result list</param>
        public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
        {
            // Deferred selection: one message per result on enumeration, so an empty result list
            // yields no messages.
            return results.Of<VerticalInstallationMaxTemperatureExceededResult>().Select(result =>
                                                                    new Message(TextId,
                                                                                TextId,
                                                                                result.AssociatedObject,
                                                                                MessageType.Failure,
                                                                                new[] { result.AssociatedObject.Identifiable.Name },
                                                                                OldRuleId));
        }
    }
}
