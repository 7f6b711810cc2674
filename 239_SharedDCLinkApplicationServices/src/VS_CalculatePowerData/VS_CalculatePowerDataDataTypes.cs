/*
 * Defines the request and response types of the power-data calculation, each with value equality,
 * a hash code and a Clone method. The input copies its sequences into arrays on construction but
 * keeps the dictionaries and the mechanical data provider as given. The result pairs the per-axis
 * PowerData list with an overall ValidationResult. Both types compare their collections element by
 * element through shared extension helpers, so two separately built instances with the same
 * contents are equal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces;


namespace Shared.DCLink.ApplicationServices.VS_CalculatePowerData
{
    /// <summary>
    /// All members are get-only and assigned only in the constructor.
    /// </summary>
    public class CalculatePowerDataInput : EqualityComparerBase<CalculatePowerDataInput>, ICloneable<CalculatePowerDataInput>
    {
        public IEnumerable<PowerGroupInfo> PowerGroupInfo { get; }
        public Dictionary<string, IConverterDataForDclink> ConverterDataForDcLink { get; }
        public Dictionary<string, IConverterDimensioningCalculatorForDcLink> ConverterDimensioningCalculatorsForDcLink { get; }
        public IMechanicalSystemDataProviderForDcLink MechanicalSystemDataProviderForDcLink { get; }
        public Dictionary<string, IMotorData4DcLink> MotorDataForDcLink { get; }
        
        public IEnumerable<string> GantryAxes { get;  }
        public IEnumerable<string> MainSubAxes { get; }
        
        public CalculatePowerDataInput(IEnumerable<PowerGroupInfo> powerGroupInfo,
                                        Dictionary<string, IConverterDataForDclink> converterDataForDclink,
                                        Dictionary<string, IConverterDimensioningCalculatorForDcLink> converterDimensioningCalculatorsForDcLink,
                                        IMechanicalSystemDataProviderForDcLink mechanicalSystemDataProviderForDcLink,
                                        Dictionary<string, IMotorData4DcLink> motorDataForDcLink, 
                                        IEnumerable<string> gantryAxes,
                                        IEnumerable<string> mainSubAxes)
        {
            // ToArray takes a snapshot, so later changes to the caller's sequence or a lazy
            // re-enumeration do not reach this input. A null argument becomes an empty sequence,
            // which keeps PowerGroupInfo, GantryAxes and MainSubAxes non-null.
            PowerGroupInfo = powerGroupInfo?.ToArray()?? Enumerable.Empty<PowerGroupInfo>();
            // The dictionaries and the provider are stored by reference and may be null.
            ConverterDataForDcLink = converterDataForDclink;
            ConverterDimensioningCalculatorsForDcLink = converterDimensioningCalculatorsForDcLink;
            MechanicalSystemDataProviderForDcLink = mechanicalSystemDataProviderForDcLink;
            MotorDataForDcLink = motorDataForDcLink;
            GantryAxes = gantryAxes?.ToArray() ?? Enumerable.Empty<string>();
            MainSubAxes = mainSubAxes?.ToArray() ?? Enumerable.Empty<string>();
        }
        
        /// <summary>
        /// Converter data, dimensioning calculators and the mechanical provider go through
        /// CloneSafe. Motor data values instead go through the identity selector v =&gt; v, so the
        /// clone refers to the same motor data objects.
        /// </summary>
        public CalculatePowerDataInput Clone()
        {
            return new CalculatePowerDataInput(PowerGroupInfo.CloneEnumerable(), 
                                                ConverterDataForDcLink.CloneDictionary(k => k, v => v.CloneSafe()) as Dictionary<string, IConverterDataForDclink>,
                                                ConverterDimensioningCalculatorsForDcLink.CloneDictionary(k => k, v => v.CloneSafe()) as Dictionary<string, IConverterDimensioningCalculatorForDcLink>,
                                                MechanicalSystemDataProviderForDcLink.CloneSafe(), 
                                                MotorDataForDcLink.CloneDictionary(k => k, v => v) as Dictionary<string, IMotorData4DcLink>, 
                                                GantryAxes.CloneEnumerable(x => x), 
                                                MainSubAxes.CloneEnumerable(x => x));
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is CalculatePowerDataInput anotherInstance))
            {
                return false;
            }

            // Power groups and the three dictionaries are compared in sequence order and the
            // provider with ObjectsEqual. The gantry and main-sub axis lists are compared
            // regardless of order, so the same gantry axes listed in a different order still give
            // equal inputs.
            return PowerGroupInfo.SequenceEqualSafe(anotherInstance.PowerGroupInfo) &&
                    ConverterDataForDcLink.SequenceEqualSafe(anotherInstance.ConverterDataForDcLink) &&
                    ConverterDimensioningCalculatorsForDcLink.SequenceEqualSafe(anotherInstance.ConverterDimensioningCalculatorsForDcLink) &&
                    MechanicalSystemDataProviderForDcLink.ObjectsEqual(anotherInstance.MechanicalSystemDataProviderForDcLink) &&
                    MotorDataForDcLink.SequenceEqualSafe(anotherInstance.MotorDataForDcLink) &&
                    GantryAxes.SequenceEqualsSafeOrderNoMatters(anotherInstance.GantryAxes) && 
                    MainSubAxes.SequenceEqualsSafeOrderNoMatters(anotherInstance.MainSubAxes);
        }

        public override int GetHashCode()
        {
            // The provider is hashed directly by HashCode.Combine, while each collection
            // contributes the value of GetEnumerableHashCode.
            return HashCode.Combine(
                PowerGroupInfo.GetEnumerableHashCode(),
                ConverterDataForDcLink.GetEnumerableHashCode(),
                ConverterDimensioningCalculatorsForDcLink.GetEnumerableHashCode(),
                MechanicalSystemDataProviderForDcLink,
                MotorDataForDcLink.GetEnumerableHashCode(),
                GantryAxes.GetEnumerableHashCode(),
                MainSubAxes.GetEnumerableHashCode());
        }
        
    }
    
    
    /// <summary>
    /// Holds the per-axis curves in the order JobFunction produced them, together with the overall
    /// grade. ValidationResult has a public setter, so it can be changed after construction.
    /// </summary>
    public class CalculatePowerDataResult : EqualityComparerBase<CalculatePowerDataResult>, ICloneable<CalculatePowerDataResult>
    {
        public List<PowerData> PowerDataForEachAxes { get; }
        public ValidationResult ValidationResult { get; set; }
        
        public CalculatePowerDataResult(List<PowerData> powerCurvesForEachAxes, ValidationResult validationResult)
        {
            PowerDataForEachAxes = powerCurvesForEachAxes;
            ValidationResult = validationResult;
        }

        /// <summary>
        /// Leaves PowerDataForEachAxes null and ValidationResult at its enum default.
        /// </summary>
        public CalculatePowerDataResult()
        {
        }

        public CalculatePowerDataResult Clone()
        {
            // The ValidationResult carries over unchanged. The null-conditional operator keeps a
            // null from CloneEnumerable as null instead of calling ToList on it.
            return new CalculatePowerDataResult(PowerDataForEachAxes.CloneEnumerable()?.ToList(), ValidationResult);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Exact runtime type check, so an instance of a derived type never equals an instance
            // of this type, even with the same contents.
            if (GetType() != obj.GetType())
            {
                return false;
            }
            if (obj is CalculatePowerDataResult anotherInstance)
            {
                // Curves are compared in list order, unlike the order-free axis lists of the
                // input.
                return PowerDataForEachAxes.SequenceEqualSafe(anotherInstance.PowerDataForEachAxes) &&
                       ValidationResult.Equals(anotherInstance.ValidationResult);
            }
            return false;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(PowerDataForEachAxes.GetEnumerableHashCode(), ValidationResult);
        }
    }
}
