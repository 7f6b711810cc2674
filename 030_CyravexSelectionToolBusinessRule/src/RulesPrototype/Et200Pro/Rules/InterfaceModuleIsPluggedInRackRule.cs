/*
 * Emits one result per interface module of an Et200Pro device, pairing the device with the module
 * so the investigator can compare slot positions.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Pro.Rules
{
    internal sealed class InterfaceModuleIsPluggedInRackRule : IRule<IEt200ProDevice>
    {
        /// <summary>
        /// Lazy; because the device caches its interface module list, repeated enumeration reuses
        /// that list.
        /// </summary>
        public IEnumerable<IResult> Execute(IEt200ProDevice device) => device.PluggedInterfaceModules.Select(iM => new InterfaceModuleIsPluggedInRackResult(device, iM));
    }
}
