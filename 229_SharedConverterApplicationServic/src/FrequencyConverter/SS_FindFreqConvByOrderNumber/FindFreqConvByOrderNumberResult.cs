/*
 * Holds the outcome of an order number search: the matched base type data, the configuration
 * produced for it and two flags. The search job sets IsInputValid to false only when the order
 * number fails its format check. It sets IsAlternativeProduct to true only when the configuration
 * was started from the product's own order number instead of the requested one. Clone, Equals and
 * GetHashCode all work on these four public readonly fields together.
 */
using System;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Common.DomainModel.Commons;

using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindFreqConvByOrderNumber
{
    public class FindFreqConvByOrderNumberResult : EqualityComparerBase<FindFreqConvByOrderNumberResult>, ICloneable<FindFreqConvByOrderNumberResult>
    {
        /// <summary>
        /// Null when the input failed validation or no product was found; Configuration can also be
        /// null while this field is set.
        /// </summary>
        public readonly FreqConvBasetypeData FrequencyConverterBaseTypeSolution;
        public readonly IConfiguration Configuration;

        /// <summary>
        /// If the input Order Number is not valid
        /// </summary>
        public readonly bool IsInputValid;

        /// <summary>
        /// When the input catalog order number could not be configured but a new one
        /// </summary>
        public readonly bool IsAlternativeProduct;

        public FindFreqConvByOrderNumberResult(FreqConvBasetypeData freqConvBaseTypeData, IConfiguration configuration, bool isInputValid, bool isAlternativeProduct)
        {
            FrequencyConverterBaseTypeSolution = freqConvBaseTypeData;
            Configuration = configuration;

            IsInputValid = isInputValid;
            IsAlternativeProduct = isAlternativeProduct;
        }

        /// <summary>
        /// Reference members are cloned when present and nulls stay null. The base type clone is
        /// cast with as, so a clone of any other type becomes null.
        /// </summary>
        public FindFreqConvByOrderNumberResult Clone()
        {
            return new FindFreqConvByOrderNumberResult((FrequencyConverterBaseTypeSolution?.Clone()) as FreqConvBasetypeData, Configuration?.Clone(), IsInputValid, IsAlternativeProduct);
        }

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

            if (obj is not FindFreqConvByOrderNumberResult freqConvOrderNumberSearchResult)
            {
                return false;
            }

            // Fields are checked one after another, and the first mismatch returns false.
            if (!FrequencyConverterBaseTypeSolution.ObjectsEqual(freqConvOrderNumberSearchResult.FrequencyConverterBaseTypeSolution))
            {
                return false;
            }

            if (!Configuration.ObjectsEqual(freqConvOrderNumberSearchResult.Configuration))
            {
                return false;
            }

            if (IsInputValid != freqConvOrderNumberSearchResult.IsInputValid)
            {
                return false;
            }

            if (IsAlternativeProduct != freqConvOrderNumberSearchResult.IsAlternativeProduct)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // Combines the same four values that Equals compares, so results that are equal here
            // hash alike when their members' hashes follow their own equality.
            return HashCode.Combine(FrequencyConverterBaseTypeSolution, Configuration, IsInputValid, IsAlternativeProduct);
        }
    }
}
