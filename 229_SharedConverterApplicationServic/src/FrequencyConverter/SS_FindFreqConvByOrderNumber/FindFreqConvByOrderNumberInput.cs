/*
 * Carries the parameters of an order number search: the order number, its short options, portfolio
 * selection settings, an optional required pulse frequency, a configuration input builder and a
 * culture. All values are set once in the constructor and exposed read-only. Clone makes a copy
 * whose list and reference members are fresh copies. Equals and GetHashCode compare by content and
 * ignore the order of the short options, so the value can serve as a lookup key.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Commons.Helpers;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.FrequencyConverter;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_FindFreqConvByOrderNumber
{
    public class FindFreqConvByOrderNumberInput : EqualityComparerBase<FindFreqConvByOrderNumberInput>, ICloneable<FindFreqConvByOrderNumberInput>
    {
        /// <summary>
        /// No argument is checked here, but the search job reads ShortOptions and
        /// PortfolioSelectionSettings without null checks.
        /// </summary>
        public FindFreqConvByOrderNumberInput(
            string freqConvOrderNumber,
            IList<string> shortOptions,
            FreqConvPortfolioSelectionSettings portfolioSelectionSettings,
            int? requiredPulseFrequency,
            IConfigInputBuilder configInputBuilder,
            CultureInfo cultureInfo
        )
        {
            FreqConvOrderNumber = freqConvOrderNumber;
            ShortOptions = shortOptions;
            PortfolioSelectionSettings = portfolioSelectionSettings;
            RequiredPulseFrequency = requiredPulseFrequency;
            ConfigInputBuilder = configInputBuilder;
            CultureInfo = cultureInfo;
        }

        public string FreqConvOrderNumber { get; }

        public IList<string> ShortOptions { get; }

        public FreqConvPortfolioSelectionSettings PortfolioSelectionSettings { get; }

        public int? RequiredPulseFrequency { get; }

        public IConfigInputBuilder ConfigInputBuilder { get; }

        public CultureInfo CultureInfo { get; }

        /// <summary>
        /// The short options are copied into a new list, so later changes to the caller's list do
        /// not reach the clone. The order number string and the nullable frequency are kept as they
        /// are, and each other member is cloned only when it is non-null.
        /// </summary>
        public FindFreqConvByOrderNumberInput Clone()
        {
            return new FindFreqConvByOrderNumberInput(
                FreqConvOrderNumber,
                ShortOptions != null
                    ? new List<string>(ShortOptions)
                    : null,
                PortfolioSelectionSettings?.Clone(),
                RequiredPulseFrequency,
                ConfigInputBuilder?.Clone(),
                CultureInfo?.Clone() as CultureInfo);
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();

            hashCode.Add(FreqConvOrderNumber);
            // Short options are hashed regardless of order, and GetHashCode expects ShortOptions to
            // be non-null.
            hashCode.Add(ShortOptions.OrderBy(x => x).GetEnumerableHashCode());
            hashCode.Add(PortfolioSelectionSettings);
            hashCode.Add(RequiredPulseFrequency);
            hashCode.Add(ConfigInputBuilder);
            hashCode.Add(CultureInfo);

            return hashCode.ToHashCode();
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

            // Every member must match. The order number is compared by string value and the short
            // options by a comparison that ignores their order. The frequency must match by value
            // or both be null, and the builder is compared through its default equality comparer.
            if (obj is FindFreqConvByOrderNumberInput input
                && FreqConvOrderNumber == input.FreqConvOrderNumber
                && ShortOptions.SequenceEqualsSafeOrderNoMatters(input.ShortOptions)
                && PortfolioSelectionSettings.ObjectsEqual(input.PortfolioSelectionSettings)
                && RequiredPulseFrequency == input.RequiredPulseFrequency
                && CultureInfo.ObjectsEqual(input.CultureInfo)
                && EqualityComparer<IConfigInputBuilder>.Default.Equals(ConfigInputBuilder, input.ConfigInputBuilder))
            {
                return true;
            }

            return false;
        }
    }
}
