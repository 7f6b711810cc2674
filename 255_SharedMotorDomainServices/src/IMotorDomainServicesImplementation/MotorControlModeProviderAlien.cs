using System;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums.AlienMotor;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation;

/// <summary>
///     Provides control modes for motor alien.
/// </summary>
public class MotorControlModeProviderAlien : EqualityComparerBase<MotorControlModeProviderAlien>,
    IControlModeProviderForAxis
{
    /// <summary>
    ///     The motor technology.
    /// </summary>
    public Technology MotorTechnology { get; }

    /// <summary>
    ///     Initializes a new instance of the <see cref="MotorControlModeProviderAlien" /> class.
    /// </summary>
    /// <param name="motorTechnology">The motor technology.</param>
    public MotorControlModeProviderAlien(Technology motorTechnology)
    {
        // Technology is the only state, so equality, hashing and cloning depend on it alone.
        MotorTechnology = motorTechnology;
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not MotorControlModeProviderAlien other)
        {
            return false;
        }

        // Technology is compared with !=, so it is compared by value when it is an enum.
        if (MotorTechnology != other.MotorTechnology)
        {
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return HashCode.Combine(MotorTechnology);
    }

    /// <inheritdoc />
    public IEnumerable<ControlMode> GetSupportedControlModes()
    {
        // Asynchronous (induction) motors run in the servo, vector and V/f control modes; synchronous
        // motors only in their default (servo) control mode. A new list is returned each time.
        return MotorTechnology == Technology.RotaryAsynchronous
            ? new List<ControlMode> { ControlMode.Servo, ControlMode.Vector, ControlMode.V_f }
            : new List<ControlMode> { MotorTechnology.GetDefaultControlMode() };
    }

    public IControlModeProviderForAxis Clone()
    {
        return new MotorControlModeProviderAlien(MotorTechnology);
    }
}
