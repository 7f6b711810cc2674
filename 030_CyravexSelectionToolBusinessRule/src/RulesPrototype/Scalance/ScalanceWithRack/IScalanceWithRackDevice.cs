/*
 * Extends the switch device shape with racks: one rack for the switch itself, plus an indexed,
 * read-only list of extender racks.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance.ScalanceWithRack;

internal interface IScalanceWithRackDevice : IScalanceDevice
{
    IRack SwitchRack { get; }
    IReadOnlyList<IRack> ExtenderRacks { get; }
}
