using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Shared.Axis.ApplicationServices.VS_ValidateMotorConverterConfigCombination
{
    /// <summary>
    /// Defines the <see cref="ValidateMotorConverterConfigCombinationResult" />.
    /// </summary>
    public class ValidateMotorConverterConfigCombinationResult : ICloneable<ValidateMotorConverterConfigCombinationResult>
    {
        /// <summary>
        /// Allowed motor and converter option combinations from the database; null is possible only
        /// through the constructor.
        /// </summary>
        public List<MotorConverterConfCombination>? ConfigCombinationConstraints { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateMotorConverterConfigCombinationResult"/> class.
        /// </summary>
        /// <param name="configCombinationConstraints">The configCombinationConstraints<see cref="List{MotorConverterConfCombination}"/>.</param>
        public ValidateMotorConverterConfigCombinationResult(List<MotorConverterConfCombination>? configCombinationConstraints)
        {
            ConfigCombinationConstraints = configCombinationConstraints;
        }

        /// <summary>
        /// Clones the data in a new object.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public ValidateMotorConverterConfigCombinationResult Clone()
        {
            // Copies the list through CloneList, so the copy and the source hold separate lists.
            return new ValidateMotorConverterConfigCombinationResult(ConfigCombinationConstraints?.CloneList());
        }

        /// <summary>
        /// The GetHashCode.
        /// </summary>
        /// <returns>The <see cref="int"/>.</returns>
        public override int GetHashCode()
        {
            // Hashes the list content, matching the sequence comparison in Equals.
            return HashCode.Combine(ConfigCombinationConstraints.GetEnumerableHashCode());
        }

        /// <summary>
        /// The Equals.
        /// </summary>
        /// <param name="obj">The obj<see cref="object"/>.</param>
        /// <returns>The <see cref="bool"/>.</returns>
        public override bool Equals(object? obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;

            if (obj is not ValidateMotorConverterConfigCombinationResult other)
                return false;

            // Order-sensitive comparison of the constraint lists.
            if (!ConfigCombinationConstraints.SequenceEqualSafe(other.ConfigCombinationConstraints))
                return false;

            return true;
        }
    }
}
