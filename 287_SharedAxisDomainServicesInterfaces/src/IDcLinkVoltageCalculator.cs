using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.DomainServices.Interfaces;

/// <summary>
/// Computes the DC-link voltage of an axis from its line module and regulation mode (NaN: no value).
/// </summary>
public interface IDcLinkVoltageCalculator
{
    double CalculateDcLinkVoltage(AxisDriveType driveType, LineModule lineModule, AlmRegulationMode almRegulationMode);
}
