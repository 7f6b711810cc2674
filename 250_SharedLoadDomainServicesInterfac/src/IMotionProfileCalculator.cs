using Shared.Common.DomainModel;
using Shared.Load.DomainModel.MotionProfile;

namespace Shared.Load.DomainServices.Interfaces;

/// <inheritdoc cref="ICloneable{T}" />
public interface IMotionProfileCalculator : ICloneable<IMotionProfileCalculator>
{
    /// <summary>
    /// Calculates the motion profile of a load characteristic regarding the
    /// selected mechanical system and caculating measurement
    /// points if a load cycle exists <see cref="MotionProfileValidationResult.MeasurementPointsByLoadSegments" />
    /// at the end of the motion (that means at the travel distance, if defined).
    /// </summary>
    /// <returns><see cref="MotionProfileValidationResult"/> including all calcualtion results.</returns>
    MotionProfileValidationResult Calculate();
}
