/*
 * Reports uninitialized interface modules and their uninitialized accessories. If either the
 * primary or the redundant interface module is uninitialized, both modules are reported, followed
 * by the accessories of each uninitialized one. Otherwise only the uninitialized accessories of
 * both modules are reported.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa.Rules
{
    internal class UninitializedImRule : IRule<IEt200SpHaDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpHaDevice input) =>
            HasUninitializedIm(input)
                ? ImResults(input)
                : UninitializedAccessoryResults(input);

        private static IEnumerable<IResult> ImResults(IEt200SpHaDevice input) {
            var im = input.InterfaceModule;
            // Both modules are reported here even when one of them is initialized; only the
            // accessory scan below is limited to the uninitialized ones.
            yield return new UninitializedModuleResult(input, im);
            var redundantIm = input.RedundantInterfaceModule;
            yield return new UninitializedModuleResult(input, redundantIm);
            if (!im.IsInitialized)
                foreach (var result in UninitializedAccessoryResults(im, input))
                    yield return result;
            if (!redundantIm.IsInitialized)
                foreach (var result in UninitializedAccessoryResults(redundantIm, input))
                    yield return result;
        }

        private static IEnumerable<IResult> UninitializedAccessoryResults(IEt200SpHaDevice input) {
            foreach (var result in UninitializedAccessoryResults(input.InterfaceModule, input))
                yield return result;
            foreach (var result in UninitializedAccessoryResults(input.RedundantInterfaceModule, input))
                yield return result;
        }

        /// <summary>
        /// Each accessory whose InitializedByAutoRule property is not true yields one
        /// UninitializedAccessoryResult; a module with no accessories yields nothing.
        /// </summary>
        private static IEnumerable<IResult> UninitializedAccessoryResults(IEt200SpHaInterfaceModule forIm, IEt200SpHaDevice input) =>
            forIm.Accessories()
                .Where(a => !IsInitialized(a))
                .Select(accessory => new UninitializedAccessoryResult(input, accessory));

        /// <summary>
        /// Both interface modules are read here and in the methods above without null checks, so
        /// the rule requires the device to have both set.
        /// </summary>
        private static bool HasUninitializedIm(IEt200SpHaDevice device) =>
            !device.InterfaceModule.IsInitialized || !device.RedundantInterfaceModule.IsInitialized;

        private static bool IsInitialized(IAccessory accessory) => accessory.IsPropertyTrue("InitializedByAutoRule");
    }
}
