/*
 * Immutable request for the product series combination check. It holds the converter and motor
 * data providers and an optional line module series id. Equals and GetHashCode both use all three
 * members, so inputs that compare equal also hash alike. Clone clones each provider that is
 * present and copies the series id as a value.
 */
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using System;
using System.Collections.Generic;

namespace Shared.Axis.ApplicationServices.VS_ValidateProductSeriesCombination
{
    /// <summary>
    /// Defines the <see cref="ValidateProductSeriesCombinationInput" />.
    /// </summary>
    public class ValidateProductSeriesCombinationInput : EqualityComparerBase<ValidateProductSeriesCombinationInput>, ICloneable<ValidateProductSeriesCombinationInput>
    {
        public IConverterDataForAxis ConverterDataForAxis { get; }

        public IMotorDataProviderForAxis MotorDataProviderForAxis { get; }

        /// <summary>
        /// When set, this id replaces the converter's series id as the series used for the
        /// constraint lookup and the check.
        /// </summary>
        public int? LineModuleSeriesId { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidateProductSeriesCombinationInput"/> class.
        /// </summary>
        /// <param name="converterDataForAxis">The converterDataForAxis<see cref="IConverterDataForAxis"/>.</param>
        /// <param name="motorDataProviderForAxis">The motorDataForAxis<see cref="IMotorDataProviderForAxis"/>.</param>
        /// <param name="lineModuleSeriesId">The LineModuleSeriesId<see cref="int?"/>.</param>
        public ValidateProductSeriesCombinationInput(
            IConverterDataForAxis? converterDataForAxis,
            IMotorDataProviderForAxis? motorDataProviderForAxis,
            int? lineModuleSeriesId)
        {
            // Null providers are accepted here. The service then returns Unknown for such an
            // input.
            ConverterDataForAxis = converterDataForAxis;
            MotorDataProviderForAxis = motorDataProviderForAxis;
            LineModuleSeriesId = lineModuleSeriesId;
        }

        /// <summary>
        /// Clones the data in a new object.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public ValidateProductSeriesCombinationInput Clone()
        {
            // The null-conditional calls keep missing providers null instead of throwing.
            return new ValidateProductSeriesCombinationInput(
                ConverterDataForAxis?.Clone(),
                MotorDataProviderForAxis?.Clone(),
                LineModuleSeriesId);
        }

        public override bool Equals(object? obj)
        {
            // The identity check runs first, so the same instance is equal to itself without any
            // member comparison.
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj is null)
            {
                return false;
            }

            if (obj is not ValidateProductSeriesCombinationInput other)
            {
                return false;
            }

            // Providers are compared with their default comparers. Two null providers count as
            // equal.
            if (!EqualityComparer<IConverterDataForAxis>.Default.Equals(ConverterDataForAxis, other.ConverterDataForAxis))
            {
                return false;
            }

            if (!EqualityComparer<IMotorDataProviderForAxis>.Default.Equals(MotorDataProviderForAxis, other.MotorDataProviderForAxis))
            {
                return false;
            }

            // Nullable comparison: null equals null, but null against 3 is not equal.
            if (LineModuleSeriesId != other.LineModuleSeriesId)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Uses the same three members as Equals, keeping hashing consistent with equality.
            return HashCode.Combine(
                ConverterDataForAxis,
                MotorDataProviderForAxis,
                LineModuleSeriesId);
        }
    }
}
