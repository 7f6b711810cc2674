/*
 * Bundles four Load instances, each given an empty Load by default and deep-copied by Clone.
 * Equality and hashing consider only Load, so two objects that differ only in the other three
 * compare equal. FindtMinConstantSpeed scans only Load's segments for the smallest nonzero
 * constant speed.
 */
using Shared.Common.DomainModel;

namespace Shared.Load.DomainModel.LoadCycle.DomainObjects
{
    public sealed class LoadCycleData : ICloneable<LoadCycleData>, IEquatable<LoadCycleData>
    {
        public Load Load { get; set; }
        public Load LoadAtPayload { get; set; }
        public Load LoadAtMechInput { get; set; }
        public Load LoadAtTransmissionInput { get; set; }

        public LoadCycleData Clone()
        {
            return new LoadCycleData
            {
                Load = Load.Clone(),
                LoadAtPayload = LoadAtPayload.Clone(),
                LoadAtMechInput = LoadAtMechInput.Clone(),
                LoadAtTransmissionInput = LoadAtTransmissionInput.Clone()
            };
        }

        public LoadCycleData()
        {
            Load = new Load();
            LoadAtPayload = new Load();
            LoadAtMechInput = new Load();
            LoadAtTransmissionInput = new Load();
        }

        public double? FindtMinConstantSpeed()
        {
            // A segment counts when its start and end speeds compare equal and are not zero; the
            // flag tells a real match apart from the MaxValue seed.
            bool isConstantSpeed = false;
            double tmp = double.MaxValue;
            foreach (var segment in Load.LoadSegments)
            {
                if (Siemens.Sizer.Significance.Compare.Double.IsEqual(segment.StartSpeed, segment.EndSpeed) && 
                    !Siemens.Sizer.Significance.Compare.Double.IsEqual(segment.StartSpeed, 0))
                {
                    isConstantSpeed = true;
                    tmp = Math.Min(Math.Abs(segment.StartSpeed), tmp);
                }
            }

            if (isConstantSpeed)
            {
                // Example: segments with start and end speeds (2,2), (-1.5,-1.5), (0,0) and (1,3)
                // leave 1.5, which is returned as 90; with no qualifying segment the result is
                // null.
                return tmp * 60;
            }

            return null;
        }


        public override bool Equals(object? obj)
        {
            return Equals(obj as LoadCycleData);
        }

        public bool Equals(LoadCycleData? other)
        {
            return other != null &&
                EqualityComparer<Load>.Default.Equals(Load, other.Load);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(Load);
        }
    }
}
