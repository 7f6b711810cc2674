/*
 * Models a DriveCliq cable offer: order data, three boolean traits, a provider endpoint id, both
 * connectors, two optional lengths, a length step and a speed. All thirteen properties are
 * settable. Clone copies each one into a fresh instance, Equals compares each one, with the two
 * optional lengths going through Double.IsEqual, and GetHashCode stays consistent with that
 * comparison.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel.Enums;
using Siemens.Sizer.Significance;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.DQ.DomainModel;

public class DriveCliqCable : ICloneable<DriveCliqCable>, IEquatable<DriveCliqCable>
{
    public string OrderNumber { get; set; }

    public string ShortOptions { get; set; }

    public string Description { get; set; }

    public bool Has24VCore { get; set; }

    public bool IsTrailable { get; set; }
    
    public bool IsBundled { get; set; }

    public string ProviderEndpointId { get; set; }

    public DriveCliqConnector ModuleEndConnector { get; set; }

    public DriveCliqConnector MotorEndConnector { get; set; }
    
    public SZDouble? FixedLength { get; set; }
    
    public SZDouble? VarLengthMax { get; set; }

    public DriveCliqLengthStep LengthStep { get; set; }

    public Speed Speed { get; set; }

    public DriveCliqCable Clone()
    {
        // Property values, including the nullable lengths and the connectors, are assigned as they
        // stand; no nested value is cloned.
        return new DriveCliqCable()
        {
            Description = Description,
            FixedLength = FixedLength,
            Has24VCore = Has24VCore,
            IsTrailable = IsTrailable,
            IsBundled = IsBundled,
            ProviderEndpointId = ProviderEndpointId,
            LengthStep = LengthStep,
            ModuleEndConnector = ModuleEndConnector,
            MotorEndConnector = MotorEndConnector,
            OrderNumber = OrderNumber,
            ShortOptions = ShortOptions,
            VarLengthMax = VarLengthMax,
            Speed = Speed
        };
    }

    public override bool Equals(object obj)
    {
        return Equals(obj as DriveCliqCable);
    }

    public bool Equals(DriveCliqCable other)
    {
        // Has no same-instance shortcut; a null or non-cable argument returns false at the first
        // check. Strings and booleans compare exactly, so cables that differ only in description
        // are unequal.
        return other != null &&
               OrderNumber == other.OrderNumber &&
               ShortOptions == other.ShortOptions &&
               Description == other.Description &&
               Has24VCore == other.Has24VCore &&
               IsTrailable == other.IsTrailable &&
               IsBundled == other.IsBundled &&
               ProviderEndpointId == other.ProviderEndpointId &&
               ModuleEndConnector == other.ModuleEndConnector &&
               MotorEndConnector == other.MotorEndConnector &&
               Double.IsEqual(FixedLength, other.FixedLength) &&
               Double.IsEqual(VarLengthMax, other.VarLengthMax) &&
               LengthStep == other.LengthStep &&
               Speed == other.Speed;
    }

    public override int GetHashCode()
    {
        // Adds the same thirteen members that Equals compares; of the two lengths, which Equals
        // compares within a tolerance, only whether each is set.
        var hash = new HashCode();
        hash.Add(OrderNumber);
        hash.Add(ShortOptions);
        hash.Add(Description);
        hash.Add(Has24VCore);
        hash.Add(IsTrailable);
        hash.Add(IsBundled);
        hash.Add(ProviderEndpointId);
        hash.Add(ModuleEndConnector);
        hash.Add(MotorEndConnector);
        hash.Add(FixedLength.HasValue);
        hash.Add(VarLengthMax.HasValue);
        hash.Add(LengthStep);
        hash.Add(Speed);
        return hash.ToHashCode();
    }
}
