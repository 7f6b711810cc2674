/*
 * Carries the fixed input of the default-factor lookup for simple selection: a product data id,
 * portfolio and dimensioning settings, and auxiliary interfaces, all set once through the
 * constructor. Clone builds a new instance from per-member copies. Equals and GetHashCode both
 * work on the same three members, so two inputs holding equal members act as the same key wherever
 * this type is compared or hashed.
 */
using JetBrains.Annotations;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.DomainModel.ProductData;

namespace Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection
{
    /// <summary>
    ///     System service input data's class of <see cref="SS_GetDefaultFactorsForSimpleSelection" />
    /// </summary>
    public class GetDefaultFactorsForSimpleSelectionInput : EqualityComparerBase<GetDefaultFactorsForSimpleSelectionInput>, ICloneable<GetDefaultFactorsForSimpleSelectionInput>
    {
        #region Construction and destruction


        /// <summary>
        /// The NotNull annotations are only hints for analysis; nothing here rejects null, and
        /// Clone can pass null members straight back in.
        /// </summary>
        public GetDefaultFactorsForSimpleSelectionInput([NotNull] MotorProductDataId dataId,
            [NotNull] PortfolioAndDimSpecSettings portfolioAndDimSpecSettings,
            [NotNull] AuxiliaryInterfaces auxiliaryInterfaces)
        {
            DataId = dataId;
            PortfolioAndDimSpecSettings = portfolioAndDimSpecSettings;
            AuxiliaryInterfaces = auxiliaryInterfaces;
        }

        #endregion Construction and destruction

        #region Public Properties

        public MotorProductDataId DataId { get; }
        public PortfolioAndDimSpecSettings PortfolioAndDimSpecSettings { get; }
        public AuxiliaryInterfaces AuxiliaryInterfaces { get; }

        #endregion Public Properties

        /// <summary>
        ///     Forces the clone of all the application service's parameters (input and output)
        /// </summary>
        /// <returns></returns>
        public GetDefaultFactorsForSimpleSelectionInput Clone()
        {
            // Starts as null so that a missing DataId stays missing in the copy instead of
            // throwing.
            MotorProductDataId refDataId = null;

            if (DataId != null)
            {
                // The as cast yields null if Clone returns anything other than a
                // MotorProductDataId, so the copy then has no id rather than failing.
                refDataId = DataId.Clone() as MotorProductDataId;
            }

            // The other two members use null-conditional Clone calls, so a null member stays null
            // in the copy, as DataId does.
            return new GetDefaultFactorsForSimpleSelectionInput(refDataId,
                PortfolioAndDimSpecSettings?.Clone(),
                AuxiliaryInterfaces?.Clone());
        }

        /// <summary>
        ///     Checks the equality of service input's parameters.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is GetDefaultFactorsForSimpleSelectionInput other))
            {
                return false;
            }

            // EqualityComparer.Default defers to the member type's own equality, treats two nulls
            // as equal and treats one null as unequal.
            if (!EqualityComparer<MotorProductDataId>.Default.Equals(DataId, other.DataId))
            {
                return false;
            }

            if (!EqualityComparer<PortfolioAndDimSpecSettings>.Default.Equals(PortfolioAndDimSpecSettings, other.PortfolioAndDimSpecSettings))
            {
                return false;
            }

            if (!EqualityComparer<AuxiliaryInterfaces>.Default.Equals(AuxiliaryInterfaces, other.AuxiliaryInterfaces))
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        ///     A hash code for this object.
        /// </summary>
        /// <returns>An int.</returns>
        public override int GetHashCode()
        {
            // Hashes the same three members that Equals compares, so equal inputs get equal hash
            // codes.
            var hashCode = new HashCode();
            hashCode.Add(DataId);
            hashCode.Add(PortfolioAndDimSpecSettings);
            hashCode.Add(AuxiliaryInterfaces);
            return hashCode.ToHashCode();
        }
    }
}
