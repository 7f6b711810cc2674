/*
 * Request object for the motor–converter combination lookup. It holds the converter and motor data
 * providers, set once in the constructor. Equality and hashing use both providers, so the two stay
 * consistent with each other. Clone builds a new input from the CloneSafe result of each provider.
 */
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Shared.Axis.ApplicationServices.VS_ValidateMotorConverterConfigCombination
{
    /// <summary>
    /// Defines the <see cref="ValidateMotorConverterConfigCombinationInput" />.
    /// </summary>
    public class ValidateMotorConverterConfigCombinationInput : EqualityComparerBase<ValidateMotorConverterConfigCombinationInput>, ICloneable<ValidateMotorConverterConfigCombinationInput>
    {
        /// <summary>
        /// Gets the ConverterData.
        /// </summary>
        public IConverterDataForAxis ConverterData { get; }

        /// <summary>
        /// Gets the MotorData.
        /// </summary>
        public IMotorDataProviderForAxis MotorData { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateMotorConverterConfigCombinationInput"/> class.
        /// </summary>
        /// <param name="converterData">The converterData<see cref="IConverterDataForAxis"/>.</param>
        /// <param name="motorData">The motorData<see cref="IMotorDataProviderForAxis"/>.</param>
        public ValidateMotorConverterConfigCombinationInput(
            IConverterDataForAxis converterData,
            IMotorDataProviderForAxis motorData)
        {
            ConverterData = converterData;
            MotorData = motorData;
        }

        /// <summary>
        /// Two inputs are equal when both providers compare equal under their default comparers.
        /// The result therefore depends on the providers' own Equals implementations.
        /// </summary>
        public override bool Equals(object? obj)
        {
            if (obj == null) return false;
            // When the same instance is passed, this returns true without comparing any members.
            if (ReferenceEquals(this, obj)) return true;

            return obj is ValidateMotorConverterConfigCombinationInput other &&
                   EqualityComparer<IConverterDataForAxis>.Default.Equals(ConverterData, other.ConverterData) &&
                   EqualityComparer<IMotorDataProviderForAxis>.Default.Equals(MotorData, other.MotorData);
        }

        public override int GetHashCode()
        {
            // Combines the same two members that Equals compares, so equal inputs produce equal
            // hashes.
            return HashCode.Combine(ConverterData, MotorData);
        }

        /// <summary>
        /// The Clone.
        /// </summary>
        /// <returns>The <see cref="ValidateMotorConverterConfigCombinationInput"/>.</returns>
        public ValidateMotorConverterConfigCombinationInput Clone()
        {
            // The new input is built from CloneSafe applied to each provider.
            return new ValidateMotorConverterConfigCombinationInput(
                ConverterData.CloneSafe(),
                MotorData.CloneSafe());
        }
    }
}
