using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Mp;

/// <summary>
/// An ET 200MP device as the rules see it: its racks, plugged modules and device properties.
/// </summary>
internal interface IEt200MpDevice : IWithPluggedModulesDevice, ISiplusExtremeDevice
{
}
