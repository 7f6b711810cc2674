/*
 * Offers handheld antenna article numbers when the handheld reader is enabled and hides the
 * antenna option otherwise. It runs again when the head-module rows change or an article is
 * ordered. Antennas come from the model's context and are sorted in handheld catalog order.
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
    internal class HandheldAntennaMlfbs : IdentTriggeredActionBase
    {
        public HandheldAntennaMlfbs(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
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
            var antennasOption = RfidStructureHelper.GetHandheldAntennaMlfbOption(model);
            // ToList makes the lookup run once, since the result serves both the visibility test
            // and the value list.
            var antennas = GetAntennas(model).ToList();
            antennasOption.Visible = antennas.Any();

            // When the option is hidden, its available values and selection are left as they were.
            if (antennasOption.Visible)
            {
                SetAvailableValuesAndSelectValue(antennasOption, antennas);
            }
        }

        private IEnumerable<string> GetAntennas(IGraph model)
        {
            // A disabled reader yields an empty sequence, which hides the option in Execute.
            if (!RfidStructureHelper.IsHandheldReaderEnabled(model))
            {
                return Enumerable.Empty<string>();
            }

            var antennaMlfbsFromContext = GetMlfbsFromContext(model, "Handheld.Antenna");
            return ServiceWrapper.OrderByCatalog(antennaMlfbsFromContext, "HandheldSystems");
        }
    }
}
