/*
 * Declares a contract for building suitability and detail display models. Most members return
 * sequences of SuitabilityDetailModel or DetailModel, a few return a single DetailModel, and
 * callers pass flags to shape the output.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Frontend;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Frontend.Common.Models;
public interface IGearedDetailFactory
{
    IEnumerable<SuitabilityDetailModel> GetSuitabilityData(bool showDetails);

    IEnumerable<SuitabilityDetailModel> GetMotorGearboxCombinationSuitability(bool showDetails);

    IEnumerable<SuitabilityDetailModel> GetGearBoxSuitabilityData(bool showDetails);

    IEnumerable<SuitabilityDetailModel> GetGearBoxProductDetailsData(bool showDetails);

    IEnumerable<SuitabilityDetailModel> GetMechanicalBrakeSuitabilityData(bool show, bool withEmergencyCheck);

    /// <summary>
    /// Combines three switches with a caller-supplied critical-move text, so a caller must decide
    /// all four values together.
    /// </summary>
    IEnumerable<SuitabilityDetailModel> GetMechanicalBrakingDetailsData(bool showWithoutMechanics, bool showDetails, bool withEmergencyCheck, string criticalMoveText);

    IEnumerable<SuitabilityDetailModel> GetMechanicalBrakeProductDetailsData(bool showDetails);

    DetailModel GetOperatingFrequency();

    DetailModel GetFieldWeakeningFactor();

    DetailModel GetMinConstantFrequency();

    IEnumerable<DetailModel> GetOperationsPointsMotorShaft();

    /// <summary>
    /// This is the only member that takes domain input: the caller supplies the motor currents per
    /// load.
    /// </summary>
    IEnumerable<DetailModel> GetElectricalData(MotorCurrentsForLoads motorCurrentsForLoads);

    IEnumerable<SuitabilityDetailModel> GetInertiaData();

    IEnumerable<SuitabilityDetailModel> GetIntegratedMotorData();

    IEnumerable<SuitabilityDetailModel> GetIntegratedConverterData();

    /// <summary>
    /// The explicit public modifier matches the default accessibility of interface members, so it
    /// changes nothing.
    /// </summary>
    public IEnumerable<SuitabilityDetailModel> GetRegenerativePowersData();
}
