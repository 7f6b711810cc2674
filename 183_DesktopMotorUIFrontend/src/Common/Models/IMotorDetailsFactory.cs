/*
 * Declares the motor-side contract for producing suitability and detail display models. Its
 * nullability annotations tell callers which results may be null and which inputs must not be.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Frontend;
using Shared.Common.DomainModel.Commons.Annotations;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.MechanicalBrake;

using JetBrains.Annotations;
namespace Desktop.Motor.UI.Frontend.Common.Models;

public interface IMotorDetailsFactory
{
    [NotNull]
    IEnumerable<SuitabilityDetailModel> GetSuitabilityData(bool showDetails);

    [NotNull]
    IEnumerable<SuitabilityDetailModel> GetInertiaData();

    [NotNull]
    IEnumerable<SuitabilityDetailModel> GetMechanicalBrakeSuitabilityData(bool show, bool withEmergencyStopCheck);

    [NotNull]
    IEnumerable<DetailModel> GetMotorOperationsPoints();

    /// <summary>
    /// May return null, so callers must check the result before use; GetFieldWeakeningFactor below
    /// is annotated the same way.
    /// </summary>
    [CanBeNull]
    DetailModel GetOperatingFrequency();

    [CanBeNull]
    DetailModel GetFieldWeakeningFactor();

    [NotNull]
    IEnumerable<SuitabilityDetailModel> GetMechanicalBrakeProductDetailsData(bool showDetails, [NotNull] MechanicalBrakeCatalogData mechBrakeCatalogData,
                                                                             [NotNull] BrakingDetails brakingDetails, bool isMotorDataAvailable);

    [NotNull]
    IEnumerable<SuitabilityDetailModel> GetMechanicalBrakingDetailsData(bool showDetails, [NotNull] MechanicalBrakeDimensioningData dimensioningData,
                                                                        bool isMotorDataAvailable);

    /// <summary>
    /// Overload of the parameterless GetInertiaData that takes the complete dimensioning data as an
    /// argument.
    /// </summary>
    [NotNull]
    IEnumerable<SuitabilityDetailModel> GetInertiaData([NotNull] MotorCompleteDimensioningData completeDimensioningData);
}
