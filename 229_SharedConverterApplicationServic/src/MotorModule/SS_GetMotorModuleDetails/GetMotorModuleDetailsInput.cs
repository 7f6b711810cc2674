/*
 * Immutable wrapper that carries one MotorModuleCalculationsInput into the GetMotorModuleDetails
 * service, whose job passes the wrapped value straight to the calculation helper. Clone builds a
 * new wrapper around the value returned by CloneSafe. Equals and GetHashCode both depend only on
 * that single property, so two wrappers match when their inner inputs compare equal. The class is
 * sealed and overrides Clone from ConverterInputBase.
 */
using Shared.Common.DomainModel;
using Shared.Converter.ApplicationServices.Common;
using System;

namespace Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails
{
    /// <summary>
    /// Input class for'GetMotorModuleDetails
    /// </summary>
    public sealed class GetMotorModuleDetailsInput : ConverterInputBase<GetMotorModuleDetailsInput>
    {
        #region Construction
        // ==========================================================================================================================================
        /// <summary>
        /// Creates a new instance of <see cref="GetMotorModuleDetailsInput"/>
        /// </summary>
        /// <param name="motorModuleCalculationsInput"></param>
        public GetMotorModuleDetailsInput(MotorModuleCalculationsInput motorModuleCalculationsInput)
        {
            // Stored as given with no null check; the service job reads it through a
            // null-conditional on the wrapper and hands whatever it finds to the helper.
            MotorModuleCalculationsInput = motorModuleCalculationsInput;
        }
        #endregion Construction
        #region Public properties
        // ==============================================================================================================================================


        /// <summary>
        ///  <see cref="MotorModuleCalculationsInput"/>
        /// </summary>
        public MotorModuleCalculationsInput MotorModuleCalculationsInput { get;  }
        #endregion Public properties


        #region Public methods
        // ==============================================================================================================================================

        /// <summary>
        /// creates a deep copy
        /// </summary>
        /// <returns>deep copy of this object</returns>
        public override GetMotorModuleDetailsInput Clone()
        {
            // The inner input goes through CloneSafe instead of reusing the reference, so the new
            // wrapper holds whatever that call returns.
            return new GetMotorModuleDetailsInput(MotorModuleCalculationsInput.CloneSafe());
        }

        /// <summary>
        /// compares all properties
        /// </summary>
        /// <returns>true,if this and second object are content inentically</returns>
        public override bool Equals(object obj)
        {
            // A null argument is never equal to an existing instance.
            if (obj == null)
            {
                return false;
            }

            // Same reference short-circuits before the content comparison runs.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Any other type, including other converter input classes, is unequal.
            if (!(obj is GetMotorModuleDetailsInput input))
            {
                return false;
            }

            // The wrapped input is the only state, so the ObjectsEqual result alone decides
            // equality.
            if (!MotorModuleCalculationsInput.ObjectsEqual(input.MotorModuleCalculationsInput))
            {
                return false;
            }

            // Reached only when the wrapped inputs matched.
            return true;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The hash comes from the one property that Equals compares.
            return HashCode.Combine(MotorModuleCalculationsInput);
        }
        #endregion Public methods
    }
}
