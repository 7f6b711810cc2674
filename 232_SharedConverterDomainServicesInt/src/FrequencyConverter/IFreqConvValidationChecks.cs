/*
 * Declares validation checks for frequency converter dimensioning. Each check returns a status or
 * result object for one area: constraints between converter, motor and combination data, braking
 * resistor needs, energy dissipation, reluctance support, and motor reactor necessity. All checks
 * take results and product data that were computed before.
 */
using System.Collections.Generic;
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Converter.DomainServices.Interfaces.FrequencyConverter;

public interface IFreqConvValidationChecks
{
    FreqConvDimensioningStatusConstraints CheckConstraints(FreqConvProductData frequencyConverter, MotorDataForFreqConvDimensioning motorData,
        List<MotorFreqConvCombinationData> combinations, List<MotorConverterConfCombination> configurationCombinationConstraints,
        bool is4ReluctanceSystem, bool isAlienMotor);
    
    FreqConvDimensioningStatusBrakingResistor CheckBrakingResistorRequirements(FreqConvBrakingResistorDimensioningResults results,
        BrakingResistorData brakingResistorData, BrakingChopperData brakingChopperData,
        RegenerativeEnergyData regenerativeResults, BrakingResistorValidationType brakingResistorValidationType, bool customSolutionSelected);
    
    FreqConvDimensioningStatusEnergyDissipation CheckEnergyDissipationRequirements(RegenerativeEnergyData results,
        bool isFeedBackMainSupply, bool isBrakeResistorConfigured);
    
    ValidationResult CheckReluctanceSupport(FreqConvProductData frequencyConverter, bool is4ReluctanceSystem);

    /// <summary>
    /// Returns a plain bool warning flag rather than a status object. The reactor or filter type is
    /// nullable, so having no selection is a valid input.
    /// </summary>
    bool CheckMotorReactorNecessityWarning(TypeOfConstruction typeOfConstruction, int? outputReactorOrFilterType, bool isGroupDrive);
}
