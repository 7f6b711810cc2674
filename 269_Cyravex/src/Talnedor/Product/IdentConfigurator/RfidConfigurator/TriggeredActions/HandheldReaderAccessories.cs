/*
 * Rebuilds the handheld reader accessory list when the head-module rows change or an article is
 * ordered. Accessories from the model's context are offered only once a head-module row has a
 * selected article; otherwise no accessories are offered. The candidates are sorted in
 * RFID-systems catalog order before UpdateOrderedArticleList writes them.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class HandheldReaderAccessories : IdentTriggeredActionBase
    {
        public HandheldReaderAccessories(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "HandheldReaderHeadModulesRows";
                yield return "ArticleOrdered";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var additionalHandHeldAccessoryList = Helper.RfidStructureHelper.GetHandheldReaderAccessoryList(model);
            var orderedArticles = ServiceWrapper.OrderByCatalog(GetAccessories(model), "RfidSystems");
            UpdateOrderedArticleList(model, additionalHandHeldAccessoryList, orderedArticles);
        }

        private IEnumerable<string> GetAccessories(IGraph model)
        {
            var readerHeadModulesOption = Helper.RfidStructureHelper.GetHandheldReaderHeadModulesRows(model);

            // GetAccessories is an iterator, so this check runs when the sequence is enumerated,
            // not when GetAccessories is called.
            if (!HasSelectedArticle(model, readerHeadModulesOption))
            {
                yield break;
            }

            foreach (var article in GetMlfbsFromContext(model, "Handheld.Accessory"))
            {
                yield return article;
            }
        }
    }
}
