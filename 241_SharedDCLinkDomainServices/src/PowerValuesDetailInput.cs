using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices.Interfaces;
using System;
using System.Collections.Generic;

namespace Shared.DCLink.DomainServices
{
    /// <inheritdoc cref="CommonPowerValuesInput" />
    public class PowerValuesDetailInput : CommonPowerValuesInput
    {
        /// <summary>
        /// The converter data for this dc link, by identifier.
        /// </summary>
        public Dictionary<string, IConverterDataForDclink> ConverterDataForDcLink { get; }

        /// <summary>
        /// The list of axes present in this dc link group, for the continuous power segment.
        /// </summary>
        public List<string> SelectedContinuousPowers { get; }

        /// <summary>
        /// The list of axes present in this dc link group, for the peek power segment.
        /// </summary>
        public List<string> SelectedMaxPowers { get; }

        /// <summary>
        /// The opened groups that are defined for this dc link.
        /// </summary>
        public IEnumerable<PowerGroupInfo> PowerGroups { get; }

        /// <summary>
        /// Indicates if the additional power selection is enabled or disabled.
        /// </summary>
        public bool IsAdditionalPowersChecked { get; }

        /// <summary>
        /// The additionals powers defined for this dc link.
        /// </summary>
        public IEnumerable<AdditionalPower> AdditionalPowers { get; }

        /// <inheritdoc cref="CommonPowerValuesInput"/>
        public PowerValuesDetailInput(Dictionary<string, IConverterDataForDclink> converterDataForDcLink, List<PowerData> powerDataForEachAxis, List<string> selectedContinuousPowers, List<string> selectedMaxPowers, IEnumerable<PowerGroupInfo> powerGroups, bool isAdditionalPowersChecked, IEnumerable<AdditionalPower> additionalPowers)
            : base(powerDataForEachAxis)
        {
            // References are stored as given, so later changes to the caller's dictionary or lists
            // show through this input and alter its equality and hash.
            ConverterDataForDcLink = converterDataForDcLink;
            SelectedContinuousPowers = selectedContinuousPowers;
            SelectedMaxPowers = selectedMaxPowers;
            PowerGroups = powerGroups;
            IsAdditionalPowersChecked = isAdditionalPowersChecked;
            AdditionalPowers = additionalPowers;
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // Only another PowerValuesDetailInput can be equal; a plain CommonPowerValuesInput
            // with the same axis data is not.
            return obj is PowerValuesDetailInput other && Equals(other);
        }

        /// <inheritdoc />
        public bool Equals(PowerValuesDetailInput other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Collections compare element by element in order, so the same axes listed in a
            // different order make two inputs unequal.
            return base.Equals(other)
                && ConverterDataForDcLink.SequenceEqualSafe(other.ConverterDataForDcLink)
                && SelectedContinuousPowers.SequenceEqualSafe(other.SelectedContinuousPowers)
                && SelectedMaxPowers.SequenceEqualSafe(other.SelectedMaxPowers)
                && PowerGroups.SequenceEqualSafe(other.PowerGroups)
                && IsAdditionalPowersChecked == other.IsAdditionalPowersChecked
                && AdditionalPowers.SequenceEqualSafe(other.AdditionalPowers);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Must hash the same members Equals compares, or equal inputs could land in different
            // hash buckets.
            return HashCode.Combine(
                base.GetHashCode(),
                ConverterDataForDcLink?.GetEnumerableHashCode(),
                SelectedContinuousPowers.GetEnumerableHashCode(),
                SelectedMaxPowers.GetEnumerableHashCode(),
                PowerGroups.GetEnumerableHashCode(),
                IsAdditionalPowersChecked,
                AdditionalPowers.GetEnumerableHashCode());
        }
    }
}
