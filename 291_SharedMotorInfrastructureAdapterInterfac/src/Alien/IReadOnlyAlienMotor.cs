using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;

/// <summary>
/// Read access to a third-party (alien) motor of an axis.
/// </summary>
public partial interface IReadOnlyAlienMotor : IReadOnlyNamedIdentifiable
{
    // Read by the desktop motor factories (176); the plug-in alien motor (180) implements them.
    Shared.Common.DomainModel.Commons.ArticleWithQuantity? GetArticle();

    Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue GetAttributeValue(AlienMotorAttributeId id);

    Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue GetPoleCount();

    bool GetIsSiemens();

    // Read by the motor printing (184); the plug-in alien motor (180) implements it.
    bool IsMotorSelected();

    string GetManufacturer();

    string GetOrderNumber();

    string GetShortName();

    Technology? GetTechnology();

    bool? GetOutputPulseFrequencyIsSelected();

    bool? GetSpeedLimitMaxInducedVoltageIsSelected();

    bool? GetPowerConnIsSelected();

    bool? GetSignalConnIsSelected();

    PowerCableConnector? GetPowerCableConnector();

    string GetPowerCableCrossSection();

    PowerCableVariant? GetPowerCableVariant();

    SignalConnector? GetSignalConnector();

    SignalType? GetSignalType();

    bool GetUsableAsSingleSafetyEncoder();

    bool GetUsableForDualEncoderSafety();
}

/// <summary>
/// Read and write access to a third-party (alien) motor of an axis.
/// </summary>
public partial interface IAlienMotor : IReadOnlyAlienMotor
{
    // Written by the alien motor validation broker (175).
    void SetValidateMotorValidationState(Shared.Common.Infrastructure.Commons.ValidationState validationState);

    void SetAlienMotorValidationResults(Shared.Motor.DomainModel.AlienMotor.DimensioningResults.AlienMotorDimensioningStatus dimStatus, Shared.Motor.DomainModel.DefaultVPM defaultVPM);

    void DeleteAlienMotorValidationResult();
}
