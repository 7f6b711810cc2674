/*
 * Emits one error message for each NoCpuResult of an IS71500DriveControllerDevice, attached to
 * that result's device.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.S71500DriveController.Investigators
{
    internal class NoCpuInvestigator : IInvestigator
    {
        private const string TextId = "S71500DriveController.NoCpu";
        /// <summary>
        /// Id returns TextId, so every message uses the same string as both rule id and text id. No
        /// OldRuleId is passed to Message.
        /// </summary>
        public static string Id => TextId;

        public string? OldRuleId { get; } = null;

        public IEnumerable<IMessage> Investigate(IReadOnlyResultList results)
        {
            foreach (var result in results.Of<NoCpuResult<IS71500DriveControllerDevice>>())
            {
                yield return new Message(Id, TextId, result.Device, MessageType.Error);
            }
        }
    }
}
