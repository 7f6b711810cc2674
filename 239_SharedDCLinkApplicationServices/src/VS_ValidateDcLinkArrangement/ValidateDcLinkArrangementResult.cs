/*
 * Carries the outcome of a DC link arrangement validation: dimension check results, validation
 * flags, the arrangement as a list of rows of items, and validation values. The properties are
 * init-only. The parameterless constructor fills each one with an empty default, so an object
 * initializer can set just some of them. Clone and Equals work through the nested arrangement row
 * by row, and GetHashCode hashes it in the same nested way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDcLinkArrangement
{
    public sealed class ValidateDcLinkArrangementResult : ICloneable<ValidateDcLinkArrangementResult>, IEquatable<ValidateDcLinkArrangementResult>
    {
        public DimensionValidationResult DimensionValidationResult { get; init; }

        public ValidationFlags ValidationFlags { get; init; }

        public IReadOnlyList<IReadOnlyList<ArrangementItem>> Arrangement { get; init; }

        public ValidationValues ValidationValues { get; init; }

        public ValidateDcLinkArrangementResult()
        {
            DimensionValidationResult = new DimensionValidationResult();
            ValidationFlags = new ValidationFlags();
            // An empty outer array keeps Arrangement non-null in default instances, so Clone,
            // Equals and GetHashCode can enumerate it.
            Arrangement = Array.Empty<IReadOnlyList<ArrangementItem>>();
            ValidationValues = new ValidationValues();
        }

        public ValidateDcLinkArrangementResult(
            DimensionValidationResult dimensionValidationResult,
            ValidationFlags validationFlags,
            IReadOnlyList<IReadOnlyList<ArrangementItem>> arrangement,
            ValidationValues validationValues)
        {
            DimensionValidationResult = dimensionValidationResult;
            ValidationFlags = validationFlags;
            Arrangement = arrangement;
            ValidationValues = validationValues;
        }

        public ValidateDcLinkArrangementResult Clone()
        {
            // Each row is cloned into its own array, and those arrays are gathered into a new
            // outer array, so the copy gets fresh row arrays.
            return new ValidateDcLinkArrangementResult(
                DimensionValidationResult?.Clone(),
                ValidationFlags?.Clone(),
                Arrangement.CloneEnumerable(x => x.CloneEnumerable().ToArray()).ToArray(),
                ValidationValues.Clone());
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ValidateDcLinkArrangementResult);
        }

        public bool Equals(ValidateDcLinkArrangementResult other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // SequenceEqual compares the outer rows in order and hands each pair of rows to
            // SequenceEqualityComparer, so the same rows in a different order count as different.
            return other != null &&
                   EqualityComparer<DimensionValidationResult>.Default.Equals(DimensionValidationResult, other.DimensionValidationResult) &&
                   EqualityComparer<ValidationFlags>.Default.Equals(ValidationFlags, other.ValidationFlags) &&
                   Arrangement.SequenceEqual(other.Arrangement, new SequenceEqualityComparer<ArrangementItem>()) &&
                   ValidationValues.Equals(other.ValidationValues);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(
                DimensionValidationResult,
                ValidationFlags,
                Arrangement.GetEnumerableHashCode(x => x.GetEnumerableHashCode()),
                ValidationValues);
        }
    }
}
