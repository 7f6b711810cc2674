/*
 * Reports a terminal block on an ET 200SP HA device that lacks an infeed.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class TerminalBlockWithMissingInfeedResult : BaseResult
    {
        /// <summary>
        /// Plain public fields set in the constructor, where Device repeats the associated object
        /// with its ET 200SP HA type.
        /// </summary>
        public IEt200SpHaTerminalBlock TerminalBlock;
        public IEt200SpHaDevice Device;
        public TerminalBlockWithMissingInfeedResult(IEt200SpHaDevice device, IEt200SpHaTerminalBlock terminalBlock) : base(device)
        {
            Device = device;
            TerminalBlock = terminalBlock;
        }
    }
}
