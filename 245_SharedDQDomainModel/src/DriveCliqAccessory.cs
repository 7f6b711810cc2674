/*
 * Describes a DriveCliq accessory by order data, type and its two connectors, with member-wise
 * copy, equality and hashing over the same six properties.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.DomainModel.Enums;

namespace Shared.DQ.DomainModel;

public class DriveCliqAccessory : ICloneable<DriveCliqAccessory>, IEquatable<DriveCliqAccessory>
{
    public string OrderNumber { get; set; }

    public string ShortOptions { get; set; }

    public string Description { get; set; }

    public DriveCliqAccessoryType Type { get; set; }

    public DriveCliqConnector ModuleEndConnector { get; set; }

    public DriveCliqConnector MotorEndConnector { get; set; }

    public DriveCliqAccessory Clone()
    {
        // Copies the six properties one by one; the connector values are assigned as they are, not
        // cloned.
        return new DriveCliqAccessory()
        {
            OrderNumber = OrderNumber,
            ShortOptions = ShortOptions,
            Description = Description,
            Type = Type,
            ModuleEndConnector = ModuleEndConnector,
            MotorEndConnector = MotorEndConnector
        };
    }
    
    public override bool Equals(object obj)
    {
        return Equals(obj as DriveCliqAccessory);
    }

    public bool Equals(DriveCliqAccessory other)
    {
        // Has no same-instance shortcut; a null or non-accessory argument fails at the first
        // check, and the strings compare by value with ==.
        return other != null &&
               OrderNumber == other.OrderNumber &&
               ShortOptions == other.ShortOptions &&
               Description == other.Description &&
               Type == other.Type &&
               ModuleEndConnector == other.ModuleEndConnector &&
               MotorEndConnector == other.MotorEndConnector;
    }

    /// <summary>
    /// Uses the same six members as Equals, so equal accessories get the same hash.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(OrderNumber, ShortOptions, Description, Type,
                                                          ModuleEndConnector, MotorEndConnector);
}
