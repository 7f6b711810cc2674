/*
 * Reports that a linear motor supports only the servo control mode; instances hold no state, so
 * any two compare equal and share one constant hash code.
 */
using System.Collections.Generic;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation;

/// <summary>
///     Provides control modes for motor linear.
/// </summary>
public class MotorControlModeProviderLinear : EqualityComparerBase<MotorControlModeProviderLinear>,
    IControlModeProviderForAxis
{
    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        // There are no fields to compare, so any instance of this type equals any other.
        if (obj is not MotorControlModeProviderLinear)
        {
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // A fixed hash code matches Equals, which treats all instances as equal.
        return 769;
    }

    /// <inheritdoc />
    public IEnumerable<ControlMode> GetSupportedControlModes()
    {
        // A new list is built on each call, so a caller changing it does not affect other callers.
        return new List<ControlMode>
        {
            ControlMode.Servo
        };
    }

    /// <inheritdoc />
    public IControlModeProviderForAxis Clone()
    {
        return new MotorControlModeProviderLinear();
    }
}
