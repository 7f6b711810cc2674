/*
 * Identifies linear-motor product data by a single order-number string, which Equals compares with
 * ordinal, case-sensitive string equality.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.LinearMotor
{
    public class LinearMotorProductDataId : EqualityComparerBase<LinearMotorProductDataId>, IProductDataID, ICloneable<IProductDataID>
    {
        public string OrderNumber { get; }

        public LinearMotorProductDataId(string orderNumber)
        {
            OrderNumber = orderNumber;
        }

        /// <summary>
        /// Returns the copy typed as IProductDataID to satisfy ICloneable&lt;IProductDataID&gt;, so
        /// callers that need the concrete type must cast it.
        /// </summary>
        public IProductDataID Clone()
        {
            return new LinearMotorProductDataId(OrderNumber);
        }

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
                return true;

            if (obj is not LinearMotorProductDataId other)
                return false;

            if (!string.Equals(
                OrderNumber,
                other.OrderNumber))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null order number hashes to 0, which matches Equals, where two null order numbers
        /// compare equal.
        /// </summary>
        public override int GetHashCode()
        {
            return OrderNumber?.GetHashCode() ?? 0;
        }

    }
}
