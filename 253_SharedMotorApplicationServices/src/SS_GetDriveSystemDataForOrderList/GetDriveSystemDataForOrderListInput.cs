/*
 * Carries the fixed input for looking up drive-system data for an order list: the motor product
 * data id, the permanently divergent supply voltage and the geared dimensioning specifications.
 * The service job reads the id's base type and gearbox order number, the voltage, and both the
 * motor and the geared parts of the specifications. Clone copies each reference member through its
 * own Clone and keeps null members null. Equals and GetHashCode cover the same three members.
 */
using JetBrains.Annotations;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.Significance;

namespace Shared.Motor.ApplicationServices.SS_GetDriveSystemDataForOrderList
{
    /// <summary>
    ///     System service input data's class of 
    ///    <see cref="SS_GetDriveSystemDataForOrderList" />.
    /// </summary>
    public class GetDriveSystemDataForOrderListInput : EqualityComparerBase<GetDriveSystemDataForOrderListInput>, ICloneable<GetDriveSystemDataForOrderListInput>
    {
        #region Construction and destruction

        /// <summary>
        /// The NotNull hints are not enforced here; the service job checks for null members itself
        /// before it uses them.
        /// </summary>
        public GetDriveSystemDataForOrderListInput(
            [NotNull] MotorProductDataId motorProductDataId,
            double permanentlyDivergentSupplyVoltage,
            [NotNull] GearedDimensioningSpecifications motorDimensioningSpecifications)
        {
            MotorProductDataId = motorProductDataId;
            PermanentlyDivergentSupplyVoltage = permanentlyDivergentSupplyVoltage;
            MotorDimensioningSpecifications = motorDimensioningSpecifications;
        }

        #endregion Construction and destruction

        #region Public Properties

        public GearedDimensioningSpecifications MotorDimensioningSpecifications { get; }
        public MotorProductDataId MotorProductDataId { get; }
        /// <summary>
        /// The service job wraps this value in DriveSystemVoltageData, and the voltages derived
        /// from it drive the motor lookup.
        /// </summary>
        public double PermanentlyDivergentSupplyVoltage { get; }

        #endregion Public Properties

        /// <summary>
        ///     Forces the clone of all the application service's parameters (input and output)
        /// </summary>
        /// <returns></returns>
        public GetDriveSystemDataForOrderListInput Clone()
        {
            MotorProductDataId refMotorProductDataId = null;
            if (MotorProductDataId != null)
            {
                // If Clone yields something other than a MotorProductDataId, the as cast leaves
                // the copied id null.
                refMotorProductDataId = MotorProductDataId.Clone() as MotorProductDataId;
            }

            GearedDimensioningSpecifications dimensioningSpecifications = null;
            if (MotorDimensioningSpecifications != null)
            {
                dimensioningSpecifications = MotorDimensioningSpecifications.Clone();
            }

            // The voltage is a double, so it is copied by value.
            return new GetDriveSystemDataForOrderListInput(refMotorProductDataId,
                PermanentlyDivergentSupplyVoltage, dimensioningSpecifications);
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

            if (!(obj is GetDriveSystemDataForOrderListInput other))
            {
                return false;
            }

            // Members are checked in declaration order, not constructor order, and nulls on both
            // sides count as equal.
            if (!EqualityComparer<GearedDimensioningSpecifications>.Default.Equals(MotorDimensioningSpecifications, other.MotorDimensioningSpecifications))
            {
                return false;
            }

            if (!EqualityComparer<MotorProductDataId>.Default.Equals(MotorProductDataId, other.MotorProductDataId))
            {
                return false;
            }

            // The voltage is compared with the IsEqual extension instead of ==, so equality
            // follows the rule inside IsEqual.
            if (!PermanentlyDivergentSupplyVoltage.IsEqual(other.PermanentlyDivergentSupplyVoltage))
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
        => HashCode.Combine(MotorDimensioningSpecifications, MotorProductDataId, PermanentlyDivergentSupplyVoltage);
    }
}
