/*
 * Identifies an image request by order number, short options and image type as an immutable value.
 * Clone copies the three values. Equals compares them field by field, and GetHashCode sums their
 * hashes.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Common.ApplicationServices.General.SS_GetImageId
{
    public class GetImageIdInput : EqualityComparerBase<GetImageIdInput>, ICloneable<GetImageIdInput>
    {
        public GetImageIdInput(string orderNumber, string shortOptions, ImageType imageType)
        {
            OrderNumber = orderNumber;
            ShortOptions = shortOptions;
            ImageType = imageType;
        }

        public String OrderNumber { get; }
        
        public String ShortOptions { get; }
        
        public ImageType ImageType { get; }

        public GetImageIdInput Clone()
        {
            return new GetImageIdInput(OrderNumber, ShortOptions, ImageType);
        }

        public override bool Equals(object obj)
        {
            // The reference check short-circuits comparing an instance with itself; a null obj
            // fails the type test below and returns false.
            if (ReferenceEquals(this, obj)) return true;

            if (!(obj is GetImageIdInput objAsGetImageIdInput)) return false;

            // Both strings are compared with the invariant culture instead of ordinally, and null
            // equals only null.
            if (!string.Equals(OrderNumber, objAsGetImageIdInput.OrderNumber, StringComparison.InvariantCulture)) return false;
            if (!string.Equals(ShortOptions, objAsGetImageIdInput.ShortOptions, StringComparison.InvariantCulture)) return false;
            if (ImageType != objAsGetImageIdInput.ImageType) return false;
            
            return true;
        }

        public override int GetHashCode()
        {
            int result = 0;

            // Null and empty strings add nothing to the hash, so only the image type contributes
            // when both are missing.
            if (!string.IsNullOrEmpty(OrderNumber))
            {
                result += OrderNumber.GetHashCode();
            }

            if (!string.IsNullOrEmpty(ShortOptions))
            {
                result += ShortOptions.GetHashCode();
            }

            result += ImageType.GetHashCode();

            return result;
        }
    }
}
