/*
 * Input for the power suitability service. It only adds cloning and equality on top of
 * PowerValuesDetailInput, which holds the data. Clone copies every collection into a new instance.
 * Equality and the hash code come from the base class, so two inputs with equal data compare
 * equal.
 */
using System;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainServices;
using Shared.DCLink.DomainServices.Interfaces;

namespace Shared.DCLink.ApplicationServices.VS_ValidateDcLinkPowerSuitability
{
    public class ValidateDcLinkPowerSuitabilityInput
        : PowerValuesDetailInput, ICloneable<ValidateDcLinkPowerSuitabilityInput>
    {
        public ValidateDcLinkPowerSuitabilityInput(Dictionary<string, IConverterDataForDclink> converterDataForDcLink,
            List<PowerData> powerDataForEachAxis,
            List<string> selectedContinuousPowers,
            List<string> selectedMaxPowers,
            IEnumerable<PowerGroupInfo> powerGroups,
            bool isAdditionalPowersChecked,
            IEnumerable<AdditionalPower> additionalPowers)
            : base(converterDataForDcLink,
                   powerDataForEachAxis,
                   selectedContinuousPowers,
                   selectedMaxPowers,
                   powerGroups,
                   isAdditionalPowersChecked,
                   additionalPowers)
        {
        }

        /// <summary>
        /// Copies each collection through the shared clone helpers. The bool flag is copied by
        /// value.
        /// </summary>
        public ValidateDcLinkPowerSuitabilityInput Clone()
        {
            // The dictionary is cloned with identity selectors for keys and values, then cast back
            // to the concrete Dictionary type that the constructor needs.
            var converterDeep = ((IDictionary<string, IConverterDataForDclink>)ConverterDataForDcLink).CloneDictionary(k => k, v => v) as Dictionary<string, IConverterDataForDclink>;
            var powerDeep = PowerDataForEachAxes.CloneList();
            var selCPDeep = SelectedContinuousPowers.CloneList();
            var selMPDeep = SelectedMaxPowers.CloneList();
            var powerGroupsDeep = PowerGroups.CloneEnumerable();
            var additionalPowersDeep = AdditionalPowers.CloneEnumerable();

            return new ValidateDcLinkPowerSuitabilityInput(converterDeep!, powerDeep, selCPDeep, selMPDeep, powerGroupsDeep, IsAdditionalPowersChecked, additionalPowersDeep);
        }

        /// <summary>
        /// The base class holds all the data, so its comparison decides equality.
        /// </summary>
        private bool Equals(ValidateDcLinkPowerSuitabilityInput other)
        {
            return base.Equals(other);
        }

        public override bool Equals(object? obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Only another ValidateDcLinkPowerSuitabilityInput can be equal; a base-class instance
            // with the same data is not.
            return obj is ValidateDcLinkPowerSuitabilityInput data && Equals(data);
        }

        /// <summary>
        /// Uses the base hash so it stays consistent with the base-driven Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
