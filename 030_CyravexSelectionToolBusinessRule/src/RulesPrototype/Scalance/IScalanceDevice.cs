/*
 * Sets the base shape for switch devices: a business object with a device type identifier and a
 * single switch module.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Scalance;

internal interface IScalanceDevice : IBusinessObject
{
    string DeviceTypeId { get; }
    IModule Switch { get; }
}
