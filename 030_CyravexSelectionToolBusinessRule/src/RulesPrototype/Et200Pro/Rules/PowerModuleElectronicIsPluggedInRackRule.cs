/*
 * Emits one result per rack-plugged module of an Et200Pro device that belongs to the
 * "PowermoduleElectronic" article group. Each result pairs the device with the module so the
 * investigator can check slot adjacency against interface modules.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Pro.Rules;

internal sealed class PowerModuleElectronicIsPluggedInRackRule : IRule<IEt200ProDevice>
{
    public IEnumerable<IResult> Execute(IEt200ProDevice device)
    {
        // Because results are yielded lazily, the device's plugged modules are queried again each
        // time the sequence is enumerated.
        var modules = device.PluggedModules.Where(m => m.IsMemberOfArticleGroup("PowermoduleElectronic"));
        foreach (var module in modules)
        {
            yield return new PowerModuleElectronicIsPluggedInRackResult(device, module);
        }
    }
}
