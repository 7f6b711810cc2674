/*
 * Holds the motor-module values used when converters are arranged, adding currents to the shared
 * base data, and gives them value semantics. The constructor sets read-only properties once. Clone
 * rebuilds an instance through that constructor. Equals and GetHashCode both use the base class
 * result and then the same five currents.
 */
using System;

using Shared.Common.DomainModel;
using Shared.Converter.DomainModel.Common;

using Double = Siemens.Sizer.Significance.Compare.Double;

using ProductDimensions = Shared.Common.DomainModel.Commons.ProductDimensions;
using TypeOfConstruction = Shared.Common.DomainModel.Commons.Enums.TypeOfConstruction;

namespace Shared.Converter.DomainModel.MotorModule
{
    public sealed class MotorModuleDataForArrangement : ConverterDataForArrangement,
        ICloneable<MotorModuleDataForArrangement>, IEquatable<MotorModuleDataForArrangement>
    {
        public double MaxCurrent { get; }

        public double RatedCurrent { get; }

        public int? DCLinkCurrentCarryingCapacity { get; }

        public double? DcLinkCurrent { get; }

        public double? CurrentConsumption { get; }

        /// <summary>
        /// The argument order differs from the property order: dcLinkCurrent comes fourth, before
        /// frameSize. ratedPower, frameSize, baseTypeOrderNumber, dimensions and typeOfConstruction
        /// go to the base constructor.
        /// </summary>
        public MotorModuleDataForArrangement(double ratedPower, double maxCurrent, double ratedCurrent, double? dcLinkCurrent,
            string frameSize, string baseTypeOrderNumber, ProductDimensions dimensions, int? dcLinkCurrentCarryingCapacity,
            double? currentConsumption, TypeOfConstruction typeOfConstruction)
            : base(ratedPower, frameSize, baseTypeOrderNumber, dimensions, typeOfConstruction)
        {
            MaxCurrent                 = maxCurrent;
            RatedCurrent               = ratedCurrent;
            DCLinkCurrentCarryingCapacity = dcLinkCurrentCarryingCapacity;
            DcLinkCurrent              = dcLinkCurrent;
            CurrentConsumption         = currentConsumption;
        }

        public MotorModuleDataForArrangement Clone()
        {
            // Reference members are copied with ?.Clone(), so a null FrameSize,
            // BaseTypeOrderNumber or Dimensions stays null instead of throwing. The other members
            // are passed as they are, in constructor order.
            return new MotorModuleDataForArrangement(RatedPower, MaxCurrent, RatedCurrent, DcLinkCurrent, (string)FrameSize?.Clone(),
                (string)BaseTypeOrderNumber?.Clone(), Dimensions?.Clone(), DCLinkCurrentCarryingCapacity, CurrentConsumption, TypeOfConstruction);
        }

        public override bool Equals(object obj)
        {
            // A null, or an object of another type, becomes null through as, so the typed overload
            // returns false.
            return Equals(obj as MotorModuleDataForArrangement);
        }

        public bool Equals(MotorModuleDataForArrangement other)
        {
            // All doubles, nullable ones included, are compared with Double.IsEqual rather than
            // ==. The int? capacity uses plain ==, where two nulls count as equal.
            return other != null &&
                   base.Equals(other) &&
                   Double.IsEqual(MaxCurrent, other.MaxCurrent) &&
                   Double.IsEqual(RatedCurrent, other.RatedCurrent) &&
                   DCLinkCurrentCarryingCapacity == other.DCLinkCurrentCarryingCapacity &&
                   Double.IsEqual(DcLinkCurrent, other.DcLinkCurrent) &&
                   Double.IsEqual(CurrentConsumption, other.CurrentConsumption);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(base.GetHashCode(), MaxCurrent, RatedCurrent, DCLinkCurrentCarryingCapacity, DcLinkCurrent, CurrentConsumption);
        }
    }
}
