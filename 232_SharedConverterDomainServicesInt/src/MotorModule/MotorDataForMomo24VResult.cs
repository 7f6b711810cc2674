using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainServices.Interfaces.MotorModule
{
    /// <summary>
    /// Result for a Motor with 24V DC Supply
    /// </summary>
    public sealed record MotorDataForMomo24VResult(string AxisId, AuxCurrentConsumption? CurrentConsumption, string? OrderNumber, bool IsSMI);
}
