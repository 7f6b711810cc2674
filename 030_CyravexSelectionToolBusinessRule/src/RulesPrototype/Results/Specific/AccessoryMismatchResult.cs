/*
 * Result tied to an IEt200SpHaDevice, which becomes the associated object. It carries one
 * interface module and the accessories listed as missing or excessive for it.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class AccessoryMismatchResult(
        IEt200SpHaDevice input,
        IEt200SpHaInterfaceModule interfaceModule,
        IEnumerable<IAccessory> missingAccessories,
        IEnumerable<IAccessory> excessiveAccessories) : IResult
    {
        public IBusinessObject AssociatedObject { get; } = input;

        public IEt200SpHaInterfaceModule InterfaceModule { get; } = interfaceModule;
        /// <summary>
        /// Both sequences are stored exactly as passed in. A lazy query handed over is therefore
        /// evaluated again on every read.
        /// </summary>
        public IEnumerable<IAccessory> MissingAccessories { get; } = missingAccessories;
        public IEnumerable<IAccessory> ExcessiveAccessories { get; } = excessiveAccessories;
    }
}
