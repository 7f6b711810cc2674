/*
 * Fills the handheld reader head-module rows when the handheld reader is switched on or off. With
 * the reader enabled, UpdateOrderedArticleList receives the head-module article numbers from the
 * model's context. With the reader disabled it receives an empty sequence instead.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class HandheldReaderHeadModules : IdentTriggeredActionBase
    {
        public HandheldReaderHeadModules(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "EnableHandheldReader";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var readerHeadModulesOption = RfidStructureHelper.GetHandheldReaderHeadModulesRows(model);

            if (RfidStructureHelper.IsHandheldReaderEnabled(model))
            {
                UpdateOrderedArticleList(model, readerHeadModulesOption, GetMlfbsFromContext(model, "Handheld.HeadModule"));
            }
            else
            {
                // The call is still made when the reader is disabled, so the rows are updated
                // against an empty candidate set rather than left untouched.
                UpdateOrderedArticleList(model, readerHeadModulesOption, Enumerable.Empty<string>());
            }
        }
    }
}
