/*
 * Lists the modules that a rule grouped under one slot position of a device.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific
{
    internal class ModulesPerSlotResult : BaseResult
    {
        public int SlotPosition { get; }

        public IReadOnlyList<IModule> Modules { get; }

        public ModulesPerSlotResult(int slotPosition, IEnumerable<IModule> modules, IBusinessObject associatedObject) : base(associatedObject)
        {
            SlotPosition = slotPosition;
            // ToList snapshots the modules, so Modules does not change with its source; a null
            // sequence makes ToList throw ArgumentNullException.
            Modules = modules.ToList();
        }
    }
}
