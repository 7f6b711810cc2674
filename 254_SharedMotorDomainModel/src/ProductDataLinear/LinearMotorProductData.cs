/*
 * Bundles a linear motor's product id with its basic, operating, water-cooling and curve data,
 * plus a flag for whether operating data is available. Equality is by value over all six members,
 * with a matching hash, so two instances built from equal parts compare equal and can act as
 * dictionary or set keys.
 */
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.ProductDataLinear
{
    public class LinearMotorProductData : EqualityComparerBase<LinearMotorProductData>, IMotorListSortable
    {
        #region Constructor
        /// <summary>
        /// No argument is checked; null parts are stored as given and then compared as null by
        /// Equals.
        /// </summary>
        public LinearMotorProductData(ProductId productId,
                                      LinearMotorPrimaryBasicData basicData,
                                      LinearMotorPrimaryOpData opData,
                                      LinearMotorWaterCoolingData waterCoolingData,
                                      LinearMotorCurves curves,
                                      bool isOpDataAvailable)
        {
            ProductId = productId;
            BasicData = basicData;
            OpData = opData;
            WaterCoolingData = waterCoolingData;
            Curves = curves;
            IsOpDataAvailable = isOpDataAvailable;
        }
        #endregion

        #region Public Properties
        public ProductId ProductId { get; init; }
        public LinearMotorPrimaryBasicData BasicData { get; init; }
        public LinearMotorPrimaryOpData OpData { get; init; }
        public LinearMotorWaterCoolingData WaterCoolingData { get; init; }
        public LinearMotorCurves Curves { get; init; }
        public bool IsOpDataAvailable { get; init; }
        #endregion Public Properties

        #region Public Methods
        /// <summary>
        /// Compares member by member and stops at the first difference. Each part goes through
        /// EqualityComparer&lt;T&gt;.Default, which calls that part's own Equals, so the
        /// water-cooling data is compared with its double comparison.
        /// </summary>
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

            // The exact runtime type must match, so a derived-class instance never equals a base
            // instance even when the data is the same.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            // Supplies the typed reference that the member comparisons below need.
            if (obj is not LinearMotorProductData otherType)
            {
                return false;
            }

            if (!EqualityComparer<ProductId>.Default.Equals(ProductId, otherType.ProductId))
            {
                return false;
            }

            if (!EqualityComparer<LinearMotorPrimaryBasicData>.Default.Equals(BasicData, otherType.BasicData))
            {
                return false;
            }

            if (!EqualityComparer<LinearMotorPrimaryOpData>.Default.Equals(OpData, otherType.OpData))
            {
                return false;
            }

            if (!EqualityComparer<LinearMotorWaterCoolingData>.Default.Equals(WaterCoolingData, otherType.WaterCoolingData))
            {
                return false;
            }

            if (!EqualityComparer<LinearMotorCurves>.Default.Equals(Curves, otherType.Curves))
            {
                return false;
            }

            if (IsOpDataAvailable != otherType.IsOpDataAvailable)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Combines the same six members that Equals compares, so instances that are equal by value
        /// hash alike as long as each part hashes consistently with its own Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(ProductId, BasicData, OpData, WaterCoolingData, Curves, IsOpDataAvailable);
        }
        #endregion

    }
}
