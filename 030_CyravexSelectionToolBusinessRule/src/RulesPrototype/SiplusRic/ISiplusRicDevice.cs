/*
 * Describes a device that may be linked to a controller, with flags for the connection, memory
 * cards and CPU presence, string identifiers, optional memory-card accessories and a CPU type
 * check.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.SiplusRic;

internal interface ISiplusRicDevice : IBusinessObject
{
    bool HasConnectionToController { get; }
    string ControllerDeviceType { get; }
    bool HasMemoryCard { get; }
    bool ControllerHasMemoryCard { get; }
    /// <summary>
    /// Nullable, so rules must handle a missing accessory before reading it.
    /// </summary>
    IAccessory? ControllerMemoryCard { get; }
    IAccessory? SoftwareMemoryCard { get; }
    string SoftwareDeviceId { get; }
    string ControllerDeviceId { get; }
    string CpuId { get; }
    bool ControllerHasCpu { get; }
    bool IsCpuOfType(string type);
}
