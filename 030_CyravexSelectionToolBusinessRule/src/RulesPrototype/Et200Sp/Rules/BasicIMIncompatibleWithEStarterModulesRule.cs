/*
 * Flags a device whose first rack holds an interface module with one fixed Mlfb while any plugged
 * module belongs to the EStarter article group. It yields at most one
 * BasicIMIncompatibleWithEStarterModulesResult naming that slot. A device with no rack, no
 * EStarter module or no such slot yields nothing.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules
{
    #nullable enable
    internal class BasicIMIncompatibleWithEStarterModulesRule : IRule<IEt200SpDevice>
    {
        public IEnumerable<IResult> Execute(IEt200SpDevice device)
        {
            // Only the first rack is searched for the interface module.
            var rack = device.Racks.FirstOrDefault();
            if (rack == null)
                yield break;

            if (!HasEStarter(device))
                yield break;

            var basicImSlot = GetBasicImSlot(rack);
            if (basicImSlot == null) 
                yield break;

            yield return new BasicIMIncompatibleWithEStarterModulesResult(device, basicImSlot);
        }

        private static bool HasEStarter(IEt200SpDevice device)
        {
            var modules = device.PluggedModules;
            // A null module list counts as having no EStarter.
            return modules != null && HasEStarterModule(modules);
        }

        private static ISlot? GetBasicImSlot(IRack rack)
        {
            if (rack == null)
                return null;

            // Only the first module of each slot is compared, so a match in a later module of the
            // same slot is not found.
            return rack.Slots.FirstOrDefault(slot => IsBasicIm(slot.Modules.FirstOrDefault()));
        }

        private static bool IsEStarter(IModule? module)
        {
            if (module == null) return false;
            return module.IsMemberOfArticleGroup("EStarter");
        }

        private static bool HasEStarterModule(IEnumerable<IModule> modules)
        {
            return modules.Any(IsEStarter);
        }

        private static bool IsBasicIm(IModule? module)
        {
            return module?.Mlfb == "6ES7155-6AR01-0AN0";
        }
    }
        
}
