/*
 * Refreshes the internal light, external light and filter options from the articles related to the
 * selected stationary reader. External lights also bring their cables and holders. Execute fetches
 * the related articles once and passes the same list to every update. Each update filters that
 * list by an article group, sets visibility from whether anything is left, and hands the values to
 * SetAvailableValuesAndTrySelectValue. Cables and holders are looked up for each light together
 * with the reader, so they depend on both.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.CodeReaderConfigurator.TriggeredActions
{
    internal class LightAndFilterMlfbs : IdentTriggeredActionBase
    {
        public LightAndFilterMlfbs(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CodeReaderMlfb";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalString stationaryReaderMlfbOption = CodeReaderStructureHelper.GetStationaryReaderMlfbOption(model);
            // When the reader is not shown or has no value, nothing is hidden here. The options
            // keep their visibility and values as they were.
            if (!stationaryReaderMlfbOption.Visible || !stationaryReaderMlfbOption.HasValue)
            {
                return;
            }

            // The list is materialised so the reader's related articles are fetched once and
            // reused by all three updates.
            List<string> allArticles = ServiceWrapper.GetArticlesForSingleArticle(stationaryReaderMlfbOption.Value).ToList();

            UpdateElement(CodeReaderStructureHelper.GetInternalLightsOption(model), allArticles, "InternalLight");
            UpdateExternalLightsOptions(model, allArticles, stationaryReaderMlfbOption.Value);
            UpdateElement(CodeReaderStructureHelper.GetFiltersOption(model), allArticles, "Filter");
        }

        private void UpdateExternalLightsOptions(IGraph model, List<string> unfilteredArticles, string readerMlfb)
        {
            UserSelectionConfiguratorOptionalString externalLightsOption = CodeReaderStructureHelper.GetExternalLightsOption(model);
            List<string> externalLightMlfbs = unfilteredArticles.Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, "ExternalLight")).ToList();
            externalLightsOption.Visible = externalLightMlfbs.Any();
            SetAvailableValuesAndTrySelectValue(externalLightsOption, externalLightMlfbs);

            // Cables are collected for every candidate light, not only a selected one, and
            // Distinct removes repeats. Two lights that both list cable C give a single C entry.
            List<string> externalLightsCableMlfbs = externalLightMlfbs.SelectMany(mlfb => ServiceWrapper.GetTwoArticleAccessoriesOfArticleGroup(mlfb, readerMlfb, "ExternalLightCable")).Distinct().ToList();
            UserSelectionConfiguratorOptionalString externalLightsCablesOption = CodeReaderStructureHelper.GetExternalLightsCablesOption(model);
            externalLightsCablesOption.Visible = externalLightsCableMlfbs.Any();
            SetAvailableValuesAndTrySelectValue(externalLightsCablesOption, externalLightsCableMlfbs);

            // Holders are gathered the same way as the cables, per light and reader, with repeats
            // removed.
            List<string> externalLightsHolderMlfbs = externalLightMlfbs.SelectMany(mlfb => ServiceWrapper.GetTwoArticleAccessoriesOfArticleGroup(mlfb, readerMlfb, "ExternalLightHolder")).Distinct().ToList();
            UserSelectionConfiguratorOptionalString externalLightsHolderOption = CodeReaderStructureHelper.GetExternalLightsHolderOption(model);
            externalLightsHolderOption.Visible = externalLightsHolderMlfbs.Any();
            SetAvailableValuesAndTrySelectValue(externalLightsHolderOption, externalLightsHolderMlfbs);
        }

        private void UpdateElement(UserSelectionConfiguratorOptionalString element, List<string> unfilteredArticles, string groupName)
        {
            List<string> groupMembers = unfilteredArticles.Where(mlfb => ServiceWrapper.IsMemberOfArticleGroup(mlfb, groupName)).ToList();
            // Each group member's own related articles are added as well. Distinct applies only to
            // these added articles, before the members are joined in.
            IEnumerable<string> accs = groupMembers.SelectMany(mlfb => ServiceWrapper.GetArticlesForSingleArticle(mlfb)).Distinct();
            // Members and added articles are sorted by their string value, so the offered order
            // does not follow the order the service returns.
            List<string> articles = groupMembers.Concat(accs).OrderBy(mlfb => mlfb).ToList();

            element.Visible = articles.Any();
            SetAvailableValuesAndTrySelectValue(element, articles);
        }
    }
}
