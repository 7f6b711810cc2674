/*
 * Holds the full set of results from dimensioning one motor as an immutable bundle of references,
 * with value-based equality, hashing and a partial deep copy. Equals first checks reference
 * identity and type, then runs EqualsPartOne and EqualsPartTwo in that order, stopping at the
 * first field that differs; between them the two parts compare all twenty properties.
 * Floating-point members are compared through the Double helper from the significance comparison
 * library rather than with ==, nested objects through their own Equals, and the load envelope
 * point by point. GetHashCode adds up per-field hashes from HashCodePartOne and HashCodePartTwo,
 * and Clone copies most members by reference but clones the mechanical brake data and the time
 * curve infos.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Shared.Motor.DomainModel
{
    // ReSharper disable once InconsistentNaming
    public sealed class MotorCompleteDimensioningData : EqualityComparerBase<MotorCompleteDimensioningData>
    {
        public MotorProductData ProductData { get; }
        public MotorDataAdjusted AdjustedData { get; }
        public RotaryMotorDimensioningResults DimensioningResults { get; }
        public MotorDimensioningStatus DimensioningStatus { get; }
        /// <summary>
        /// The list is stored and shared exactly as given: Equals compares it element by element
        /// with SequenceEqualSafe, and Clone hands the same list to the copy, so a change to its
        /// points shows through both instances.
        /// </summary>
        public List<CurvePoint2D> LoadEnvelopeCurve { get; } 
        public SZDouble SumOfInternalInertia { get; }
        public SZDouble MotorInertia { get; }
        /// <summary>
        /// A nullable member adds nothing to the hash when it is null, while Equals hands both
        /// sides, null or not, to Double.IsEqual.
        /// </summary>
        public SZDouble? MaxSpeedFromOptions { get; }
        public SZDouble? MaxTorqueFromOptions { get; }
        public double? RequiredOutputFrequency { get; }
        public double? MinimumOutputFrequency { get; }
        public double? MinimumConstantOutputFrequency { get; }
        public double? FieldWeakeningFactor { get; }
        /// <summary>
        /// May be null; Equals compares it through CurvesAreEqual, and the hash counts a null curve
        /// as 0 through GetHashCodeOfCurve.
        /// </summary>
        public ICurve2DAccessor AlternativeContinuousCurve { get; }
        public ElectricalBrakingChecksResult ElectricalBrakingChecksResult { get; }

        /// <summary>
        /// One of only two members that Clone copies deeply, through its own Clone method when
        /// present.
        /// </summary>
        public MechanicalBrakeDimensioningData MechanicalBrakeDimensioningData { get; }

        public TimeCurveInfos TimeCurveInfos
        {
            get;
        }

        public MotorData4Print MotorData4Print
        {
            get;
        }

        public ILoadCharacteristics LoadCharacteristics { get; }
        public MotorCurrentsForLoads MotorCurrents { get; }


        /// <summary>
        /// Assigns every argument as is, with no null checks and no copying, so the instance shares
        /// all passed objects with the caller. The parameter order differs from the property order,
        /// with loadCharacteristics right after loadEnvelopeCurve, and Clone follows that same
        /// order.
        /// </summary>
        public MotorCompleteDimensioningData(MotorProductData productData,
                                             MotorDataAdjusted adjustedData,
                                             RotaryMotorDimensioningResults dimensioningResults,
                                             MotorDimensioningStatus dimensioningStatus,
                                             List<CurvePoint2D> loadEnvelopeCurve,
                                             ILoadCharacteristics loadCharacteristics,
                                             SZDouble sumOfInternalInertia,
                                             SZDouble motorInertia,
                                             SZDouble? maxSpeedFromOptions,
                                             SZDouble? maxTorqueFromOptions,
                                             double? requiredOutputFrequency,
                                             double? minimumOutputFrequency,
                                             double? minimumConstantOutputFrequency,
                                             double? fieldWeakeningFactor,
                                             ICurve2DAccessor alternativeContinuousCurve,
                                             ElectricalBrakingChecksResult electricalBrakingChecksResult,
                                             MotorCurrentsForLoads motorCurrents,
                                             MechanicalBrakeDimensioningData mechanicalBrakeDimensioningData,
                                             TimeCurveInfos timeCurveInfos,
                                             MotorData4Print motorData4Print)
        {
            ProductData = productData;
            AdjustedData = adjustedData;
            DimensioningResults = dimensioningResults;
            DimensioningStatus = dimensioningStatus;
            LoadEnvelopeCurve = loadEnvelopeCurve;
            LoadCharacteristics = loadCharacteristics;
            SumOfInternalInertia = sumOfInternalInertia;
            MotorInertia = motorInertia;
            MaxSpeedFromOptions = maxSpeedFromOptions;
            MaxTorqueFromOptions = maxTorqueFromOptions;
            RequiredOutputFrequency = requiredOutputFrequency;
            MinimumOutputFrequency = minimumOutputFrequency;
            MinimumConstantOutputFrequency = minimumConstantOutputFrequency;
            FieldWeakeningFactor = fieldWeakeningFactor;
            AlternativeContinuousCurve = alternativeContinuousCurve;
            ElectricalBrakingChecksResult = electricalBrakingChecksResult;
            MotorCurrents = motorCurrents;
            MechanicalBrakeDimensioningData = mechanicalBrakeDimensioningData;
            TimeCurveInfos = timeCurveInfos;
            MotorData4Print = motorData4Print;
        }

        public override bool Equals(object obj)
        {
            // The same reference returns true before any field comparison; a null or differently
            // typed argument fails the pattern test below and yields false.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            if (!(obj is MotorCompleteDimensioningData typedOther))
            {
                return false;
            }

            // Part one runs first, and part two is reached only when every part-one field matches,
            // so an early difference skips the remaining comparisons.
            if (!EqualsPartOne(typedOther))
            {
                return false;
            }

            return EqualsPartTwo(typedOther);
        }

        /// <summary>
        /// Compares the option speed limit, the output-frequency values, the field weakening
        /// factor, the alternative curve, the braking results, the mechanical brake data, the motor
        /// currents and the time curve infos, and returns false at the first mismatch.
        /// </summary>
        private bool EqualsPartTwo(MotorCompleteDimensioningData toCompare)
        {
            if (!Double.IsEqual(MaxSpeedFromOptions, toCompare.MaxSpeedFromOptions))
            {
                return false;
            }
            if (!Double.IsEqual(RequiredOutputFrequency, toCompare.RequiredOutputFrequency))
            {
                return false;
            }
            if (!Double.IsEqual(MinimumOutputFrequency, toCompare.MinimumOutputFrequency))
            {
                return false;
            }
            if (!Double.IsEqual(MinimumConstantOutputFrequency, toCompare.MinimumConstantOutputFrequency))
            {
                return false;
            }
            if (!Double.IsEqual(FieldWeakeningFactor, toCompare.FieldWeakeningFactor))
            {
                return false;
            }
            if (!CurvesAreEqual(AlternativeContinuousCurve, toCompare.AlternativeContinuousCurve))
            {
                return false;
            }
            if (!EqualityComparer<ElectricalBrakingChecksResult>.Default.Equals(ElectricalBrakingChecksResult,
                                                                                toCompare
                                                                                    .ElectricalBrakingChecksResult))
            {
                return false;
            }
            // Static object.Equals returns true for two nulls and false for a single null;
            // otherwise it calls the mechanical brake data's own Equals.
            if (!Equals(MechanicalBrakeDimensioningData, toCompare.MechanicalBrakeDimensioningData))
            {
                return false;
            }
            if (!EqualityComparer<MotorCurrentsForLoads>.Default.Equals(MotorCurrents, toCompare.MotorCurrents))
            {
                return false;
            }
            if (!EqualityComparer<TimeCurveInfos>.Default.Equals(TimeCurveInfos, toCompare.TimeCurveInfos))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Compares the product, adjusted and result data, the status, the load envelope, the load
        /// characteristics, both inertias, the option torque limit and the print data; part two
        /// covers everything else.
        /// </summary>
        private bool EqualsPartOne(MotorCompleteDimensioningData toCompare)
        {
            // EqualityComparer<T>.Default treats two nulls as equal and a single null as unequal
            // before it calls the type's Equals; the same holds for the other Default comparisons
            // in both parts.
            if (!EqualityComparer<MotorProductData>.Default.Equals(ProductData, toCompare.ProductData))
            {
                return false;
            }
            if (!EqualityComparer<MotorDataAdjusted>.Default.Equals(AdjustedData, toCompare.AdjustedData))
            {
                return false;
            }
            if (!EqualityComparer<RotaryMotorDimensioningResults>.Default.Equals(DimensioningResults, toCompare.DimensioningResults))
            {
                return false;
            }
            if (!EqualityComparer<MotorDimensioningStatus>.Default.Equals(DimensioningStatus, toCompare.DimensioningStatus))
            {
                return false;
            }
            // Sequence comparison of the points, matching the enumerable hash of the points.
            if (!LoadEnvelopeCurve.SequenceEqualSafe(toCompare.LoadEnvelopeCurve))
            {
                return false;
            }
            if (!EqualityComparer<ILoadCharacteristics>.Default.Equals(LoadCharacteristics, toCompare.LoadCharacteristics))
            {
                return false;
            }
            // Inertias are compared with Double.IsEqual rather than by exact equality of the
            // SZDouble values.
            if (!Double.IsEqual(SumOfInternalInertia, toCompare.SumOfInternalInertia))
            {
                return false;
            }
            if (!Double.IsEqual(MotorInertia, toCompare.MotorInertia))
            {
                return false;
            }
            
            if (!Double.IsEqual(MaxTorqueFromOptions, toCompare.MaxTorqueFromOptions))
            {
                return false;
            }
            if (!EqualityComparer<MotorData4Print>.Default.Equals(MotorData4Print, toCompare.MotorData4Print))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Two null curves count as equal, exactly one null counts as unequal, and two present
        /// curves defer to the first curve's Equals. Because it is public, it can be called on any
        /// pair of curves, not only this instance's.
        /// </summary>
        public bool CurvesAreEqual(ICurve2DAccessor firstCurve, ICurve2DAccessor secondCurve)
        {
            if (firstCurve == null && secondCurve == null)
            {
                return true;
            }

            return firstCurve != null && 
                   secondCurve != null && 
                   firstCurve.Equals(secondCurve);
        }

        public override int GetHashCode()
        {
            // Starts at zero. HashCodePartTwo receives the running total and returns it plus its
            // own sum, so the part-one sum is counted twice: with part one 5 and part two 3, the
            // result is 5 + (5 + 3) = 13.
            int hashCodeForMotorDataForDimensioning = 0;
            hashCodeForMotorDataForDimensioning += HashCodePartOne(hashCodeForMotorDataForDimensioning);
            hashCodeForMotorDataForDimensioning += HashCodePartTwo(hashCodeForMotorDataForDimensioning);

            return hashCodeForMotorDataForDimensioning;
        }

        /// <summary>
        /// Continues from the value passed in and adds the hash of each non-null part-two member;
        /// the alternative curve goes through GetHashCodeOfCurve, which maps null to 0.
        /// </summary>
        int HashCodePartTwo(int motorDataForDimensioningHashCode)
        {
            if(MinimumConstantOutputFrequency is not null)
            { 
                motorDataForDimensioningHashCode += MinimumConstantOutputFrequency.Value.GetHashCode();
            }
            if(FieldWeakeningFactor is not null)
            {
                motorDataForDimensioningHashCode += FieldWeakeningFactor.Value.GetHashCode();
            }
            // Enumerable hash of the points; part one adds the same enumerable hash again.
            motorDataForDimensioningHashCode += LoadEnvelopeCurve.GetEnumerableHashCode();
            if (LoadCharacteristics != null)
            {
                motorDataForDimensioningHashCode += LoadCharacteristics.GetHashCode();
            }
            motorDataForDimensioningHashCode += GetHashCodeOfCurve(AlternativeContinuousCurve);
            if (ElectricalBrakingChecksResult != null)
            {
                motorDataForDimensioningHashCode += ElectricalBrakingChecksResult.GetHashCode();
            }
            if (MotorCurrents != null)
            {
                motorDataForDimensioningHashCode += MotorCurrents.GetHashCode();
            }
            if (MechanicalBrakeDimensioningData != null)
            {
                motorDataForDimensioningHashCode += MechanicalBrakeDimensioningData.GetHashCode();
            }
            if (TimeCurveInfos != null)
            {
                motorDataForDimensioningHashCode += TimeCurveInfos.GetHashCode();
            }
            if (MotorData4Print != null)
            {
                motorDataForDimensioningHashCode += MotorData4Print.GetHashCode();
            }
            return motorDataForDimensioningHashCode;
        }

        /// <summary>
        /// Adds to the value passed in the hashes of the non-null part-one members and of the two
        /// inertias, which are not nullable; null members add nothing.
        /// </summary>
        int HashCodePartOne(int motorDataForDimensioningHashCode)
        {
            if (ProductData != null)
            {
                motorDataForDimensioningHashCode += ProductData.GetHashCode();
            }
            if (AdjustedData != null)
            {
                motorDataForDimensioningHashCode += AdjustedData.GetHashCode();
            }
            if (DimensioningResults != null)
            {
                motorDataForDimensioningHashCode += DimensioningResults.GetHashCode();
            }
            if (DimensioningStatus != null)
            {
                motorDataForDimensioningHashCode += DimensioningStatus.GetHashCode();
            }
            // Hash of the points, so two lists with equal points but different instances hash
            // alike.
            if (LoadEnvelopeCurve != null)
            {
                motorDataForDimensioningHashCode += LoadEnvelopeCurve.GetEnumerableHashCode();
            }
            motorDataForDimensioningHashCode += SumOfInternalInertia.GetHashCode();
            motorDataForDimensioningHashCode += MotorInertia.GetHashCode();
            if(MaxSpeedFromOptions is not null)
            {
                motorDataForDimensioningHashCode += MaxSpeedFromOptions.Value.GetHashCode();
            }
            if(MaxTorqueFromOptions is not null)
            {
                motorDataForDimensioningHashCode += MaxTorqueFromOptions.Value.GetHashCode();
            }
            if(RequiredOutputFrequency is not null)
            {
                motorDataForDimensioningHashCode += RequiredOutputFrequency.Value.GetHashCode();
            }
            if(MinimumOutputFrequency is not null)
            {
                motorDataForDimensioningHashCode += MinimumOutputFrequency.Value.GetHashCode();
            }
            return motorDataForDimensioningHashCode;
        }

        /// <summary>
        /// Returns 0 for a missing curve, so the caller can add the result without its own null
        /// check.
        /// </summary>
        private static int GetHashCodeOfCurve(ICurve2DAccessor curve)
        {
            if (curve == null)
            {
                return 0;
            }
            return curve.GetHashCode();
        }

        /// <summary>
        /// Passes the same references for every member except the mechanical brake data and the
        /// time curve infos, which are cloned when present. The copy therefore shares the load
        /// envelope list, the curves and the current objects with this instance.
        /// </summary>
        public MotorCompleteDimensioningData Clone()
        {
            return new MotorCompleteDimensioningData(ProductData, AdjustedData, DimensioningResults, DimensioningStatus, LoadEnvelopeCurve, LoadCharacteristics, SumOfInternalInertia, MotorInertia, MaxSpeedFromOptions, MaxTorqueFromOptions, RequiredOutputFrequency, MinimumOutputFrequency, MinimumConstantOutputFrequency, FieldWeakeningFactor, AlternativeContinuousCurve, ElectricalBrakingChecksResult, MotorCurrents, MechanicalBrakeDimensioningData?.Clone(), TimeCurveInfos?.Clone(), MotorData4Print);
        }
    }
}
