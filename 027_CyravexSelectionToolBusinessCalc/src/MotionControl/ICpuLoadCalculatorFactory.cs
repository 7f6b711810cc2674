/*
 * Builds an ICpuLoadCalculator for a device in a solution graph, either from the device alone or
 * for a given CpuMlfb string. It builds an IFailsafeDeviceAnalyzer from the graph alone.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Calculation.Failsafe;

namespace Cyravex.SelectionTool.Business.Calculation.MotionControl
{
    public interface ICpuLoadCalculatorFactory
    {
        ICpuLoadCalculator CreateLoadCalculator(Device forDevice, ISolutionGraph solutionGraph);

        ICpuLoadCalculator CreateLoadCalculator(string forCpuMlfb, Device device, ISolutionGraph solutionGraph);

        IFailsafeDeviceAnalyzer CreateFailsafeAnalyzer(ISolutionGraph solutionGraph);
    }
}
