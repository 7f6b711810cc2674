/*
 * Chooses one interface module for the device and reports its network type.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.Rules
{
    internal class InterfaceModuleNetworkTypeRule : IRule<IDeviceWithInterfaceModule>
    {
        public IEnumerable<IResult> Execute(IDeviceWithInterfaceModule device)
        {
            IModule? interfaceModule = null;

            // The first module is kept, and it is replaced only when the kept module was set up by
            // the auto rule and the candidate was not. The result is the first user-set module, or
            // the first module if all were set up by the auto rule. Example with A(auto), B(auto),
            // C(user), D(user): A is kept over B, C replaces A, and C is kept over D.
            foreach (var pluggedModule in device.PluggedInterfaceModules)
            {
                if (interfaceModule == null)
                {
                    interfaceModule = pluggedModule;
                    continue;
                }

                //If the current interface module was initialized by rules
                //and the new module was initialized by the user, replace the current interface module
                if (IsInitialized(interfaceModule) && !IsInitialized(pluggedModule))
                {
                    interfaceModule = pluggedModule;
                }
            }

            // A device with no interface modules yields no results.
            if (interfaceModule == null)
            {
                yield break;
            }

            // The two groups are checked separately, so a module in both groups yields two results
            // and a module in neither yields none.
            if (interfaceModule.IsMemberOfArticleGroup("Profibus"))
            {
                yield return new ProfibusInterfaceModuleResult(device, interfaceModule);
            }

            if (interfaceModule.IsMemberOfArticleGroup("Profinet"))
            {
                yield return new ProfinetInterfaceModuleResult(device, interfaceModule);
            }
        }

        private static bool IsInitialized(IModule module) => module.IsPropertyTrue("InitializedByAutoRule");
    }
}
