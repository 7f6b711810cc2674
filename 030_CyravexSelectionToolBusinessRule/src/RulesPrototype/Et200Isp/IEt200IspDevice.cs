/*
 * An ET200iSP device as seen by rules. It adds racks in a read-only list, a device id, and flags
 * for a redundant power supply and a redundant interface module. These sit on top of the
 * interface-module view it inherits.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Isp;

internal interface IEt200IspDevice : IDeviceWithInterfaceModule, IBusinessObject
{
    IReadOnlyList<IRack> Racks { get; }
    string DeviceId { get; }
    bool RedundantPowerSupply { get; }
    bool RedundantInterfaceModule { get; }
}
