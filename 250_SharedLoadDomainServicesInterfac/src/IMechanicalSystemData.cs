using Shared.Common.DomainModel.Commons;

namespace Shared.Load.DomainServices.Interfaces;

/// <summary>
/// A mechanical system has <see cref="MechanicalModelData"/> and/or
/// load inertia reflected to the spindle-mechanics for calculations.
/// Both peaces of information can be retrieved by this interface.
/// </summary>
public interface IMechanicalSystemData
{
    /// <summary>
    /// Get all model data coming from a user input.
    /// </summary>
    /// <returns>The mechanical model data.</returns>
    MechanicalModelData GetMechanicalModelData();

    /// <summary>
    /// Get the sum of all loads in kgm² reflected to the spindle-mechanics
    /// regarding the used transmission.
    /// </summary>
    /// <returns>
    /// Null if the spindle-mechanics is not used,
    /// the calculation is not possible with the provided values or the transmission is not known.
    /// </returns>
    double? GetSumOfLoadInertia4SpindleMechanics();
}
