/*
 * Holds the input and the result of a query for possible product series and combinations. The
 * input pairs motor query values with frequency converter query values. The result carries five
 * read-only lists: gearbox, motor and converter options, plus motor-converter and motor-gearbox
 * series combinations. Both types offer Clone and value-based Equals with a matching GetHashCode,
 * so two instances with the same content compare and hash alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.DomainModel;
using Shared.Axis.DomainModel.PortfolioSelection.QueryObjects;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;

namespace Shared.Axis.ApplicationServices.SS_GetPossibleProductSeriesAndCombinations
{
    /// <summary>
    /// Information for <see cref="IGetPossibleProductSeriesAndCombinations"/> application service
    /// </summary>
    public sealed class GetPossibleProductSeriesAndCombinationsInput
        : ICloneable<GetPossibleProductSeriesAndCombinationsInput>, IEquatable<GetPossibleProductSeriesAndCombinationsInput>
    {
        public MotorQueryValues MotorQueryValues { get; }
        public FrequencyConverterQueryValues FreqConvQueryValues { get; }

        /// <summary>
        /// Stores both query objects as given, with no null check, so either property may be null.
        /// Equals and GetHashCode below both accept null members.
        /// </summary>
        public GetPossibleProductSeriesAndCombinationsInput(
            MotorQueryValues motorQueryValues,
            FrequencyConverterQueryValues freqConvQueryValues)
        {
            this.MotorQueryValues = motorQueryValues;
            this.FreqConvQueryValues = freqConvQueryValues;
        }

        /// <inheritdoc />
        public GetPossibleProductSeriesAndCombinationsInput Clone()
        {
            return new GetPossibleProductSeriesAndCombinationsInput(
                this.MotorQueryValues.CloneSafe(),
                this.FreqConvQueryValues.CloneSafe()
            );
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // The as cast turns null or an object of another type into null, which the typed
            // overload answers with false.
            return this.Equals(obj as GetPossibleProductSeriesAndCombinationsInput);
        }

        /// <inheritdoc />
        public bool Equals(GetPossibleProductSeriesAndCombinationsInput other)
        {
            // Returns true for the same instance at once, without comparing any members.
            if (ReferenceEquals(this, other))
                return true;

            // EqualityComparer Default treats two null query objects as equal, so inputs that both
            // hold nulls still compare equal.
            return other != null &&
                   EqualityComparer<MotorQueryValues>.Default.Equals(this.MotorQueryValues, other.MotorQueryValues) &&
                   EqualityComparer<FrequencyConverterQueryValues>.Default.Equals(this.FreqConvQueryValues, other.FreqConvQueryValues);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Hashes the same two members that Equals compares, so equal inputs get equal hash
            // codes. HashCode.Combine accepts null members.
            return HashCode.Combine(this.MotorQueryValues, this.FreqConvQueryValues);
        }
    }

    /// <summary>
    /// Result of the <see cref="IGetPossibleProductSeriesAndCombinations"/> application service
    /// </summary>
    public sealed class GetPossibleProductSeriesAndCombinationsResult : ICloneable<GetPossibleProductSeriesAndCombinationsResult>
    {
        public IReadOnlyList<PossibleOption> GearboxOptions { get; }
        public IReadOnlyList<PossibleOption> MotorOptions { get; }
        public IReadOnlyList<PossibleOption> FreqConvOptions { get; }
        public IReadOnlyList<MotorFreqConvSeriesCombination> MotorFreqConvCombinations { get; }
        public IReadOnlyList<MotorGearboxSeriesCombination> MotorGearboxCombinations { get; }

        public GetPossibleProductSeriesAndCombinationsResult(
            IReadOnlyList<PossibleOption> gearboxOptions,
            IReadOnlyList<PossibleOption> motorOptions,
            IReadOnlyList<PossibleOption> freqConvOptions,
            IReadOnlyList<MotorFreqConvSeriesCombination> motorFreqConvcombinations, 
            IReadOnlyList<MotorGearboxSeriesCombination> motorGearboxCombinations)
        {
            // Every list is required, and a null argument throws ArgumentNullException naming that
            // parameter. After construction none of the five properties is null, which the later
            // methods rely on when they call members on each list without checks.
            this.GearboxOptions = gearboxOptions ?? throw new ArgumentNullException(nameof(gearboxOptions));
            this.MotorOptions = motorOptions ?? throw new ArgumentNullException(nameof(motorOptions));
            this.FreqConvOptions = freqConvOptions ?? throw new ArgumentNullException(nameof(freqConvOptions));
            this.MotorFreqConvCombinations = motorFreqConvcombinations ?? throw new ArgumentNullException(nameof(motorFreqConvcombinations));
            this.MotorGearboxCombinations = motorGearboxCombinations ?? throw new ArgumentNullException(nameof(motorGearboxCombinations));
        }

        /// <inheritdoc />
        public GetPossibleProductSeriesAndCombinationsResult Clone()
        {
            // Passes each list through CloneEnumerable and materializes it with ToList, so the
            // clone gets its own list instances and goes through the same null checks in the
            // constructor.
            return new GetPossibleProductSeriesAndCombinationsResult(
                GearboxOptions.CloneEnumerable().ToList(),
                MotorOptions.CloneEnumerable().ToList(),
                FreqConvOptions.CloneEnumerable().ToList(),
                MotorFreqConvCombinations.CloneEnumerable().ToList(),
                MotorGearboxCombinations.CloneEnumerable().ToList()
            );
        }

        /// <inheritdoc />
        public bool Equals(GetPossibleProductSeriesAndCombinationsResult solution)
        {
            // Returns false for a null argument, then compares the five lists pairwise in
            // constructor order. The chain stops at the first pair that differs.
            return solution != null &&
                   GearboxOptions.SequenceEqualSafe(solution.GearboxOptions) &&
                   MotorOptions.SequenceEqualSafe(solution.MotorOptions) &&
                   FreqConvOptions.SequenceEqualSafe(solution.FreqConvOptions) &&
                   MotorFreqConvCombinations.SequenceEqualSafe(solution.MotorFreqConvCombinations) &&
                   MotorGearboxCombinations.SequenceEqualSafe(solution.MotorGearboxCombinations);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // The as cast turns null or another type into null, so this overload returns false for
            // those cases.
            return this.Equals(obj as GetPossibleProductSeriesAndCombinationsResult);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Combines a per-list hash for each of the five lists, the same members Equals
            // compares, so results that are equal by content hash alike.
            return HashCode.Combine(
                GearboxOptions.GetEnumerableHashCode(),
                MotorOptions.GetEnumerableHashCode(),
                FreqConvOptions.GetEnumerableHashCode(),
                MotorFreqConvCombinations.GetEnumerableHashCode(),
                MotorGearboxCombinations.GetEnumerableHashCode()
            );
        }
    }
}
