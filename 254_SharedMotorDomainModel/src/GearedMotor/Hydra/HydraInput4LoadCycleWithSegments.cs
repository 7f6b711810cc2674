/*
 * Bundles the inputs for one load-cycle-with-segments calculation: the segment load data, a
 * read-only list of gearbox data, a radial force and a lever arm, all fixed at construction. The
 * constructor refuses null for the three reference inputs, so Equals and GetHashCode can
 * dereference them without checks. Equality and hashing walk the same four members in the same
 * order, so two inputs that compare equal are built from matching parts.
 */
using System;
using System.Collections.Generic;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainModel.GearedMotor.Hydra
{
    public class HydraInput4LoadCycleWithSegments : EqualityComparerBase<HydraInput4LoadCycleWithSegments>
    {
        public HydraLoadData4LoadCycleWithSegments LoadData4LoadCycleWithSegments { get; }

        public IReadOnlyList<HydraGearBoxData> GearBoxData { get; }

        public RadialForce RadialForce { get; }

        public double LeverArm { get; }

        public HydraInput4LoadCycleWithSegments(HydraLoadData4LoadCycleWithSegments loadData4LoadCycleWithSegments, IReadOnlyList<HydraGearBoxData> gearBoxData, RadialForce radialForce, double leverArm)
        {
            // Each null check throws before the next property is set, so a failed construction
            // never hands back a partly filled object; the message string is passed as the
            // exception's first argument.
            LoadData4LoadCycleWithSegments = loadData4LoadCycleWithSegments
                ?? throw new ArgumentNullException($"Invalid null parameter: {nameof(loadData4LoadCycleWithSegments)}");

            GearBoxData = gearBoxData
                ?? throw new ArgumentNullException($"Invalid null parameter: {nameof(gearBoxData)}");

            RadialForce = radialForce 
                ?? throw new ArgumentNullException($"Invalid null parameter: {nameof(RadialForce)}");

            // LeverArm is a value type and needs no null check; any double, including zero or a
            // negative value, is accepted as given.
            LeverArm = leverArm;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var cmp = obj as HydraInput4LoadCycleWithSegments;

            if (cmp == null)
            {
                return false;
            }

            if (!EqualityComparer<HydraLoadData4LoadCycleWithSegments>.Default.Equals(LoadData4LoadCycleWithSegments, cmp.LoadData4LoadCycleWithSegments))
            {
                return false;
            }

            // Gearbox data is compared as a sequence rather than by list reference, so two
            // separately built lists with equal entries can match.
            if (!GearBoxData.SequenceEqualSafe(cmp.GearBoxData))
            {
                return false;
            }

            if (!EqualityComparer<RadialForce>.Default.Equals(RadialForce, cmp.RadialForce))
            {
                return false;
            }

            // The lever arm goes through Compare.Double.IsEqual instead of ==, the same helper the
            // other Hydra types use for their double values.
            if (!Compare.Double.IsEqual(LeverArm, cmp.LeverArm))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            var hash = new HashCode();

            hash.Add(EqualityComparer<HydraLoadData4LoadCycleWithSegments>.Default.GetHashCode(LoadData4LoadCycleWithSegments));
            hash.Add(GearBoxData.GetEnumerableHashCode());
            hash.Add(EqualityComparer<RadialForce>.Default.GetHashCode(RadialForce));
            hash.Add(LeverArm);

            return hash.ToHashCode();
        }
    }
}
