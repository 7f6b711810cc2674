// The input-item builders of the alien motor application requirements (the half of the class missing from the first commit).
using Desktop.Common.UI.Backend.Interfaces;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;

namespace Desktop.Motor.UI.Backend.Alien;

public partial class ApplicationRequirementsProvider
{
    /// <summary>
    /// A required value, read from and stored to the motor's attribute; the speed applies to rotary,
    /// the velocity to linear technologies, the load factors to both.
    /// </summary>
    private SingleNumericInputItem<AlienMotorAttributeId> HandleRequirement(AlienMotorAttributeId id, bool isAvailable)
    {
        var value = Motor.GetAttributeValue(id);
        return new SingleNumericInputItem<AlienMotorAttributeId>(value, newValue => Motor.SetAttributeValue(id, newValue),
            isAvailable: isAvailable, isValid: !isAvailable || CheckNumericValue(value));
    }

    private SingleNumericInputItem<AlienMotorAttributeId> HandleRequiredMaximumSpeed() =>
        HandleRequirement(AlienMotorAttributeId.ReqMaxSpeed, GetTechnology().IsRotaryTechnology());

    private SingleNumericInputItem<AlienMotorAttributeId> HandleRequiredMaximumVelocity() =>
        HandleRequirement(AlienMotorAttributeId.ReqMaxVelocity, GetTechnology().IsLinearTechnology());

    private SingleNumericInputItem<AlienMotorAttributeId> HandleRequiredBaseLoadWorkLoadFactor() =>
        HandleRequirement(AlienMotorAttributeId.ReqBaseLoadWorkLoadFactor, true);

    private SingleNumericInputItem<AlienMotorAttributeId> HandleRequiredOverloadWorkLoadFactor() =>
        HandleRequirement(AlienMotorAttributeId.ReqOverloadWorkLoadFactor, true);
}
