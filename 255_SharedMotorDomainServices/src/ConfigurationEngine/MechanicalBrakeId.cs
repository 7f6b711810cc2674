using System.Collections.Generic;

namespace Shared.Motor.DomainServices.ConfigurationEngine;

/// <summary>
/// Motor order number combined with the brake's order number.
/// </summary>
public class MechanicalBrakeId
{
    /// <summary>
    /// Gets or sets the motor order number.
    /// </summary>
    public List<string> MotorOrderNumbers { get; private set; }

    /// <summary>
    /// Gets or sets the motor options.
    /// </summary>
    public List<string> MotorShortOptions { get; private set; }

    /// <summary>
    /// Gets or sets the brake order number.
    /// </summary>
    public List<string> BrakeOrderNumbers { get; private set; }

    /// <summary>
    /// Gets or sets the brake options.
    /// </summary>
    public List<string> BrakeShortOptions { get; private set; }

    /// <summary>
    /// Gets or sets the brake name.
    /// </summary>
    public List<string> BrakeNames { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="MechanicalBrakeId"/> class.
    /// </summary>
    public MechanicalBrakeId(List<string> motorId,
        List<string> mShortOption,
        List<string> articleNumber,
        List<string> shortOptions,
        List<string> brakeName)
    {
        // The lists are stored by reference, so changes the caller makes later show up in this
        // instance.
        MotorOrderNumbers = motorId;
        MotorShortOptions = mShortOption;
        BrakeOrderNumbers = articleNumber;
        BrakeShortOptions = shortOptions;
        BrakeNames = brakeName;
    }
}
