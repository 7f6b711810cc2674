/*
 * Request for the order-list data of an adapter-geared motor: the motor product data identifier,
 * an optional gear lubricant and a builder that produces the configurator input. Nothing is
 * checked on construction; the service job rejects a missing identifier or empty order numbers.
 * Clone rebuilds the identifier from its four parts and clones the builder. The lubricant is a
 * nullable value and is copied as it is. Equality checks the identifier through the null-aware
 * ObjectsEqual, the lubricant with lifted equality, and the builder with its default comparer.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using System;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDataForOrderList
{
    /// <summary>
    /// This service retrieves adapter gearbox information for a gear motor.
    /// </summary>
    public class GetAdapterGearedMotorDataForOrderListInput : EqualityComparerBase<GetAdapterGearedMotorDataForOrderListInput>, ICloneable<GetAdapterGearedMotorDataForOrderListInput>
    {
        public GetAdapterGearedMotorDataForOrderListInput(MotorProductDataId motorProductDataId,
            GearLubricant? gearLubricant, IConfigInputBuilder configInputBuilder)
        {
            MotorProductDataId = motorProductDataId;
            GearLubricant = gearLubricant;
            ConfigInputBuilder = configInputBuilder;
        }

        public MotorProductDataId MotorProductDataId { get; }
        public GearLubricant? GearLubricant { get; }
        public IConfigInputBuilder ConfigInputBuilder { get; }

        public GetAdapterGearedMotorDataForOrderListInput Clone()
        {
            MotorProductDataId clonedMotorProductDataId = null;
            if (MotorProductDataId != null)
            {
                // The copy carries only the base type ID, connection, gearbox order number and
                // adapter order number of the identifier.
                clonedMotorProductDataId = new MotorProductDataId(MotorProductDataId.MotorBaseTypeId,
                MotorProductDataId.MotorConnection, MotorProductDataId.GearboxFullOrderNo, MotorProductDataId.AdapterFullOrderNo);
            }
            IConfigInputBuilder ConfigInputBuilder1 = null;
            if(ConfigInputBuilder != null)
            {
                // The builder clones itself. A null builder stays null in the copy.
                ConfigInputBuilder1 = ConfigInputBuilder.Clone();
            }
            return new GetAdapterGearedMotorDataForOrderListInput(clonedMotorProductDataId, GearLubricant, ConfigInputBuilder1);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is GetAdapterGearedMotorDataForOrderListInput other))
            {
                return false;
            }

            if (!ObjectsEqual(this.MotorProductDataId, other.MotorProductDataId))
            {
                return false;
            }

            // Lifted nullable comparison: two unset lubricants are equal, and an unset lubricant
            // never equals a set one.
            if (this.GearLubricant != other.GearLubricant)
            {
                return false;
            }

            if (!EqualityComparer<IConfigInputBuilder>.Default.Equals(this.ConfigInputBuilder, other.ConfigInputBuilder))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // An unset lubricant contributes 0. A set one contributes its hash plus 197, which
            // keeps it apart from the unset case.
            int gearLubricantHash =
    GearLubricant.HasValue
        ? GearLubricant.GetHashCode() + 197
        : 0;

            return HashCode.Combine(
                MotorProductDataId,
                gearLubricantHash,
                ConfigInputBuilder);
        }
        /// <summary>
        /// Returns false when exactly one argument is null and true when both are null. Otherwise
        /// the result comes from the first object's own Equals.
        /// </summary>
        private bool ObjectsEqual(Object xObject, Object yObject)
        {
            if ((xObject == null && yObject != null) || (xObject != null && yObject == null))
            {
                return false;
            }

            return xObject == null || xObject.Equals(yObject);
        }
    }
}
