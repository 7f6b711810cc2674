/*
 * Replaces each Et200SpHa terminal block reported as missing its required infeed with the closest
 * terminal block that has infeed, on the same module. For a redundant block, the right half
 * terminal block on the partner module is replaced too, using a right half variant derived from
 * the new left block. When no replacement article is found, the old block is left in place.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Enforcer
{
    /// <summary>
    /// Enforcer for replacing terminal blocks without required infeed with terminal blocks with required infeed.
    /// </summary>
    internal class TerminalBlockWithInfeedEnforcer : MultipartModuleBase, IEnforcer
    {
        /// <inheritdoc cref="IEnforcer.OldRuleId"/>
        public string OldRuleId => null;

        /// <inheritdoc cref="IEnforcer.PriorityGroup"/>
        public PriorityGroup PriorityGroup => PriorityGroups.Accessory;

        /// <inheritdoc cref="IEnforcer.Execute"/>
        public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
        {
            foreach (var result in results.Of<TerminalBlockWithMissingInfeedResult>())
            {
                ReplaceTerminalBlock(result.TerminalBlock, result.Device);
            }
        }

        private static void ReplaceTerminalBlock(IEt200SpHaTerminalBlock oldTerminalBlock, IEt200SpHaDevice device)
        {
            var module = oldTerminalBlock.Module;

            // Checked before anything is removed, so a failed lookup leaves the module unchanged.
            string mlfb = oldTerminalBlock.GetClosestTerminalBlockWithInfeedMlfb();
            if (mlfb == null)
            {
                return;
            }

            module.RemoveAccessory(oldTerminalBlock.Mlfb);
            var newLeft = module.AddAccessory(mlfb);

            // The right half is derived from newLeft rather than from the old block, so both
            // halves match the new infeed variant.
            if (oldTerminalBlock.IsRedundant)
            {
                ReplaceRightHalfTerminalBlockOf(oldTerminalBlock, newLeft, device);
            }
        }

        private static void ReplaceRightHalfTerminalBlockOf(IEt200SpHaTerminalBlock leftHalfTb, IAccessory newLeft, IEt200SpHaDevice device)
        {
            string mlfb = MatchingRightHalfTerminalBlockMlfb(newLeft);

            // Both the partner block and its replacement number must be found; otherwise the right
            // half keeps its old terminal block while the left already has the new one.
            var rightHalfTb = leftHalfTb.GetRedundantRightHalfTerminalBlock(device);
            if (rightHalfTb == null || mlfb == null)
            {
                return;
            }

            rightHalfTb.Module.RemoveAccessory(rightHalfTb.Mlfb);
            var newRight = rightHalfTb.Module.AddAccessory(mlfb);
            newRight.SetProperty("IsOrder", false); // mark as not-an-order, since user can not edit right half modules directly
            newRight.SetProperty("ProposedOrderQuantity", 0);
        }
    }
}
