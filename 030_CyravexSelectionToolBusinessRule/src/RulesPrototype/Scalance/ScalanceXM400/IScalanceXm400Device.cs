/*
 * Adds a sequence of power supply modules to the rack-based switch device, so a device of this
 * shape carries the switch module, the switch rack, extender racks and power supplies together.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceWithRack;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceXM400;

internal interface IScalanceXm400Device : IScalanceWithRackDevice
{
    IEnumerable<IModule> PowerSupplies { get; }
}
