/*
 * Supplies the inherited carrier-module check with the modules it must not allow, namely the
 * device's Ex modules as found by ExModulesHelper over the current solution graph and product
 * service.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Calculation;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class ExModuleNotAllowedOnCarrierModulesRule : BaseNotAllowedOnCarrierModulesRule
    {
        protected override IEnumerable<Module> GetNotAllowedModules(Device inDevice)
        {
            return new ExModulesHelper(SolutionGraph, ProductService).GetExModules(inDevice);
        }
    }
}
