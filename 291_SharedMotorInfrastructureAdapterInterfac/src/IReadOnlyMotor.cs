using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to the motor of an axis (catalogue motor, drive system or drive train).
/// </summary>
public partial interface IReadOnlyMotor : IReadOnlyNamedIdentifiable
{
    /// <summary>Order number of the selected base type (empty while none is selected).</summary>
    string GetSelectedBaseTypeOrderNumber();

    /// <summary>Product data key of the selected base type.</summary>
    MotorProductDataId GetSelectedBaseTypeDataId();

    /// <summary>How the inverter is mounted on the motor (drive system), null if it is a plain motor.</summary>
    InverterMounting? GetInverterMounting();

    /// <summary>Stored state of the motor validation.</summary>
    Shared.Common.Infrastructure.Commons.ValidationState GetValidateMotorValidationState();

    // Read by the desktop motor factories (176); the plug-in motor (180) implements them.
    bool IsGearedMotor();

    bool IsDriveTrain();

    Shared.Motor.DomainModel.AllMotorOrderNumbers GetAllMotorOrderNumbers(string inverterBaseType);

    /// <summary>Order numbers the configuration starts from.</summary>
    Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers GetOrderNumbersForConfiguration();

    Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers GetGearBoxOrderNumbers();

    Siemens.Sizer.ConfigurationEngineInterface.IOrderNumbers GetDriveSystemInverterOrderNumbers(string baseTypeOrderNumber);

    IEnumerable<Shared.Common.DomainModel.Commons.ArticleWithQuantity> GetArticlesFromMotorContainer();

    IEnumerable<Shared.Common.DomainModel.Commons.ArticleWithQuantity> GetArticlesFromConverterContainer4DriveSystem();

    IEnumerable<Shared.Common.DomainModel.Commons.ArticleWithQuantity> GetArticlesFromAdapterGearedContainer();

    Shared.Motor.DomainModel.LinearMotor.LinearMotorProductDataId GetSelectedLinearBaseTypeDataId();

    Shared.Motor.DomainModel.LinearMotor.LinearMotorDimSpecs GetLinearMotorDimSpecs();

    Shared.Motor.DomainModel.MotorDimensioningSpecifications GetMotorDimensioningSpecifications(Shared.Common.DomainModel.Commons.Enums.ControlMode selectedControlMode);

    Shared.Motor.DomainModel.GearedDimensioningSpecifications GetGearedDimensioningSpecifications(Shared.Common.DomainModel.Commons.Enums.ControlMode selectedControlMode);

    Shared.Motor.DomainModel.GearedSpecificDimSpecs GetGearedSpecificDimSpecs();

    Shared.Motor.DomainModel.LoadData.LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection();

    BrakeRequired? GetBrakeRequired();

    Connection? GetConnectionType();

    PulseFrequency? GetPulseFrequency();

    MountingPositions GetMountingPosition();

    OutputSide GetOutputSide();

    GearLubricant? GetRequiredGearLubricant();

    /// <summary>Consequences of the stored configuration.</summary>
    Dictionary<string, object> GetConfigurationConsequences();

    double? GetSumOfMotorInertia();

    /// <summary>
    /// The output frequency the motor needs from its converter, as its last validation stored it (null when not validated).
    /// </summary>
    double? GetRequiredOutputFrequency();

    /// <summary>Product filter of the motor selection (180 implements it; 163 and 181 read it).</summary>
    Shared.Common.DomainModel.Commons.ProductFilter.ProductFilterSettings GetProductFilterSettings();

    /// <summary>Assumed length of the motor cable (180 implements it; 180's extra-low-voltage cable defaults and 181 read it).</summary>
    Siemens.Sizer.Significance.SZDouble GetAssumedMotorCableLength();
}
