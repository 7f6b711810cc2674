/*
 * Wraps the image id found for a product as an immutable value with cloning and ordinal string
 * equality.
 */
using System;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Common.ApplicationServices.General.SS_GetImageId
{
    public class GetImageIdResult : EqualityComparerBase<GetImageIdResult>, ICloneable<GetImageIdResult>
    {
        public GetImageIdResult(String imageId)
        {
            ImageId = imageId;
        }
        
        public String ImageId { get; }

        public GetImageIdResult Clone()
        {
            // Strings are immutable, so the copy can share the same id reference.
            return new GetImageIdResult(ImageId);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;

            if (!(obj is GetImageIdResult objAsGetImageIdResult)) return false;

            // Two results with null ids are equal; a null id and an empty id are not, though both
            // hash to 0.
            if (!string.Equals(ImageId, objAsGetImageIdResult.ImageId)) return false;
            
            return true;
        }

        public override int GetHashCode()
        {
            int result = 0;

            if (!string.IsNullOrEmpty(ImageId))
            {
                result += ImageId.GetHashCode();
            }

            return result;
        }
    }
}
