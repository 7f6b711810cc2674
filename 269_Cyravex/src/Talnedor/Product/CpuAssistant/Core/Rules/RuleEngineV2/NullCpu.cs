/*
 * Empty CPU returned when a device has no plugged CPU, reporting no memory card and no 4D-plus
 * kinematics capability.
 */
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2;

internal class NullCpu : NullModule, ICpu
{
    public IMemoryCard MemoryCard => null;
    public bool IsKinematic4DPlusCapable => false;
}
