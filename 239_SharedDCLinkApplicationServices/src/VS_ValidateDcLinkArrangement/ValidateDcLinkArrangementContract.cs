/*
 * Declares the service contract for DC-link arrangement validation and the input object it
 * consumes. The input carries limits, item inputs, order data, DC-link data, two flags and the
 * ordered bridge-pack count. All properties are read-only except the count, which can also be set
 * through an object initializer. Clone rebuilds the object from cloned members. Equals and
 * GetHashCode compare the same members, and both leave out DataForDcLink.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Helpers;
using System.Collections.Generic;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDcLinkArrangement
{
    /// <summary>
    /// Adds nothing to IServiceBase beyond fixing its input and result types.
    /// </summary>
    public interface IVS_ValidateDcLinkArrangement 
        : IServiceBase<ValidateDcLinkArrangementInput, ValidateDcLinkArrangementResult>
    { }

    /// <summary>
    /// Input parameters for the arrangement and validation of the DC-link
    /// </summary>
    /// <remarks>
    /// Relevant aggregate only for the internal purpose in calculation.
    /// </remarks>
    public sealed class ValidateDcLinkArrangementInput : EqualityComparerBase<ValidateDcLinkArrangementInput>, ICloneable<ValidateDcLinkArrangementInput>, IHasArrangeableItems
    {
        public ProductDimensions Limits { get; }

        public IEnumerable<ArrangementItemInput> ArrangementItemInputs { get; }
        public IEnumerable<Shared.DCLink.DomainModel.Arrangement.ArrangementOrderData> OrderInfo { get; }

        public DataForDcLink DataForDcLink { get; }

        public bool IsDcLinkValid { get; }
        public bool ShowPowerComponents { get; }

        /// <summary>
        /// The init accessor lets an object initializer replace the constructor value, for example
        /// new ValidateDcLinkArrangementInput(...) { OrderedDCLinkBridgesPackCount = 3 }.
        /// </summary>
        public int OrderedDCLinkBridgesPackCount { get; init; } 

        /// <summary>
        /// Arguments are stored as given with no null checks; the service rejects null limits, item
        /// inputs or DC-link data before using them.
        /// </summary>
        public ValidateDcLinkArrangementInput(
            ProductDimensions limits,
            IEnumerable<ArrangementItemInput> arrangementItemInputs,
            IEnumerable<Shared.DCLink.DomainModel.Arrangement.ArrangementOrderData> arrangementOrder,
            DataForDcLink dataForDcLink,
            bool isDcLinkValid,
            bool showPowerComponents, int orderedDCLinkBridgesPackCount)
        {
            Limits = limits;
            ArrangementItemInputs = arrangementItemInputs;
            OrderInfo = arrangementOrder;
            DataForDcLink = dataForDcLink;
            IsDcLinkValid = isDcLinkValid;
            ShowPowerComponents = showPowerComponents;
            OrderedDCLinkBridgesPackCount = orderedDCLinkBridgesPackCount; 
        }

        public ValidateDcLinkArrangementInput Clone()
        {
            // Null members stay null through the null-conditional calls, and the flags and count
            // are copied as plain values.
            return new ValidateDcLinkArrangementInput
                (Limits?.Clone(),
                 ArrangementItemInputs?.CloneEnumerable(),
                 OrderInfo?.CloneEnumerable(),
                 DataForDcLink?.Clone(),
                 IsDcLinkValid,
                 ShowPowerComponents,
                 OrderedDCLinkBridgesPackCount
                );
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj is not ValidateDcLinkArrangementInput other) return false;

            // DataForDcLink is not compared, so two inputs that differ only there are equal.
            return Limits.ObjectsEqual(other.Limits) &&
                   ArrangementItemInputs.SequenceEqualSafe(other.ArrangementItemInputs) &&
                   OrderInfo.SequenceEqualSafe(other.OrderInfo) &&
                   IsDcLinkValid == other.IsDcLinkValid &&
                   ShowPowerComponents == other.ShowPowerComponents &&
                   OrderedDCLinkBridgesPackCount == other.OrderedDCLinkBridgesPackCount;
        }

        /// <summary>
        /// Hashes the same members that Equals compares, so equal inputs produce equal hash codes;
        /// sequences contribute through GetEnumerableHashCode.
        /// </summary>
        public override int GetHashCode() => 
            System.HashCode.Combine(Limits,
                                    ArrangementItemInputs.GetEnumerableHashCode(),
                                    OrderInfo.GetEnumerableHashCode(),
                                    IsDcLinkValid,
                                    ShowPowerComponents,
                                    OrderedDCLinkBridgesPackCount);
    }
}
