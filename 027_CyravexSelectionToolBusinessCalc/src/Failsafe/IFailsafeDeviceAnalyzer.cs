/*
 * Works from a CPU given as a CpuMlfb string together with a Device. It yields failsafe timing
 * data as IFailsafeDeviceTimingData, whose Valid flag says whether the figures apply. It also
 * answers safe kinematics questions and two unsupported-or-exceeded checks.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.Failsafe
{
    public interface IFailsafeDeviceAnalyzer
    {
        IFailsafeDeviceTimingData TimingData(Device forDevice, string withCpuMlfb);

        bool IsSafeKinematicsCapable(string cpuMlfb);

        bool IsSafeKinematicsEnabled(Device device);

        ValueWithUnit SafeKinematicsDefaultAdditionalRuntime(Device device);

        bool MultiCarrierSystemsUnsupportedOrExceeded(string cpuMlfb, Device device);

        bool SuperTrakUnsupportedOrExceeded(string cpuMlfb, Device device);
    }
}
