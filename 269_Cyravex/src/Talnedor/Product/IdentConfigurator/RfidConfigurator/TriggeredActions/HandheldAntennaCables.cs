/*
 * Refills the handheld antenna cable list whenever the handheld antenna selection changes. Cable
 * article numbers come from the model's context under the handheld antenna cable key.
 * ServiceWrapper sorts them in handheld catalog order, and UpdateArticleList writes them into the
 * list.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class HandheldAntennaCables : IdentTriggeredActionBase
    {
        public HandheldAntennaCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "HandheldAntennaMlfb";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var cableList = RfidStructureHelper.GetHandheldAntennaCableList(model);

            var antennaCables = GetMlfbsFromContext(model, "Handheld.Antenna.Cable");

            // Sorting happens before the update, so the list receives cables in catalog order
            // rather than context order.
            var orderedArticles = ServiceWrapper.OrderByCatalog(antennaCables, "HandheldSystems");

            UpdateArticleList(cableList, orderedArticles);
        }
    }
}
