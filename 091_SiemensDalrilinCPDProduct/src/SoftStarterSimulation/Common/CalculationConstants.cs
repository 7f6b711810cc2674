// Constants of the soft-starter calculation that the feeder reports (089) compare descriptions with.
namespace Siemens.Dalrilin.CPD.Product.SoftStarterSimulation.Common;

public static class CalculationConstants
{
    /// <summary>
    /// Postfix that SoftStarterDeviceSelector appends to a soft starter's description when it sits inside the delta.
    /// </summary>
    public const string InsideDeltaPostFix = "_InsideDelta";
}
