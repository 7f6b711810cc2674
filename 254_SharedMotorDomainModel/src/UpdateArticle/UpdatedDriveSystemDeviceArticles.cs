/*
 * Extends the per-device article update record with the converter's articles for a drive system:
 * an old and a new primary article, old and new secondary article lists, a configuration
 * consequence and the inverter mounting. Each override starts from the base class result and
 * appends the converter's share, so callers get motor and converter articles in one view. New
 * articles are grouped by container type, with the converter's articles under their own key. Old
 * articles come back as one flat list. The converter primary counts as a primary article only for
 * wall-mounted inverters.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.UpdateArticle;

namespace Shared.Motor.DomainModel.UpdateArticle
{
    public class UpdatedDriveSystemDeviceArticles : UpdatedDeviceArticles
    {
        public InverterMounting InverterMounting { get; }
        public ArticleWithQuantity OldConverterPrimaryOrderNumber { get; }
        public ArticleWithQuantity NewConverterPrimaryOrderNumber { get; }
        public IReadOnlyList<ArticleWithQuantity> OldConverterSecondaryOrderNumbers { get; }
        public IReadOnlyList<ArticleWithQuantity> NewConverterSecondaryOrderNumbers { get; }
        public IConfigurationConsequence ConverterConfigurationConsequence { get; }

        public UpdatedDriveSystemDeviceArticles(
          string deviceId, string axisName,
          InverterMounting inverterMounting,
          ArticleWithQuantity oldPrimaryOrderNumber, ArticleWithQuantity newPrimaryOrderNumber,
          IReadOnlyList<ArticleWithQuantity> oldSecondaryOrderNumber, IReadOnlyList<ArticleWithQuantity> newSecondaryOrderNumber,
          IConfigurationConsequence configurationConsequences,
          ArticleWithQuantity oldConverterPrimaryOrderNumber, ArticleWithQuantity newConverterPrimaryOrderNumber,
          IReadOnlyList<ArticleWithQuantity> oldConverterSecondaryOrderNumbers, IReadOnlyList<ArticleWithQuantity> newConverterSecondaryOrderNumbers,
          IConfigurationConsequence converterConfigurationConsequences) : base(deviceId,
                axisName, oldPrimaryOrderNumber, newPrimaryOrderNumber, oldSecondaryOrderNumber, newSecondaryOrderNumber, configurationConsequences)
        {
            InverterMounting = inverterMounting;
            OldConverterPrimaryOrderNumber = oldConverterPrimaryOrderNumber;
            NewConverterPrimaryOrderNumber = newConverterPrimaryOrderNumber;
            OldConverterSecondaryOrderNumbers = oldConverterSecondaryOrderNumbers;
            NewConverterSecondaryOrderNumbers = newConverterSecondaryOrderNumbers;
            ConverterConfigurationConsequence = converterConfigurationConsequences;
        }

        public override IDictionary<ArticleContainerType, IReadOnlyList<ArticleWithQuantity>> MergedNewOrderNumbers
        {
            get
            {
                // Copies the new converter secondaries into a fresh list, so appending the primary
                // below leaves NewConverterSecondaryOrderNumbers untouched. The converter list
                // then ends with the primary article; for example, secondaries [S1, S2] give [S1,
                // S2, P].
                var mergedNewOrderNumberList = this.NewConverterSecondaryOrderNumbers.CloneEnumerable().ToList();
                mergedNewOrderNumberList.Add(this.NewConverterPrimaryOrderNumber);

                var overallArticles = base.MergedNewOrderNumbers;
                // Under the IDictionary contract, Add throws if the base result already has a
                // Converter key, so the base dictionary must not contain that key.
                overallArticles.Add(ArticleContainerType.Converter, mergedNewOrderNumberList.AsReadOnly());

                return overallArticles;
            }
        }
        public override IReadOnlyList<ArticleWithQuantity> MergedOldOrderNumbers
        {
            get
            {
                // The flat result lists the base articles first, then the old converter
                // secondaries, then the old converter primary last.
                var overallArticles = base.MergedOldOrderNumbers.ToList();
                overallArticles.AddRange(this.OldConverterSecondaryOrderNumbers);
                overallArticles.Add(this.OldConverterPrimaryOrderNumber);
                return overallArticles.AsReadOnly();
            }
        }

        public override bool IsPrimaryOrderNumberDifferent()
        {
            // object.Equals treats two null primaries as equal and a null against a non-null one
            // as different. A converter primary that appears or disappears therefore also counts
            // as a change.
            return base.IsPrimaryOrderNumberDifferent() || !object.Equals(this.NewConverterPrimaryOrderNumber, this.OldConverterPrimaryOrderNumber);
        }

        /// <inheritdoc/>
        public override IReadOnlyList<ArticleWithQuantity> GetRemovedSecondaryOrderNumbers()
        {
            var removedSecondaryOrderNumbers = base.GetRemovedSecondaryOrderNumbers().ToList();
            // Except is a set difference that also drops duplicates: old converter secondaries [A,
            // B, B] against new [B] add only [A]. Matching relies on the equality of
            // ArticleWithQuantity.
            removedSecondaryOrderNumbers.AddRange(this.OldConverterSecondaryOrderNumbers.Except(this.NewConverterSecondaryOrderNumbers).ToList());
            return removedSecondaryOrderNumbers;
        }

        /// <inheritdoc/>
        public override IReadOnlyList<ArticleWithQuantity> GetAddedSecondaryOrderNumbers()
        {
            var addedSecondaryOrderNumbers = base.GetAddedSecondaryOrderNumbers().ToList();
            // This mirrors the removed case: new converter secondaries [B, C, C] against old [B]
            // add only [C].
            addedSecondaryOrderNumbers.AddRange(this.NewConverterSecondaryOrderNumbers.Except(this.OldConverterSecondaryOrderNumbers).ToList());
            return addedSecondaryOrderNumbers;
        }

        /// <inheritdoc/>
        public override IReadOnlyList<ArticleWithQuantity> GetAllNewSecondaryOrderNumbers()
        {
            var allNewSecondaryOrderNumbers = base.GetAllNewSecondaryOrderNumbers().ToList();
            // Unlike the added list, this keeps every new converter secondary, including
            // duplicates and unchanged ones.
            allNewSecondaryOrderNumbers.AddRange(this.NewConverterSecondaryOrderNumbers);
            return allNewSecondaryOrderNumbers;
        }

        /// Since WallMounted converter has primary articles, we need to add it to the list of primary articles
        /// if it is WallMounted. Otherwise, we just return the primary articles as usual.
        public override IReadOnlyList<ArticleWithQuantity> MergedOldPrimaryArticles
        {
            get
            {
                var primaryArticles = base.MergedOldPrimaryArticles.ToList();
                // For other mountings, the old converter primary still appears in
                // MergedOldOrderNumbers, just not among the primary articles.
                if (this.InverterMounting == InverterMounting.WallMounted)
                {
                    primaryArticles.Add(this.OldConverterPrimaryOrderNumber);
                }
                return primaryArticles;
            }
        }

        /// Since WallMounted converter has primary articles, we need to add it to the list of primary articles.
        /// if it is WallMounted. Otherwise, we just return the primary articles as usual.
        public override IReadOnlyList<ArticleWithQuantity> MergedNewPrimaryArticles
        {
            get
            {
                var primaryArticles = base.MergedNewPrimaryArticles.ToList();
                // Uses the same mounting check as MergedOldPrimaryArticles, so the old and new
                // primary lists either both include the converter primary or both omit it.
                if (this.InverterMounting == InverterMounting.WallMounted)
                {
                    primaryArticles.Add(this.NewConverterPrimaryOrderNumber);
                }
                return primaryArticles;
            }
        }
    }
}
