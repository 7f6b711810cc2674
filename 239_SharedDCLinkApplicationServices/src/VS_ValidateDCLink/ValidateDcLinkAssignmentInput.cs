using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.DCLink.DomainServices;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.ProductRule;
using System;
using System.Collections.Generic;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDCLink
{
    /// <summary>
    /// Represents input of the class <c>VS_ValidateDcLinkAssignmen</c>.
    /// </summary>
    public class ValidateDcLinkAssignmentInput : EqualityComparerBase<ValidateDcLinkAssignmentInput>, ICloneable<ValidateDcLinkAssignmentInput>
    {

        /// <summary>
        /// Gets information about axes for a DCLink.
        /// </summary>
        public DCLinkInformationForInput DcLinkInformationForInput { get; }
        /// <summary>
        /// Gets information about motor module axes for an input.
        /// </summary>
        public IEnumerable<AxisInformationForInput> AxisInformationList { get; }
        /// <summary>
        /// Gets information about converter for an input. Key is axis id.
        /// </summary>
        public Dictionary<string, IConverterDataForDclink> FreqConvDataForDclink { get; }

        /// <summary>
        /// Represents input of the class <c>VS_ValidateDcLinkAssignmen</c>.
        /// </summary>
        /// <param name="dcLinkInformationForInput">Information about axes for a DCLink.</param>
        /// <param name="axisInformationList">Information about motor module axes for an input.</param>
        /// <param name="freqConvDataForDclink">Information about converter for an input.</param>
        public ValidateDcLinkAssignmentInput(
            DCLinkInformationForInput dcLinkInformationForInput,
            IEnumerable<AxisInformationForInput> axisInformationList,
            Dictionary<string, IConverterDataForDclink> freqConvDataForDclink)
        {
            // The references are stored as given and are not copied; null is allowed here, and the
            // service checks for it before use.
            DcLinkInformationForInput = dcLinkInformationForInput;
            AxisInformationList = axisInformationList;
            FreqConvDataForDclink = freqConvDataForDclink;
        }

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public ValidateDcLinkAssignmentInput Clone() => new ValidateDcLinkAssignmentInput(
            DcLinkInformationForInput?.Clone(),
            AxisInformationList.CloneEnumerable(),
            FreqConvDataForDclink.CloneDictionary(k => k, v => v) as Dictionary<string, IConverterDataForDclink>
            );

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(
            DcLinkInformationForInput,
            AxisInformationList.GetEnumerableHashCode(),
            FreqConvDataForDclink.GetEnumerableHashCode());

        /// <summary>
        /// <inheritdoc/>
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (!(obj is ValidateDcLinkAssignmentInput other)) return false;

            // Axis order counts towards equality because the sequences are compared in order. For
            // the dictionary, that is its enumeration order.
            return DcLinkInformationForInput.ObjectsEqual(other.DcLinkInformationForInput) &&
                   AxisInformationList.SequenceEqualSafe(other.AxisInformationList)  &&
                   FreqConvDataForDclink.SequenceEqualSafe(other.FreqConvDataForDclink);
        }
    }
}
