using Shared.Common.DomainModel.Commons;

namespace Shared.Converter.DomainServices.Interfaces.LineModule;

/// <summary>
/// Provides the adjusted max drive line-up under the given configuration.
/// </summary>
public interface IMaxDriveLineUpProvider
{
    /// <summary>
    /// The adjusted line-up depends on the ambient conditions, the parallel connection count and
    /// optional voltages, where null means not known.
    /// </summary>
    double GetAdjustedMaxDriveLineUp(AmbientConditions ambientConditions,
        int numberOfParallelConnections, double? calculatedMinUnderVoltage, double? lineVoltage);
}
