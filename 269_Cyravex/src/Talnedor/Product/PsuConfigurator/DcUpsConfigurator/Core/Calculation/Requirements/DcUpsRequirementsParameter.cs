/*
 * Requirement parameters; Undefined comes first, so an unset value reads as Undefined.
 */
namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation.Requirements
{
    internal enum DcUpsRequirementsParameter
    {
        Undefined,
        Current,
        Duration,
        MinimumBufferVoltage,
        TargetLifeTime,
        AmbientTemperature,
    }
}
