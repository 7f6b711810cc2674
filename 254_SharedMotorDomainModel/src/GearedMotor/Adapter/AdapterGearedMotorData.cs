/*
 * Holds one motor, adapter and gearbox combination together with its dimensioning results, and
 * derives combined validation states from them. All data arrives through a constructor and is
 * exposed read-only. The Ok_* properties and OK_GearboxAndAdapterFitMotor rebuild their input
 * lists from the current properties on every read and hand them to SumStateCalculator.GetSumState.
 * A second constructor copies an instance but rebuilds its MotorCompleteDimensioningData with a
 * new field weakening factor. Clone returns a copy that clones some nested parts and shares the
 * rest. Equals and GetHashCode cover all seventeen stored properties; the derived states are left
 * out because they follow from those.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.DomainModel.GearedMotor.Adapter
{
    /// <summary>
    /// This only changes how the debugger shows an instance: the three order numbers plus
    /// GearBoxData.Id. It has no effect at run time.
    /// </summary>
    [DebuggerDisplay("Motor = {MotorOrdernumberInclShortOptions}, Gearbox = {GearboxOrderNumberInclShortOptions} ({GearBoxData.Id}), Adapter = {AdapterOrderNumberInclShortOptions}")]
    public class AdapterGearedMotorData: EqualityComparerBase<AdapterGearedMotorData>, IMotorListSortable
    {
        public MotorBaseTypeId MotorDataId { get; }
        /// <summary>
        /// The three order numbers include short options. Equals treats null and empty as the same
        /// value for each of them.
        /// </summary>
        public string MotorOrdernumberInclShortOptions { get; }
        public string GearboxOrderNumberInclShortOptions { get; }
        public string AdapterOrderNumberInclShortOptions { get; }
        /// <summary>
        /// These three check results are set by the caller and go into Ok_SumStatus as they are.
        /// The two fit checks also feed OK_GearboxAndAdapterFitMotor and Ok_LoadStatus.
        /// </summary>
        public ValidationResult AdapterFitsMotor { get; }
        public ValidationResult GearboxFitsAdapter { get; }
        public ValidationResult OkServiceFactor { get; }
        /// <summary>
        /// Any nested result object may be null. The derived states reach into them only through
        /// null-conditional chains, and Equals checks each one for null before calling its Equals.
        /// </summary>
        public MotorCompleteDimensioningData MotorCompleteDimensioningData { get; }
        public GearBoxData GearBoxData { get; }
        public GearBoxDimensioningStatus GearBoxDimensioningStatus { get; }
        public GearBoxDimensioningResults GearBoxDimensioningResults { get; }
        public GearBoxAdapterProductData AdapterProductData { get; }
        public GearBoxAdapterDimensioningStatus AdapterDimensioningStatus { get; }
        public GearBoxAndAdapterCombinedDetailsResults CombinedDetailsResults { get; }

        /// <summary>
        /// Combines eight inputs: motor applicability, electrical braking applicability, the
        /// gearbox and adapter sum states, both fit checks, the service factor and whether the load
        /// currents are calculable. A missing link in any ?. chain becomes
        /// ValidationResult.Irrelevant instead of throwing. For example, if
        /// MotorCompleteDimensioningData is null, three entries turn into Irrelevant and the state
        /// rests on the remaining five values. The list is rebuilt on every read, so the result
        /// always follows the current property values.
        /// </summary>
        public ValidationResult Ok_SumStatus => SumStateCalculator.GetSumState(new List<ValidationResult>
        {
            MotorCompleteDimensioningData?.DimensioningStatus?.Ok_Applicability??ValidationResult.Irrelevant,
            MotorCompleteDimensioningData?.ElectricalBrakingChecksResult?.Ok_Applicability??ValidationResult.Irrelevant,
            GearBoxDimensioningStatus?.SumState??ValidationResult.Irrelevant,
            AdapterDimensioningStatus?.SumState??ValidationResult.Irrelevant,
            AdapterFitsMotor,
            GearboxFitsAdapter,
            OkServiceFactor,
            MotorCompleteDimensioningData?.MotorCurrents?.CurrentsForLoad?.Ok_CurrentCalculable ?? ValidationResult.Irrelevant
        });

        /// <summary>
        /// This value is only stored, compared, hashed and cloned by this class.
        /// </summary>
        public ConverterSeriesInfo AssumedFcSeriesInfo { get; }

        /// <summary>
        /// Both manufacturer infos are compared with the default EqualityComparer, so two nulls
        /// count as equal.
        /// </summary>
        public ManufacturerInfo MotorManufacturerInfo { get; }
        public ManufacturerInfo GearboxManufacturerInfo { get; }

        /// <summary>
        /// Combines only the two mechanical fit checks. Unlike Ok_LoadStatus, it ignores the
        /// gearbox and motor load states.
        /// </summary>
        public ValidationResult OK_GearboxAndAdapterFitMotor => SumStateCalculator.GetSumState(new List<ValidationResult>() { AdapterFitsMotor, GearboxFitsAdapter });

        /// <summary>
        /// Load view: the gearbox mechanical sum state and the motor load check, each Irrelevant
        /// when its chain is missing, plus both fit checks as stored.
        /// </summary>
        public ValidationResult Ok_LoadStatus => SumStateCalculator.GetSumState(new List<ValidationResult>
        {
            GearBoxDimensioningStatus?.Mechanical?.SumState ?? ValidationResult.Irrelevant,
            MotorCompleteDimensioningData?.DimensioningStatus?.Ok_LoadMotor??ValidationResult.Irrelevant,
            AdapterFitsMotor,
            GearboxFitsAdapter
        });

        /// <summary>
        /// Specification view: the motor dimensioning specs, the gearbox dim-spec sum state reached
        /// through four null-conditional steps, and the service factor check.
        /// </summary>
        public ValidationResult Ok_DimensioningSpecifications => SumStateCalculator.GetSumState(new List<ValidationResult>
        {
            MotorCompleteDimensioningData?.DimensioningStatus?.Ok_DimensioningSpecs??ValidationResult.Irrelevant,
            GearBoxDimensioningStatus?.DimSpecsAndPortfolio?.DimensioningStatusDimSpecs?.SumState??ValidationResult.Irrelevant,
            OkServiceFactor
        });

        /// <summary>
        /// Stores each argument as given, with no null or consistency checks. The derived states
        /// therefore depend entirely on what the caller passes in.
        /// </summary>
        public AdapterGearedMotorData(
            MotorBaseTypeId motorDataId,
            string motorOrdernumberInclShortOptions,
            string gearboxOrderNumberInclShortOptions,
            string adapterOrderNumberInclShortOptions,
            ValidationResult adapterFitsMotor,
            ValidationResult gearboxFitsAdapter,
            ValidationResult okServiceFactor,
            MotorCompleteDimensioningData motorCompleteDimensioningData,
            GearBoxData gearBoxData,
            GearBoxDimensioningStatus gearBoxDimensioningStatus,
            GearBoxDimensioningResults gearBoxDimensioningResults,
            GearBoxAdapterProductData adapterProductData,
            GearBoxAdapterDimensioningStatus adapterDimensioningStatus,
            GearBoxAndAdapterCombinedDetailsResults combinedDetailsResults,
            ConverterSeriesInfo assumedFcSeriesInfo,
            ManufacturerInfo motorManufacturerInfo,
            ManufacturerInfo gearboxManufacturerInfo)
        {
            MotorDataId = motorDataId;
            MotorOrdernumberInclShortOptions = motorOrdernumberInclShortOptions;
            GearboxOrderNumberInclShortOptions = gearboxOrderNumberInclShortOptions;
            AdapterOrderNumberInclShortOptions = adapterOrderNumberInclShortOptions;
            AdapterFitsMotor = adapterFitsMotor;
            GearboxFitsAdapter = gearboxFitsAdapter;
            OkServiceFactor = okServiceFactor;
            MotorCompleteDimensioningData = motorCompleteDimensioningData;
            GearBoxData = gearBoxData;
            GearBoxDimensioningStatus = gearBoxDimensioningStatus;
            GearBoxDimensioningResults = gearBoxDimensioningResults;
            AdapterProductData = adapterProductData;
            AdapterDimensioningStatus = adapterDimensioningStatus;
            CombinedDetailsResults = combinedDetailsResults;
            AssumedFcSeriesInfo = assumedFcSeriesInfo;
            MotorManufacturerInfo = motorManufacturerInfo;
            GearboxManufacturerInfo = gearboxManufacturerInfo;
        }

        /// <summary>
        /// Copy constructor with a possibly changed value for field weakening factor.
        /// </summary>
        /// <param name="gearedMotorData"></param>
        /// <param name="fieldWeakeningFactor"></param>
        public AdapterGearedMotorData(
            AdapterGearedMotorData gearedMotorData,
            double? fieldWeakeningFactor)
        {
            // gearedMotorData and its MotorCompleteDimensioningData must both be non-null, because
            // both are dereferenced here without checks.
            MotorDataId = gearedMotorData.MotorDataId;
            MotorOrdernumberInclShortOptions = gearedMotorData.MotorOrdernumberInclShortOptions;
            GearboxOrderNumberInclShortOptions = gearedMotorData.GearboxOrderNumberInclShortOptions;
            AdapterOrderNumberInclShortOptions = gearedMotorData.AdapterOrderNumberInclShortOptions;
            // Only the motor dimensioning data is rebuilt. Every argument comes from the source
            // except two: the field weakening factor takes the new value (a null passes through as
            // null), and the final argument is passed as null.
            MotorCompleteDimensioningData = new MotorCompleteDimensioningData(
                gearedMotorData.MotorCompleteDimensioningData.ProductData,
                gearedMotorData.MotorCompleteDimensioningData.AdjustedData,
                gearedMotorData.MotorCompleteDimensioningData.DimensioningResults,
                gearedMotorData.MotorCompleteDimensioningData.DimensioningStatus,
                gearedMotorData.MotorCompleteDimensioningData.LoadEnvelopeCurve,
                gearedMotorData.MotorCompleteDimensioningData.LoadCharacteristics,
                gearedMotorData.MotorCompleteDimensioningData.SumOfInternalInertia,
                gearedMotorData.MotorCompleteDimensioningData.MotorInertia,
                gearedMotorData.MotorCompleteDimensioningData.MaxSpeedFromOptions,
                gearedMotorData.MotorCompleteDimensioningData.MaxTorqueFromOptions,
                gearedMotorData.MotorCompleteDimensioningData.RequiredOutputFrequency,
                gearedMotorData.MotorCompleteDimensioningData.MinimumOutputFrequency,
                gearedMotorData.MotorCompleteDimensioningData.MinimumConstantOutputFrequency,
                fieldWeakeningFactor,
                gearedMotorData.MotorCompleteDimensioningData.AlternativeContinuousCurve,
                gearedMotorData.MotorCompleteDimensioningData.ElectricalBrakingChecksResult,
                gearedMotorData.MotorCompleteDimensioningData.MotorCurrents,
                gearedMotorData.MotorCompleteDimensioningData.MechanicalBrakeDimensioningData,
                gearedMotorData.MotorCompleteDimensioningData.TimeCurveInfos,null);
            // Every other member keeps the same reference as in the source, so the copy and the
            // source share their gearbox and adapter objects.
            GearBoxData = gearedMotorData.GearBoxData;
            GearBoxDimensioningStatus = gearedMotorData.GearBoxDimensioningStatus;
            GearBoxDimensioningResults = gearedMotorData.GearBoxDimensioningResults;
            AdapterProductData = gearedMotorData.AdapterProductData;
            AdapterDimensioningStatus = gearedMotorData.AdapterDimensioningStatus;
            CombinedDetailsResults = gearedMotorData.CombinedDetailsResults;
            AdapterFitsMotor = gearedMotorData.AdapterFitsMotor;
            GearboxFitsAdapter = gearedMotorData.GearboxFitsAdapter;
            OkServiceFactor = gearedMotorData.OkServiceFactor;
            AssumedFcSeriesInfo = gearedMotorData.AssumedFcSeriesInfo;
            MotorManufacturerInfo = gearedMotorData.MotorManufacturerInfo;
            GearboxManufacturerInfo = gearedMotorData.GearboxManufacturerInfo;
        }

        /// <summary>
        /// Compares property by property and returns false at the first difference. The order of
        /// the checks affects speed but not the result.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The pattern match rejects null and other types, so Equals(null) returns false.
            if (!(obj is AdapterGearedMotorData other))
            {
                return false;
            }

            /* We need to be very careful when updating this comparison,
             * as it's used in the situation that we need|may or may not
             * need to trigger recalculations. If we're too quick to
             * declare two objects equal, then we may not trigger a
             * needed recalculation. Conversely, if we're too strict, we
             * may perform needless recalculations and potentially make the
             * user wait longer in the UI. It's a difficult balance to maintain.
             */

            if (!EqualityComparer<MotorBaseTypeId>.Default.Equals(MotorDataId, other.MotorDataId))
            {
                return false;
            }

            // Null and empty count as the same order number. If this side is null and the other is
            // "", both IsNullOrEmpty checks hold and the check passes. If this side is "A" and the
            // other is null, "A".Equals(null) is false. A non-empty value is compared with
            // string.Equals, which is ordinal and case-sensitive.
            if (!string.IsNullOrEmpty(MotorOrdernumberInclShortOptions))
            {
                if (!MotorOrdernumberInclShortOptions.Equals(other.MotorOrdernumberInclShortOptions))
                {
                    return false;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(other.MotorOrdernumberInclShortOptions))
                {
                    return false;
                }
            }

            // The gearbox order number follows the same null-equals-empty rule.
            if (!string.IsNullOrEmpty(GearboxOrderNumberInclShortOptions))
            {
                if (!GearboxOrderNumberInclShortOptions.Equals(other.GearboxOrderNumberInclShortOptions))
                {
                    return false;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(other.GearboxOrderNumberInclShortOptions))
                {
                    return false;
                }
            }

            // The adapter order number follows the same null-equals-empty rule.
            if (!string.IsNullOrEmpty(AdapterOrderNumberInclShortOptions))
            {
                if (!AdapterOrderNumberInclShortOptions.Equals(other.AdapterOrderNumberInclShortOptions))
                {
                    return false;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(other.AdapterOrderNumberInclShortOptions))
                {
                    return false;
                }
            }

            // All three check results must match exactly; a change in any one of them makes the
            // objects unequal.
            if (AdapterFitsMotor != other.AdapterFitsMotor)
            {
                return false;
            }

            if (GearboxFitsAdapter != other.GearboxFitsAdapter)
            {
                return false;
            }

            if (OkServiceFactor != other.OkServiceFactor)
            {
                return false;
            }

            // Each nested object is compared through its own Equals when this side is set. When
            // this side is null, the other side must be null too.
            if (MotorCompleteDimensioningData != null)
            {
                if (!MotorCompleteDimensioningData.Equals(other.MotorCompleteDimensioningData))
                {
                    return false;
                }
            }
            else
            {
                if (other.MotorCompleteDimensioningData != null)
                {
                    return false;
                }
            }

            if (GearBoxData != null)
            {
                if (!GearBoxData.Equals(other.GearBoxData))
                {
                    return false;
                }
            }
            else
            {
                if (other.GearBoxData != null)
                {
                    return false;
                }
            }

            if (GearBoxDimensioningStatus != null)
            {
                if (!GearBoxDimensioningStatus.Equals(other.GearBoxDimensioningStatus))
                {
                    return false;
                }
            }
            else
            {
                if (other.GearBoxDimensioningStatus != null)
                {
                    return false;
                }
            }

            if (GearBoxDimensioningResults != null)
            {
                if (!GearBoxDimensioningResults.Equals(other.GearBoxDimensioningResults))
                {
                    return false;
                }
            }
            else
            {
                if (other.GearBoxDimensioningResults != null)
                {
                    return false;
                }
            }

            if (AdapterProductData != null)
            {
                if (!AdapterProductData.Equals(other.AdapterProductData))
                {
                    return false;
                }
            }
            else
            {
                if (other.AdapterProductData != null)
                {
                    return false;
                }
            }

            if (AdapterDimensioningStatus != null)
            {
                if (!AdapterDimensioningStatus.Equals(other.AdapterDimensioningStatus))
                {
                    return false;
                }
            }
            else
            {
                if (other.AdapterDimensioningStatus != null)
                {
                    return false;
                }
            }

            if (CombinedDetailsResults != null)
            {
                if (!CombinedDetailsResults.Equals(other.CombinedDetailsResults))
                {
                    return false;
                }
            }
            else
            {
                if (other.CombinedDetailsResults != null)
                {
                    return false;
                }
            }

            if (AssumedFcSeriesInfo != null)
            {
                if (!AssumedFcSeriesInfo.Equals(other.AssumedFcSeriesInfo))
                {
                    return false;
                }
            }
            else
            {
                if (other.AssumedFcSeriesInfo != null)
                {
                    return false;
                }
            }

            // EqualityComparer.Default handles null on either side, so no explicit null branch is
            // needed.
            if (!EqualityComparer<ManufacturerInfo>.Default.Equals(MotorManufacturerInfo,
                    other.MotorManufacturerInfo))
            {
                return false;
            }
            
            if (!EqualityComparer<ManufacturerInfo>.Default.Equals(GearboxManufacturerInfo,
                    other.GearboxManufacturerInfo))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Feeds all seventeen stored properties into HashCode. HashCode.Add uses each type's
        /// default comparer, so null members are accepted.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(MotorDataId);
            hash.Add(MotorOrdernumberInclShortOptions);
            hash.Add(GearboxOrderNumberInclShortOptions);
            hash.Add(AdapterOrderNumberInclShortOptions);
            hash.Add(AdapterFitsMotor);
            hash.Add(GearboxFitsAdapter);
            hash.Add(OkServiceFactor);
            hash.Add(MotorCompleteDimensioningData);
            hash.Add(GearBoxData);
            hash.Add(GearBoxDimensioningResults);
            hash.Add(GearBoxDimensioningStatus);
            hash.Add(AdapterProductData);
            hash.Add(AdapterDimensioningStatus);
            hash.Add(CombinedDetailsResults);
            hash.Add(AssumedFcSeriesInfo);
            hash.Add(MotorManufacturerInfo);
            hash.Add(GearboxManufacturerInfo);

            return hash.ToHashCode();
        }

        /// <summary>
        /// Calls Clone on MotorCompleteDimensioningData, GearBoxDimensioningStatus,
        /// AssumedFcSeriesInfo and both manufacturer infos; a null stays null through ?. . Every
        /// other member is passed as the same reference.
        /// </summary>
        public AdapterGearedMotorData Clone() 
        {
            return new AdapterGearedMotorData(
            MotorDataId,
            MotorOrdernumberInclShortOptions,
            GearboxOrderNumberInclShortOptions,
            AdapterOrderNumberInclShortOptions,
            AdapterFitsMotor,
            GearboxFitsAdapter,
            OkServiceFactor,
            MotorCompleteDimensioningData?.Clone(),
            GearBoxData,
            GearBoxDimensioningStatus?.Clone(),
            GearBoxDimensioningResults,
            AdapterProductData,
            AdapterDimensioningStatus,
            CombinedDetailsResults,
            AssumedFcSeriesInfo?.Clone(),
            MotorManufacturerInfo?.Clone(),
            GearboxManufacturerInfo?.Clone());
        }
    }
}
