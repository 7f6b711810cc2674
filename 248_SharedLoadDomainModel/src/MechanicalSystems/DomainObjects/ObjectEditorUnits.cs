/*
 * Records which unit id each object-editor quantity uses: three moments of inertia, six lengths,
 * an angle, a density and two masses. The constructor gives every quantity its default unit, and
 * every property stays settable afterwards. Equals and GetHashCode both cover all thirteen
 * properties. Because those properties can change, an instance that is already stored as a
 * dictionary key or in a hash set must not be modified, or it can no longer be found there.
 */
using Siemens.Sizer.UnitHandling.Ids;
using System;

namespace Shared.Load.DomainModel.MechanicalSystems.DomainObjects
{
    [Serializable]
    public sealed class ObjectEditorUnits : IEquatable<ObjectEditorUnits>
    {
        public UnitId OwnInertiaUnitId { get; set; }

        public UnitId ParallelInertiaUnitId { get; set; }

        public UnitId SumInertiaUnitId { get; set; }

        public UnitId RadiusUnitId { get; set; }

        public UnitId AngleUnitId { get; set; }

        public UnitId DensityUnitId { get; set; }

        public UnitId MassUnitId { get; set; }

        public UnitId OuterRadiusUnitId { get; set; }

        public UnitId InnerRadiusUnitId { get; set; }

        public UnitId LengthUnitId { get; set; }

        public UnitId WidthUnitId { get; set; }

        public UnitId HeightUnitId { get; set; }

        public UnitId MassMissingUnitId { get; set; }

        /// <summary>
        /// Defaults: all three inertia properties use MomentOfInertia. The radius, outer radius,
        /// inner radius, length, width and height properties use EntityLength. Mass and MassMissing
        /// use EntityMass. Angle and density use their own units.
        /// </summary>
        public ObjectEditorUnits()
        {
            OwnInertiaUnitId = UnitId.MomentOfInertia;
            ParallelInertiaUnitId = UnitId.MomentOfInertia;
            SumInertiaUnitId = UnitId.MomentOfInertia;
            RadiusUnitId = UnitId.EntityLength;
            AngleUnitId = UnitId.Angle;
            DensityUnitId = UnitId.Density;
            MassUnitId = UnitId.EntityMass;
            OuterRadiusUnitId = UnitId.EntityLength;
            InnerRadiusUnitId = UnitId.EntityLength;
            LengthUnitId = UnitId.EntityLength;
            WidthUnitId = UnitId.EntityLength;
            HeightUnitId = UnitId.EntityLength;
            MassMissingUnitId = UnitId.EntityMass;
        }

        public override bool Equals(object? obj) => Equals(obj as ObjectEditorUnits);

        /// <summary>
        /// Compares all thirteen properties with ==. They appear in a different order from their
        /// declarations, so when adding a property, check the whole expression rather than just the
        /// end.
        /// </summary>
        public bool Equals(ObjectEditorUnits? other)
        {
            return other != null && OwnInertiaUnitId == other.OwnInertiaUnitId &&
                   ParallelInertiaUnitId == other.ParallelInertiaUnitId && SumInertiaUnitId == other.SumInertiaUnitId &&
                   RadiusUnitId == other.RadiusUnitId && AngleUnitId == other.AngleUnitId &&
                   MassUnitId == other.MassUnitId && OuterRadiusUnitId == other.OuterRadiusUnitId &&
                   InnerRadiusUnitId == other.InnerRadiusUnitId && LengthUnitId == other.LengthUnitId &&
                   WidthUnitId == other.WidthUnitId && HeightUnitId == other.HeightUnitId &&
                   DensityUnitId == other.DensityUnitId && MassMissingUnitId == other.MassMissingUnitId;
        }

        /// <summary>
        /// Adds the same thirteen properties that Equals compares, but in a different order. Only
        /// the set of properties matters for consistency with Equals. The resulting value is seeded
        /// per process and must not be persisted.
        /// </summary>
        public override int GetHashCode()
        {
            var hashCode = new HashCode();

            hashCode.Add(OwnInertiaUnitId);
            hashCode.Add(ParallelInertiaUnitId);
            hashCode.Add(SumInertiaUnitId);
            hashCode.Add(RadiusUnitId);
            hashCode.Add(AngleUnitId);
            hashCode.Add(MassUnitId);
            hashCode.Add(OuterRadiusUnitId);
            hashCode.Add(InnerRadiusUnitId);
            hashCode.Add(LengthUnitId);
            hashCode.Add(WidthUnitId);
            hashCode.Add(MassMissingUnitId);
            hashCode.Add(DensityUnitId);
            hashCode.Add(HeightUnitId);

            return hashCode.ToHashCode();
        }
    }
}
