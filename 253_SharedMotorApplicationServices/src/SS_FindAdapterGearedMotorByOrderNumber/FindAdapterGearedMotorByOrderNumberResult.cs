/*
 * Holds the outcome of an adapter geared motor search by order number: motor information, gearbox
 * and adapter information, one configuration each for motor and gearbox, and two flags. Instances
 * are read-only. The static factories build empty results, Clone copies each member, and Equals
 * and GetHashCode cover all six members.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Siemens.Sizer.ConfigurationEngineInterface;
using System;
using System.Collections.Generic;

namespace Shared.Motor.ApplicationServices.SS_FindAdapterGearedMotorByOrderNumber
{
    public class FindAdapterGearedMotorByOrderNumberResult : EqualityComparerBase<FindAdapterGearedMotorByOrderNumberResult>, ICloneable<FindAdapterGearedMotorByOrderNumberResult>
    {
        /// <summary>
        /// Nothing is validated, so any combination of null payload and flag values is accepted.
        /// </summary>
        public FindAdapterGearedMotorByOrderNumberResult(MotorInfo motorInfo,
            GearboxAndAdapterInfo gearboxAndAdapterInfo,
            IConfiguration configurationMotor,
            IConfiguration configurationGearbox,
            bool isInputValid,
            bool isAlternativeProduct)
        {
            MotorInfo = motorInfo;
            GearboxAndAdapterInfo = gearboxAndAdapterInfo;
            ConfigurationMotor = configurationMotor;
            ConfigurationGearbox = configurationGearbox;
            IsInputValid = isInputValid;
            IsAlternativeProduct = isAlternativeProduct;
        }

        public MotorInfo MotorInfo { get; }

        public GearboxAndAdapterInfo GearboxAndAdapterInfo { get; }

        public IConfiguration ConfigurationMotor { get; }

        public IConfiguration ConfigurationGearbox { get; }

        public bool IsInputValid { get; }

        public bool IsAlternativeProduct { get; }

        /// <summary>
        /// Both factories leave all four payload members null and IsAlternativeProduct false; they
        /// differ only in IsInputValid, which is false here and true in CreateEmptyAndValidInput.
        /// </summary>
        public static FindAdapterGearedMotorByOrderNumberResult CreateEmptyAndInvalidInput()
        {
            return new FindAdapterGearedMotorByOrderNumberResult(null, null, null, null, false, false);
        }

        public static FindAdapterGearedMotorByOrderNumberResult CreateEmptyAndValidInput()
        {
            return new FindAdapterGearedMotorByOrderNumberResult(null, null, null, null, true, false);
        }

        /// <summary>
        /// Payload members are cloned through ?. so null stays null; the two flags are value types
        /// and are copied as they are.
        /// </summary>
        public FindAdapterGearedMotorByOrderNumberResult Clone()
        {
            return new FindAdapterGearedMotorByOrderNumberResult(
                this.MotorInfo?.Clone(), 
                this.GearboxAndAdapterInfo?.Clone(),
                this.ConfigurationMotor?.Clone(), 
                this.ConfigurationGearbox?.Clone(), 
                this.IsInputValid,
                this.IsAlternativeProduct);
        }

        public override bool Equals(object obj)
        {
            if (this == obj) return true;

            var other = obj as FindAdapterGearedMotorByOrderNumberResult;
            if (other == null) return false;

            if (!EqualityComparer<MotorInfo>.Default.Equals(MotorInfo, other.MotorInfo)) return false;
            if (!EqualityComparer<GearboxAndAdapterInfo>.Default.Equals(GearboxAndAdapterInfo, other.GearboxAndAdapterInfo)) return false;

            // Configurations are compared with a null XOR first: exactly one null means unequal,
            // two nulls fall through as equal, and only when both are set is IConfiguration.Equals
            // called.
            if (this.ConfigurationMotor == null ^ other.ConfigurationMotor == null) return false;
            if ((this.ConfigurationMotor != null) && (this.ConfigurationMotor.Equals(other.ConfigurationMotor) == false)) return false;
            if (this.ConfigurationGearbox == null ^ other.ConfigurationGearbox == null) return false;
            if ((this.ConfigurationGearbox != null) && (this.ConfigurationGearbox.Equals(other.ConfigurationGearbox) == false)) return false;
            if (this.IsAlternativeProduct != other.IsAlternativeProduct) return false;

            // Returning this comparison directly means equality needs all six members to match.
            return this.IsInputValid == other.IsInputValid;
        }

        public override int GetHashCode()
        {
            // Combines the same six members that Equals compares, so equal results hash alike as
            // long as the member types keep Equals and GetHashCode consistent.
            return HashCode.Combine(
                MotorInfo,
                GearboxAndAdapterInfo,
                ConfigurationMotor,
                ConfigurationGearbox,
                IsInputValid,
                IsAlternativeProduct
                );
        }
    }
}
