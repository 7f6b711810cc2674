/*
 * Walks the device's terminal blocks in enumeration order. It reports each non-pseudo block
 * without infeed that directly follows a D-Sub block, ignoring pseudo-article blocks when deciding
 * what directly follows.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules
{
    internal class TerminalBlockWithMissingInfeedAfterDSubRule : MultipartModuleBase, IRule<IEt200SpHaDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpHaDevice device)
        {
            IEt200SpHaTerminalBlock? previousTerminalBlock = null;
            foreach (var terminalBlock in device.TerminalBlocks)
            {
                // Pseudo blocks are skipped before previousTerminalBlock is updated, so a D-Sub,
                // then a pseudo block, then a block without infeed still yields a result.
                if (terminalBlock.IsPseudoArticle)
                    continue;
                    
                if (previousTerminalBlock is not null
                    && previousTerminalBlock.IsDSub
                    && !terminalBlock.WithInfeed)
                {
                    yield return
                        new TerminalBlockWithMissingInfeedResult(device, terminalBlock);
                }

                previousTerminalBlock = terminalBlock;
            }
        }
    }
}
