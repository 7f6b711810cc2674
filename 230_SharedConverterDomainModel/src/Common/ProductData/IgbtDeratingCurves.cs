/*
 * Holds five immutable two-dimensional curves keyed by a load cycle duration factor of 15, 20, 30,
 * 45 or 60, with value-based equality and deep copying. The constructor only stores the references
 * it is given, so a caller that needs an independent instance must go through Clone. Equals
 * compares the five curves pairwise in a fixed order, and GetHashCode combines the same five
 * members, so both work over the same set of fields.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;

namespace Shared.Converter.DomainModel.Common.ProductData
{
    public class IgbtDeratingCurves : EqualityComparerBase<IgbtDeratingCurves>, ICloneable<IgbtDeratingCurves>
    {
        public CurveData2D LoadCycleDurationFactor15 { get; }
        public CurveData2D LoadCycleDurationFactor20 { get; }
        public CurveData2D LoadCycleDurationFactor30 { get; }
        public CurveData2D LoadCycleDurationFactor45 { get; }
        public CurveData2D LoadCycleDurationFactor60 { get; }

        /// <summary>
        /// No argument is checked here, so any curve may arrive as null and is stored as null.
        /// </summary>
        public IgbtDeratingCurves(CurveData2D loadCycleDurationFactor15,
                                  CurveData2D loadCycleDurationFactor20,
                                  CurveData2D loadCycleDurationFactor30,
                                  CurveData2D loadCycleDurationFactor45,
                                  CurveData2D loadCycleDurationFactor60)
        {
            LoadCycleDurationFactor15 = loadCycleDurationFactor15;
            LoadCycleDurationFactor20 = loadCycleDurationFactor20;
            LoadCycleDurationFactor30 = loadCycleDurationFactor30;
            LoadCycleDurationFactor45 = loadCycleDurationFactor45;
            LoadCycleDurationFactor60 = loadCycleDurationFactor60;
        }

        /// <summary>
        /// Each curve is cloned through the null-conditional operator, so a missing curve stays
        /// null in the copy instead of throwing, while every present curve is replaced by its own
        /// clone rather than shared with the source.
        /// </summary>
        public IgbtDeratingCurves Clone() =>
            new(LoadCycleDurationFactor15?.Clone(),
                LoadCycleDurationFactor20?.Clone(),
                LoadCycleDurationFactor30?.Clone(),
                LoadCycleDurationFactor45?.Clone(),
                LoadCycleDurationFactor60?.Clone());

        public override bool Equals(object obj)
        {
            if (obj == null) {
                return false;
            }

            if (ReferenceEquals(this, obj)) {
                return true;
            }

            if(obj is not IgbtDeratingCurves other) {
                return false;
            }

            // Reached only after the null, same-reference and type checks have passed; the chain
            // returns false at the first pair of curves that ObjectsEqual reports as different,
            // and true only when all five pairs match.
            return LoadCycleDurationFactor15.ObjectsEqual(other.LoadCycleDurationFactor15) &&
                   LoadCycleDurationFactor20.ObjectsEqual(other.LoadCycleDurationFactor20) &&
                   LoadCycleDurationFactor30.ObjectsEqual(other.LoadCycleDurationFactor30) &&
                   LoadCycleDurationFactor45.ObjectsEqual(other.LoadCycleDurationFactor45) &&
                   LoadCycleDurationFactor60.ObjectsEqual(other.LoadCycleDurationFactor60);
        }

        public override int GetHashCode() =>
            HashCode.Combine(LoadCycleDurationFactor15,
                             LoadCycleDurationFactor20,
                             LoadCycleDurationFactor30,
                             LoadCycleDurationFactor45,
                             LoadCycleDurationFactor60);
    }
}
