/*
 * Holds a fixed snapshot of the modules in one load group. Later changes to the source sequence
 * are not reflected.
 */
using System.Collections.Generic;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200SpHa;

internal class Et200SpHaLoadGroup : IEt200SpHaLoadGroup
{
    public Et200SpHaLoadGroup(IEnumerable<IModule> modules)
    {
        Modules = modules.ToList();
    }

    public IReadOnlyList<IModule> Modules { get; }
}
