/*
 * A business object whose device properties are read through DeviceProperties.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

internal interface IDeviceWithProperties : IBusinessObject
{
    IDeviceProperties DeviceProperties { get; }
}
