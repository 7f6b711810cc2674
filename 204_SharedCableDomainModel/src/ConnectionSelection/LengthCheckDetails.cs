/*
 * Holds the result of a cable length check: a row for each cable part, the physical, effective and
 * permissible lengths, and the validation verdict. SingleDetailInfo pairs a description with an
 * optional number, so a row can be shown without a value.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Cable.DomainModel.ConnectionSelection
{
    public class LengthCheckDetails
    {
        public LengthCheckDetails(List<SingleDetailInfo> cableParts, SingleDetailInfo physicalCableLength,
            SingleDetailInfo effectiveCableLength, SingleDetailInfo permissibleCableLength,
            ValidationResult validationResult)
        {
            // The list reference is stored as given, so later changes to the caller's list show
            // through here.
            CableParts = cableParts;
            PhysicalCableLength = physicalCableLength;
            EffectiveCableLength = effectiveCableLength;
            PermissibleCableLength = permissibleCableLength;
            ValidationResult = validationResult;
        }

        public List<SingleDetailInfo> CableParts { get; }
        public SingleDetailInfo PhysicalCableLength { get; }
        public SingleDetailInfo EffectiveCableLength { get; }
        public SingleDetailInfo PermissibleCableLength { get; }
        public ValidationResult ValidationResult { get; }
        /// <summary>
        /// Static and fixed at 2, so it is the same for every instance.
        /// </summary>
        public static int FixDecimalPlacesForMinLength { get; } = 2;
    }

    public class SingleDetailInfo
    {
        public SingleDetailInfo(string description, double? value)
        {
            Description = description;
            // A null value means the row has no number to show.
            Value = value;
        }

        public string Description { get; }
        public double? Value { get; }
    }
}
