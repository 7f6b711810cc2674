/*
 * Carries the result of a geared motor search by order number: the geared motor or drive system
 * data, its configuration, and flags for input validity and alternative product. Clone copies each
 * member through its own Clone, and Equals and GetHashCode compare all four values.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel.GearedMotor;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Collections.Generic;
using System;
using System.Text.Json.Serialization;

namespace Shared.Motor.ApplicationServices.SS_FindGearedMotorByOrderNumber
{
    /// <summary>
    /// This (immultable) class holds the result of a FindGearedMotorByOrderNumberService.
    /// </summary>
    public class FindGearedMotorByOrderNumberResult : EqualityComparerBase<FindGearedMotorByOrderNumberResult>, ICloneable<FindGearedMotorByOrderNumberResult>
    {
        /// <summary>
        /// Arguments are stored unchecked, so a null data object or configuration is a permitted
        /// state.
        /// </summary>
        public FindGearedMotorByOrderNumberResult(GearedMotorOrDriveSystemData gearedMotorBaseType, IConfiguration configuration, bool isInputValid, bool isAlternativeProduct)
        {
            GearedMotorBaseType = gearedMotorBaseType;
            Configuration = configuration;
            IsInputValid = isInputValid;
            IsAlternativeProduct = isAlternativeProduct;
        }

        public GearedMotorOrDriveSystemData GearedMotorBaseType { get; }

        public IConfiguration Configuration { get; }

        public bool IsInputValid { get; }
        public bool IsAlternativeProduct { get; }

        /// <summary>
        /// A null data object or configuration stays null in the copy.
        /// </summary>
        public FindGearedMotorByOrderNumberResult Clone()
        {
            return new FindGearedMotorByOrderNumberResult(
                this.GearedMotorBaseType?.Clone(),
                this.Configuration?.Clone(),
                this.IsInputValid,
                this.IsAlternativeProduct);
        }

        public override bool Equals(object obj)
        {
            if (this == obj) return true;

            var other = obj as FindGearedMotorByOrderNumberResult;
            if (other == null) return false;

            if (!EqualityComparer<GearedMotorOrDriveSystemData>.Default.Equals(this.GearedMotorBaseType, other.GearedMotorBaseType)) return false;

            // Exactly one null configuration makes the results unequal; two nulls pass, and two
            // set configurations are compared with IConfiguration.Equals.
            if (this.Configuration == null ^ other.Configuration == null) return false;
            if ((this.Configuration != null) && (this.Configuration.Equals(other.Configuration) == false)) return false;

            if (this.IsAlternativeProduct != other.IsAlternativeProduct) return false;

            return this.IsInputValid == other.IsInputValid;
        }

        public override int GetHashCode()
        {
            // The member order here differs from Equals, which does not matter because the same
            // four values are combined.
            return HashCode.Combine(this.IsInputValid, this.IsAlternativeProduct, GearedMotorBaseType, Configuration);
        }
    }
}
