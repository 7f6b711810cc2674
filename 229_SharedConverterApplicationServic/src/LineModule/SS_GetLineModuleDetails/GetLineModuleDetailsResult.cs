using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.LineModule.Combi.Common;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.LineModule;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails
{
    /// <summary>
    /// Result DTO for the Get LineModule Details application service.
    /// </summary>
    public class GetLineModuleDetailsResult : ConverterDetailsResult<GetLineModuleDetailsResult>
    {
        /// <summary>
        /// Input OrderNumber of the LineModule for which details are requested.
        /// </summary>
        public string? OrderNumber { get; }

        /// <summary>
        /// Line Module Series name.
        /// </summary>
        public string? Series { get; }

        /// <summary>
        /// Result properties for BaseType.
        /// </summary>
        public BaseBaseTypeData? BaseTypeData { get; }

        /// <summary>
        /// Successors BaseType resulted from validation of the input axes in the case of Combi.
        /// </summary>
        public BaseBaseTypeData? SuccessorBaseTypeData { get; }

        /// <summary>
        /// Dimensioning data for LineModule.
        /// </summary>
        public LineModuleDimensioningData? DimensioningData { get; }

        /// <summary>
        /// Detailed configuration consequences returned to client.
        /// </summary>
        public LineModuleConfigurationConsequences? ConfigConsequencies { get; }

        /// <summary>
        /// List of unassigned axis ids in case of Combi
        /// </summary>
        public IEnumerable<string>? UnassignedAxisIds { get; }

        /// <summary>
        /// Defines number of Motors with Brake.
        /// </summary>
        public int NumberOfMotorsWithBrake { get; }

        /// <summary>
        /// Holds Cpu Specific PulseFrequency Data.
        /// </summary>
        public GetPulseFrequencyDataResult? PulseFrequencyDataResult { get; }

        /// <summary>
        /// Holds the result related to axes validation for upgrade, downgrade and rechecking of converter combi derivatives.
        /// </summary>
        public AxisValidationResult? AxisValidationResult { get; }

        /// <summary>
        /// Returns whether or not a successor product exists in the database.
        /// </summary>
        public bool HasSuccessorProduct { get; }

        /// <summary>
        /// Number of parallel connections for Line Module Combi.
        /// </summary>
        public int NumberOfParallelConnections { get; }

        /// <summary>
        /// Public constructor to construct LineModuleDetails service result object.
        /// </summary>
        public GetLineModuleDetailsResult(string orderNumber, string series, BaseBaseTypeData baseTypeData, BaseBaseTypeData successorBaseTypeData,
            LineModuleDimensioningData dimensioningData, LineModuleConfigurationConsequences configConsequencies,
            IEnumerable<string>? unassignedAxisIds, bool? productAvailableInDatabase, int numberOfMotorsWithBrake, GetPulseFrequencyDataResult pulseFrequencyDataResult,
            AxisValidationResult axisValidationResult, bool hasSuccessorProduct, int numberOfParallelConnections)
            : base(productAvailableInDatabase, dimensioningData?.AmbientConditionLimits, null)
        {
            // Every argument is stored without validation. ProductAvailableInDatabase and the
            // ambient condition limits are kept by the base class, and the limits come from
            // dimensioningData, or null when no dimensioning data is given.
            OrderNumber = orderNumber;
            Series = series;
            BaseTypeData = baseTypeData;
            SuccessorBaseTypeData = successorBaseTypeData;
            DimensioningData = dimensioningData;
            ConfigConsequencies = configConsequencies;
            UnassignedAxisIds = unassignedAxisIds;
            NumberOfMotorsWithBrake = numberOfMotorsWithBrake;
            PulseFrequencyDataResult = pulseFrequencyDataResult;
            AxisValidationResult = axisValidationResult;
            HasSuccessorProduct = hasSuccessorProduct;
            NumberOfParallelConnections = numberOfParallelConnections;
        }

        /// <summary>
        /// Default contructor.
        /// </summary>
        public GetLineModuleDetailsResult() : base() { }

        /// <summary>
        /// Constructor with order number, series, successor base type and availability information.
        /// </summary>
        public GetLineModuleDetailsResult(string orderNumber, string series, BaseBaseTypeData successorBaseTypeData, bool productAvailableInDatabase, bool hasSuccessorProduct) : base(productAvailableInDatabase)
        {
            // This constructor fills only the order number, series, successor and availability.
            // All other properties keep their defaults: null references, zero counts and a false
            // flag.
            OrderNumber = orderNumber;
            Series = series;
            HasSuccessorProduct = hasSuccessorProduct;
            SuccessorBaseTypeData = successorBaseTypeData;
        }

        /// <summary>
        /// Passing ProductAvailableInDatabase to the full constructor carries the base class's
        /// availability into the copy. The ambient condition limits in the copy are taken again
        /// from the cloned dimensioning data, not copied from the base class.
        /// </summary>
        public override GetLineModuleDetailsResult Clone()
        {
            // UnassignedAxisIds is copied with an identity selector. Strings are immutable, so a
            // new sequence of the same ids is enough for an independent copy; a null sequence
            // stays null.
            GetLineModuleDetailsResult getLineModuleDetailsResult = new GetLineModuleDetailsResult(OrderNumber, Series,
                BaseTypeData.CloneSafe(), SuccessorBaseTypeData.CloneSafe(), DimensioningData.CloneSafe(),
                ConfigConsequencies.CloneSafe(), UnassignedAxisIds?.CloneEnumerable(x => x),
                ProductAvailableInDatabase, NumberOfMotorsWithBrake, PulseFrequencyDataResult.CloneSafe(), AxisValidationResult.CloneSafe(), HasSuccessorProduct, NumberOfParallelConnections);

            return getLineModuleDetailsResult;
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

            // An object of another type makes the cast yield null, and that is treated as not
            // equal.
            GetLineModuleDetailsResult getLineModuleDetailsResult = obj as GetLineModuleDetailsResult;
            if (getLineModuleDetailsResult == null)
            {
                return false;
            }

            // base.Equals comes first, so the base class state, such as database availability, is
            // also compared. UnassignedAxisIds is compared item by item and in order, so the same
            // ids in a different order count as unequal.
            return base.Equals(getLineModuleDetailsResult) &&
                string.Equals(OrderNumber, getLineModuleDetailsResult.OrderNumber) &&
                string.Equals(Series, getLineModuleDetailsResult.Series) &&
                ObjectExtensions.ObjectsEqual(BaseTypeData, getLineModuleDetailsResult.BaseTypeData) &&
                ObjectExtensions.ObjectsEqual(SuccessorBaseTypeData, getLineModuleDetailsResult.SuccessorBaseTypeData) &&
                ObjectExtensions.ObjectsEqual(DimensioningData, getLineModuleDetailsResult.DimensioningData) &&
                ObjectExtensions.ObjectsEqual(ConfigConsequencies, getLineModuleDetailsResult.ConfigConsequencies) &&
                ObjectExtensions.SequenceEqualSafe(UnassignedAxisIds, getLineModuleDetailsResult.UnassignedAxisIds) &&
                NumberOfMotorsWithBrake.Equals(getLineModuleDetailsResult.NumberOfMotorsWithBrake) &&
                ObjectExtensions.ObjectsEqual(PulseFrequencyDataResult, getLineModuleDetailsResult.PulseFrequencyDataResult) &&
                ObjectExtensions.ObjectsEqual(AxisValidationResult, getLineModuleDetailsResult.AxisValidationResult) &&
                HasSuccessorProduct == getLineModuleDetailsResult.HasSuccessorProduct &&
                NumberOfParallelConnections == getLineModuleDetailsResult.NumberOfParallelConnections;
        }

        /// <summary>
        /// The base hash is included so that hashing covers the same state that base.Equals
        /// compares in Equals.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hashCode = new HashCode();
            hashCode.Add(base.GetHashCode());
            hashCode.Add(OrderNumber);
            hashCode.Add(Series);
            hashCode.Add(BaseTypeData);
            hashCode.Add(SuccessorBaseTypeData);
            hashCode.Add(DimensioningData);
            hashCode.Add(ConfigConsequencies);
            // The axis ids are hashed by content to match the sequence comparison in Equals. The
            // call has no null-conditional, so a null sequence is handed straight to
            // GetEnumerableHashCode, unlike the guarded call in the input class.
            hashCode.Add(UnassignedAxisIds.GetEnumerableHashCode());
            hashCode.Add(NumberOfMotorsWithBrake);
            hashCode.Add(PulseFrequencyDataResult);
            hashCode.Add(AxisValidationResult);
            hashCode.Add(HasSuccessorProduct);
            hashCode.Add(NumberOfParallelConnections);
            return hashCode.ToHashCode();
        }
    }
}
