/*
 * Hands the base carrier-module rule the modules it must not find on carrier modules: the device's
 * motor starters, found by a helper built on the current graph.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA
{
    public class MotorstarterNotAllowedOnCarrierModulesRule : BaseNotAllowedOnCarrierModulesRule
    { 
        protected override IEnumerable<Module> GetNotAllowedModules(Device inDevice)
        {
            var helper = new MotorstarterHelper(SolutionGraph, ProductService);
            return helper.GetMotorstarters(inDevice);
        }
    }
}
