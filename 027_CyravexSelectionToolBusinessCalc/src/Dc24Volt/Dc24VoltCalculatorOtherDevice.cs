/*
 * Takes currents from the device's own property container rather than from product data, using
 * values the device defines. Each missing value is derived from the other. A 1L interface is
 * needed when the resulting peak current is positive.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.SelectionTool.Business.Calculation.Dc24Volt;

internal class Dc24VoltCalculatorOtherDevice : Dc24VoltDefaultCalculator
{
    public Dc24VoltCalculatorOtherDevice(IProductService productService) : base(productService)
    { }

    public override bool AreCurrentsDefinedByUser => false;

    public override double GetCurrentConsumption(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        return GetNominalCurrent(solutionGraph.GetDevice(networkInterface));
    }

    public override double GetCurrentConsumption(ISolutionGraph solutionGraph, Article articleInSegment)
    {
        return GetNominalCurrent(solutionGraph.GetDevice(articleInSegment));
    }

    public override double GetCurrentConsumptionMax(ISolutionGraph solutionGraph, NetworkInterface networkInterface)
    {
        return GetPeakCurrent(solutionGraph.GetDevice(networkInterface));
    }

    /// <summary>
    /// A nominal value of zero (within 1e-12) is replaced by a positive peak, e.g. nominal 0 with
    /// peak 2 gives 2.
    /// </summary>
    private static double GetNominalCurrent(Device device)
    {
        var peakCurrent    = GetDoubleFromPropertiesContainer(device, "OtherDevicePeakCurrent");
        var nominalCurrent = GetDoubleFromPropertiesContainer(device, "OtherDeviceNominalCurrent");
        if (Math.Abs(nominalCurrent) < 1e-12 && peakCurrent > 0)
        {
            return peakCurrent;
        }

        return nominalCurrent;
    }

    /// <summary>
    /// A peak of zero is replaced by 1.5 times a positive nominal, e.g. nominal 2 gives 3. A
    /// negative peak is returned unchanged.
    /// </summary>
    private static double GetPeakCurrent(Device device)
    {
        var peakCurrent    = GetDoubleFromPropertiesContainer(device, "OtherDevicePeakCurrent");
        var nominalCurrent = GetDoubleFromPropertiesContainer(device, "OtherDeviceNominalCurrent");
        if (Math.Abs(peakCurrent) < 1e-12 && nominalCurrent > 0)
        {
            return nominalCurrent * 1.5;
        }

        return peakCurrent;
    }

    /// <summary>
    /// True when peak is positive, or when peak is zero and nominal positive.
    /// </summary>
    public override bool NeedsNetworkInterface1L(ISolutionGraph solutionGraph, Article article)
    {
        return GetPeakCurrent(solutionGraph.GetDevice(article)) > 0;
    }
}
