/*
 * Carries the two inputs of SS_GetPossibleDmsEncoderTypes, the selected converter and the encoder
 * evaluation, and gives them value equality and copying so that equal requests compare and hash
 * alike. Both properties are set once in the constructor, which accepts null for either of them.
 */
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Cable.ApplicationServices.SS_GetPossibleDmsEncoderTypes
{
    /// <summary>
    /// - input parameters for the application service <see cref="SS_GetPossibleDmsEncoderTypes"/>
    /// </summary>
    public class GetPossibleDmsEncoderTypesInput : EqualityComparerBase<GetPossibleDmsEncoderTypesInput>, ICloneable<GetPossibleDmsEncoderTypesInput>
    {
        /// <summary>
        /// - the basics about the chosen converter
        /// </summary>
        public ISelectedConverterInfo SelectionInfoConverter { get; }

        /// <summary>
        /// - encoder evaluation
        /// </summary>
        public IEncoderEvaluation EncoderEvaluation { get; }

        /// <summary>
        /// - constructor
        /// </summary>
        public GetPossibleDmsEncoderTypesInput(ISelectedConverterInfo selectionInfoConverter, IEncoderEvaluation encoderEvaluation)
        {
            SelectionInfoConverter = selectionInfoConverter;
            EncoderEvaluation = encoderEvaluation;
        }

        /// <summary>
        /// Calls Clone on each member that is present; a null member stays null in the copy.
        /// </summary>
        public GetPossibleDmsEncoderTypesInput Clone() => new GetPossibleDmsEncoderTypesInput(SelectionInfoConverter?.Clone(), EncoderEvaluation?.Clone());

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is null)
            {
                return false;
            }

            if (obj is not GetPossibleDmsEncoderTypesInput other)
            {
                return false;
            }

            // The default comparer treats two nulls as equal and otherwise uses the member's own
            // Equals, so equality here depends on how the converter info defines it.
            if (!EqualityComparer<ISelectedConverterInfo>.Default.Equals(SelectionInfoConverter, other.SelectionInfoConverter))
            {
                return false;
            }

            if (!EqualityComparer<IEncoderEvaluation>.Default.Equals(EncoderEvaluation, other.EncoderEvaluation))
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Hashes the same two members that Equals compares, so equal inputs give equal hash codes.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(SelectionInfoConverter, EncoderEvaluation);
    }
}
