/*
 * Wraps an optional motor ProductId and gives it value equality, cloning and a check for missing
 * basic data.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.ProductData
{
    public class MotorBaseTypeId : EqualityComparerBase<MotorBaseTypeId>, ICloneable<MotorBaseTypeId>
    {

        #region Constructors

        public MotorBaseTypeId(ProductId? productId)
        {
            ProductId = productId;
        }

        #endregion

        #region Properties

        /// <summary>Product ID of the motor </summary>
        public ProductId? ProductId { get; }

        #endregion

        #region Public members

        /// <summary>
        /// True when there is no ProductId or when its OrderNumber is null or empty; nothing else
        /// in ProductId is looked at.
        /// </summary>
        public bool IsBasicDataNullOrEmpty()
        {
            return ProductId == null || string.IsNullOrEmpty(ProductId.OrderNumber);
        }

        /// <inheritdoc />
        public MotorBaseTypeId Clone()
        {
            // A null ProductId stays null; otherwise ProductId's own Clone makes the copy.
            return new MotorBaseTypeId(ProductId?.Clone());
        }

        #endregion

        #region Comparison

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is not MotorBaseTypeId other)
            {
                return false;
            }

            // Delegates to ProductId's default equality, so two instances that both lack a
            // ProductId are equal.
            return EqualityComparer<ProductId>.Default.Equals(ProductId, other.ProductId);
        }

        public override int GetHashCode()
        {
            // A missing ProductId gives a hash of 0.
            var hashCode = 0;
            if (ProductId is not null)
            {
                hashCode += ProductId.GetHashCode();
            }

            return hashCode;
        }

        #endregion
    }
}
