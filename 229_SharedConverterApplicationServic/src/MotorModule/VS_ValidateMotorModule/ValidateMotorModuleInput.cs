using Shared.Common.DomainModel;
using Shared.Converter.ApplicationServices.Common;
using System;


namespace Shared.Converter.ApplicationServices.MotorModule.VS_ValidateMotorModule
{
    /// <summary>
    /// Input for service task: ValidateMotorModule
    /// </summary>
    public class ValidateMotorModuleInput : ConverterInputBase<ValidateMotorModuleInput>
    {
        #region Properties
        // ==========================================================================================================================================
        /// <summary>
        /// The <see cref="MotorModuleCalculationsInput"/> with load and requirements
        /// </summary>
        public MotorModuleCalculationsInput MotorModuleCalculationsInput { get; }

        /// <summary>
        /// IsGroupDrive or not. Important for Reactor and Filter check.
        /// </summary>
        public bool IsGroupDrive { get; }


        #endregion


        #region Constructors and Destructors
        // ==========================================================================================================================================
        /// <summary>
        /// Creates a new instance of <see cref="ValidateMotorModuleInput"/> 
        /// </summary>
        /// <param name="motorModuleCalculationsInput"></param>
        /// <param name="isGroupDrive"></param>
        public ValidateMotorModuleInput(MotorModuleCalculationsInput motorModuleCalculationsInput, bool isGroupDrive)
        {
            // The reference is stored as given; a null calculations input is accepted here and
            // only rejected later by the service job's input check.
            MotorModuleCalculationsInput = motorModuleCalculationsInput;
            IsGroupDrive = isGroupDrive;
        }
        #endregion


        #region Methods
        // ==========================================================================================================================================
        /// <summary>
        /// Creates a deep copy of this object.
        /// </summary>
        /// <returns>A deep copy of this instance.</returns>
        public override ValidateMotorModuleInput Clone()
        {
            // CloneSafe is used so a null calculations input clones to null instead of throwing,
            // while IsGroupDrive is a value copy.
            return new ValidateMotorModuleInput(MotorModuleCalculationsInput.CloneSafe(), IsGroupDrive);
        }

        /// <summary>
        /// Determines whether the specified <see cref="object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object"/> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object"/> is equal to this instance; otherwise, <c>false</c>.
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

            if (!(obj is ValidateMotorModuleInput input))
            {
                return false;
            }

            // ObjectsEqual compares content, so two inputs built from separately cloned
            // calculation inputs still compare equal.
            if (!MotorModuleCalculationsInput.ObjectsEqual(input.MotorModuleCalculationsInput))
            {
                return false;
            }
            // Group drive takes part in equality because it changes the motor reactor and filter
            // check, so cached results for one setting must not be reused for the other.
            if (IsGroupDrive != input.IsGroupDrive)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes the calculations input through its own GetHashCode, which must agree with
            // ObjectsEqual for equal inputs to land in the same bucket.
            return HashCode.Combine(MotorModuleCalculationsInput, IsGroupDrive);
        }
        #endregion
    }
}
