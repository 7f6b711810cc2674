using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Helpers;

namespace Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement
{
    /// <summary>
    /// Input-parameters for service <see cref="SS_GetDcLinkArrangement"/>.
    /// </summary>
    public sealed class GetDcLinkArrangementInput : ICloneable<GetDcLinkArrangementInput>, IEquatable<GetDcLinkArrangementInput>, IHasArrangeableItems
    {
        /// <summary>
        /// <inheritdoc />
        /// </summary>
        public IEnumerable<ArrangementItemInput> ArrangementItemInputs { get; }

        /// <summary>
        /// All order numbers including the hidden order numbers
        /// </summary>
        public IEnumerable<ArrangementOrderData> OrderInfo { get; }

        /// <summary>
        /// Additional data required for calculation and arrangement of DC-Link components.
        /// </summary>
        public DataForDcLink DataForDcLink { get; }

        /// <summary>
        /// Is DC-Link valid for calculating and arrangement of DC-Link components.
        /// </summary>
        public bool IsDcLinkValid { get; }

        /// <summary>
        /// Shall power components, e.g. BrakingModule, be included in the arrangement?
        /// </summary>
        public bool ShowPowerComponents { get; }

        /// <summary>
        /// Constructor for <see cref="GetDcLinkArrangementInput"/>.
        /// </summary>
        /// <param name="arrangementItemInputs">Items to be arranged.</param>
        /// <param name="orderInfo">Order numbers including the hidden order numbers.</param>
        /// <param name="dataForDcLink">Additional data required for calculation and arrangement of DC-Link components.</param>
        /// <param name="isDcLinkValid">Is DC-Link valid for calculating and arrangement of DC-Link components</param>
        /// <param name="showPowerComponents">Shall power components, e.g. BrakingModule, be included in the arrangement?</param>
        public GetDcLinkArrangementInput(IEnumerable<ArrangementItemInput> arrangementItemInputs, IEnumerable<ArrangementOrderData> orderInfo, DataForDcLink dataForDcLink, bool isDcLinkValid, bool showPowerComponents)
        {
            // Both sequences are cloned here, so later changes to the caller's collections do not
            // reach this input. The constructor does not check for null.
            ArrangementItemInputs = arrangementItemInputs.CloneEnumerable();
            OrderInfo = orderInfo.CloneEnumerable();
            // DataForDcLink is stored as given, not cloned. Clone() clones it separately.
            DataForDcLink = dataForDcLink;
            IsDcLinkValid = isDcLinkValid;
            ShowPowerComponents = showPowerComponents;
        }

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns>Clone of this instance.</returns>
        public GetDcLinkArrangementInput Clone()
        {
            // The constructor clones the sequences again, so a clone shares no collection
            // instances with this instance.
            return new GetDcLinkArrangementInput(ArrangementItemInputs.CloneEnumerable(), OrderInfo.CloneEnumerable(), DataForDcLink?.Clone(), IsDcLinkValid, ShowPowerComponents);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // DataForDcLink is left out of the hash, to match Equals. Inputs that differ only in
            // DataForDcLink hash and compare equal.
            return HashCode.Combine(ArrangementItemInputs.GetEnumerableHashCode(), OrderInfo.GetEnumerableHashCode(), IsDcLinkValid, ShowPowerComponents);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Any object that is not a GetDcLinkArrangementInput becomes null here and falls to
            // the typed overload, which returns false.
            return Equals(obj as GetDcLinkArrangementInput);
        }

        /// <inheritdoc />
        public bool Equals(GetDcLinkArrangementInput other)
        {
            // Item and order sequences are compared element by element, in order. DataForDcLink is
            // not compared.
            return !(other is null)
                && IsDcLinkValid == other.IsDcLinkValid
                && ArrangementItemInputs.SequenceEqualSafe(other.ArrangementItemInputs)
                && OrderInfo.SequenceEqualSafe(other.OrderInfo)
                && ShowPowerComponents == other.ShowPowerComponents;
        }
    }
}
