using System;

namespace Shared.Common.DomainModel.Commons
{
    /// <summary>
    /// Motor Model Type
    /// </summary>
    public enum ModelType
    {
        /// <summary>
        /// Linear motor.
        /// </summary>
        LinearModel = 0,

        /// <summary>
        /// Rotary motor.
        /// </summary>
        RotaryModel = 1,

        /// <summary>
        /// Unknown type
        /// </summary>
        Undefined = 2,

        /// <summary>
        /// linear driven rotary motor
        /// </summary>
        LinearDrivenModel = 3
    }
}
