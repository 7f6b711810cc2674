/*
 * Reports true only when the Kinematics flag is set and at least one other bit remains after that
 * flag is removed.
 */
namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Calculation
{
    internal static class AxisTechnologyRequirementsExtensions
    {
        public static bool Mixed(this AxisTechnologyRequirements requirements)
        {
            return requirements.HasFlag(AxisTechnologyRequirements.Kinematics) && ((requirements ^ AxisTechnologyRequirements.Kinematics) != 0);
        }
    }
}
