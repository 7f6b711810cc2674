using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleData4OrderList
{
    /// <summary>
    /// GetMotorModuleData4OrderListInput
    /// </summary>
    public class GetMotorModuleData4OrderListInput : EqualityComparerBase<GetMotorModuleData4OrderListInput>, ICloneable<GetMotorModuleData4OrderListInput>
    {
        #region Construction
        // ============================================================================================================
        /// <summary>
        /// Creates a new instance of <see cref="GetMotorModuleData4OrderListInput"/>
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <param name="controlUnitGeneration"></param>
        public GetMotorModuleData4OrderListInput(string orderNumber, ControlUnitGeneration controlUnitGeneration)
        {
            OrderNumber = orderNumber;
            ControlUnitGeneration = controlUnitGeneration;
        }

        #endregion Construction

        #region Public properties

        /// <summary>
        /// Power Unit Order number from OrderList
        /// </summary>
        public string OrderNumber { get; }

        /// <summary>
        /// Power Unit ControlUnitGeneration from OrderList
        /// </summary>
        public ControlUnitGeneration ControlUnitGeneration { get; }
        #endregion Public properties

        /// <summary>
        /// Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is GetMotorModuleData4OrderListInput other))
            {
                return false;
            }

            // Order numbers are compared with ordinal string equality, so case or whitespace
            // differences make a different input.
            return OrderNumber == other.OrderNumber &&
                   ControlUnitGeneration == other.ControlUnitGeneration;
        }

        /// <summary>
        /// Serves as the default hash function.
        /// </summary>
        /// <returns>
        /// A hash code for the current object.
        /// </returns>
        public override int GetHashCode()
        {
            // Uses the same two fields as Equals, so equal inputs always hash the same.
            return HashCode.Combine(OrderNumber, ControlUnitGeneration);
        }

        #region ICloneable memebers
        // ==============================================================================================================================================
        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>A deep copy of this instance.</returns>
        public GetMotorModuleData4OrderListInput Clone()
        {
            // Both members are a string and an enum, so passing them on gives an independent copy.
            return new GetMotorModuleData4OrderListInput(OrderNumber, ControlUnitGeneration);
        }
        #endregion ICloneable members
    }
}
