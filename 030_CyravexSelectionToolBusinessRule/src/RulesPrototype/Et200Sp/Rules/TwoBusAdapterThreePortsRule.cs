/*
 * Checks the first plugged interface module with article number 6ES7155-6AU30-0CN0, and yields one
 * result if that module has exactly two "BusAdapter" accessories and exactly four ports.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Rules
{
    internal class TwoBusAdapterThreePortsRule : IRule<IEt200SpDevice>
    {
        private const int TwoBusAdapters = 2;
        /// <summary>
        /// The four-port count is the case named a silent port; other port counts produce no
        /// result.
        /// </summary>
        private const int WithSilentPort = 4;

        public IEnumerable<IResult> Execute(IEt200SpDevice device)
        {
            var assignedIom =
                device.PluggedInterfaceModules.FirstOrDefault(m => m.Mlfb == "6ES7155-6AU30-0CN0");
            if (ModuleHasSilentPort(assignedIom))
            {
                yield return new TwoBusAdapterThreePortsResult(device, assignedIom);
            }
        }

        private static bool ModuleHasSilentPort(IModule? module)
        {
            // A missing module returns false before any accessory or port is read. Both counts
            // must match exactly, so three bus adapters or five ports also give no result.
            return module != null && BusAdaptersFrom(module).Count() == TwoBusAdapters && module.Ports().Count() == WithSilentPort;
        }

        private static IEnumerable<IAccessory> BusAdaptersFrom(IModule module)
        {
            return module.Accessories().Where(a => a.IsMemberOfArticleGroup("BusAdapter"));
        }
    }
}
