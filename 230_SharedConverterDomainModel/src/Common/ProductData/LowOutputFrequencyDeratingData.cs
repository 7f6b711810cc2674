/*
 * Describes one low-output-frequency derating case: an occurrence-percentage threshold, whether
 * the case applies to overload, an optional overload duration range, an optional synchronous-motor
 * flag, and five curves named by frequency. Instances are immutable once constructed, and Clone
 * rebuilds one with the same scalar values and cloned curves. Equals first rules out null, the
 * same reference and other types, then compares every member, using the aliased Double helper for
 * the floating-point values and ObjectsEqual for the curves. GetHashCode adds the same ten members
 * in the same order that Equals checks them.
 */
using Double = Siemens.Sizer.Significance.Compare.Double;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Siemens.Sizer.Significance.Compare;

namespace Shared.Converter.DomainModel.Common.ProductData
{
    public class LowOutputFrequencyDeratingData : EqualityComparerBase<LowOutputFrequencyDeratingData>, ICloneable<LowOutputFrequencyDeratingData>
    {
        public double OccurrencePercentageGreaterThan { get; }
        public bool IsOverload { get; }
        /// <summary>
        /// Both ends of the duration range are optional and are stored as given, with no check that
        /// From is not above To.
        /// </summary>
        public double? OverloadDurationFrom { get; }
        public double? OverloadDurationTo { get; }
        /// <summary>
        /// Nullable, so three states exist; Equals uses the lifted == operator, so null matches
        /// only null and never true or false.
        /// </summary>
        public bool? IsSynchronousMotor { get; }
        public CurveData2D DeratingFrequencyFactor1250Hz { get; }
        public CurveData2D DeratingFrequencyFactor2000Hz { get; }
        public CurveData2D DeratingFrequencyFactor2500Hz { get; }
        public CurveData2D DeratingFrequencyFactor4000Hz { get; }
        public CurveData2D DeratingFrequencyFactor4000HzPlus { get; }

        public LowOutputFrequencyDeratingData(double occurrencePercentageGreaterThan, 
                                            bool isOverload,
                                            double? overloadDurationFrom,
                                            double? overloadDurationTo, 
                                            bool? isSynchronousMotor,
                                            CurveData2D deratingFrequencyFactor1250Hz,
                                            CurveData2D deratingFrequencyFactor2000Hz,
                                            CurveData2D deratingFrequencyFactor2500Hz,
                                            CurveData2D deratingFrequencyFactor4000Hz,
                                            CurveData2D deratingFrequencyFactor4000HzPlus)
        {
            OccurrencePercentageGreaterThan = occurrencePercentageGreaterThan;
            IsOverload = isOverload;
            OverloadDurationFrom = overloadDurationFrom;
            OverloadDurationTo = overloadDurationTo;
            IsSynchronousMotor = isSynchronousMotor;
            DeratingFrequencyFactor1250Hz = deratingFrequencyFactor1250Hz;
            DeratingFrequencyFactor2000Hz = deratingFrequencyFactor2000Hz;
            DeratingFrequencyFactor2500Hz = deratingFrequencyFactor2500Hz;
            DeratingFrequencyFactor4000Hz = deratingFrequencyFactor4000Hz;
            DeratingFrequencyFactor4000HzPlus = deratingFrequencyFactor4000HzPlus;
        }

        /// <summary>
        /// The five scalars are value types and are copied as they are; only the curves need
        /// cloning, and the null-conditional operator keeps a null curve null in the copy.
        /// </summary>
        public LowOutputFrequencyDeratingData Clone() =>
            new(OccurrencePercentageGreaterThan,
                IsOverload,
                OverloadDurationFrom,
                OverloadDurationTo,
                IsSynchronousMotor,
                DeratingFrequencyFactor1250Hz?.Clone(),
                DeratingFrequencyFactor2000Hz?.Clone(),
                DeratingFrequencyFactor2500Hz?.Clone(),
                DeratingFrequencyFactor4000Hz?.Clone(),
                DeratingFrequencyFactor4000HzPlus?.Clone());

        public override bool Equals(object obj)
        {
            if (obj == null) {
                return false;
            }

            if (ReferenceEquals(this, obj)) {
                return true;
            }

            if(obj is not LowOutputFrequencyDeratingData other) {
                return false;
            }

            // Double here is the alias declared at the top of the file, not System.Double, so
            // IsEqual comes from the comparison library and has to accept the nullable overload
            // durations as well; the two flags use plain ==, and the chain returns false at the
            // first member that differs.
            return Double.IsEqual(OccurrencePercentageGreaterThan, other.OccurrencePercentageGreaterThan) && 
                   IsOverload == other.IsOverload && 
                   Double.IsEqual(OverloadDurationFrom, other.OverloadDurationFrom) && 
                   Double.IsEqual(OverloadDurationTo, other.OverloadDurationTo) &&
                   IsSynchronousMotor == other.IsSynchronousMotor && 
                   DeratingFrequencyFactor1250Hz.ObjectsEqual(other.DeratingFrequencyFactor1250Hz) && 
                   DeratingFrequencyFactor2000Hz.ObjectsEqual(other.DeratingFrequencyFactor2000Hz) && 
                   DeratingFrequencyFactor2500Hz.ObjectsEqual(other.DeratingFrequencyFactor2500Hz) && 
                   DeratingFrequencyFactor4000Hz.ObjectsEqual(other.DeratingFrequencyFactor4000Hz) &&
                   DeratingFrequencyFactor4000HzPlus.ObjectsEqual(other.DeratingFrequencyFactor4000HzPlus) 
                   ;
        }

        public override int GetHashCode() {
            // A HashCode builder is used because ten members exceed the eight arguments that
            // HashCode.Combine takes at most.
            var hashCode = default(HashCode);
            hashCode.Add(OccurrencePercentageGreaterThan);
            hashCode.Add(IsOverload);
            hashCode.Add(OverloadDurationFrom);
            hashCode.Add(OverloadDurationTo);
            hashCode.Add(IsSynchronousMotor);
            hashCode.Add(DeratingFrequencyFactor1250Hz);
            hashCode.Add(DeratingFrequencyFactor2000Hz);
            hashCode.Add(DeratingFrequencyFactor2500Hz);
            hashCode.Add(DeratingFrequencyFactor4000Hz);
            hashCode.Add(DeratingFrequencyFactor4000HzPlus);
            return hashCode.ToHashCode();
        }
    }
}
