/*
 * Keeps the transponder accessory list in step with the selected transponder. The accessory MLFBs
 * come from ServiceWrapper.GetAccessories, and they are handed together with the list to the
 * inherited UpdateArticleList.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class TransponderAccessories : IdentTriggeredActionBase
    {
        public TransponderAccessories(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get { yield return "TransponderMlfb"; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // The MLFBs are fetched before the list, and both are then passed to UpdateArticleList
            // in a single call.
            var mlfbs = GetMlfbs(model);
            var list = GetArticleList(model);
            UpdateArticleList(model, list, mlfbs);
        }

        private static UserSelectionConfiguratorList GetArticleList(IGraph model)
        {
            return RfidStructureHelper.GetTransponderAccessoryList(model);
        }

        /// <summary>
        /// When no transponder is chosen, this returns an empty sequence rather than null.
        /// UpdateArticleList is then still called, with no accessory MLFBs.
        /// </summary>
        private IEnumerable<string> GetMlfbs(IGraph model)
        {
            var transponderMlfb = RfidStructureHelper.GetTransponderMlfbOption(model);
            if (transponderMlfb.HasValue)
            {
                return ServiceWrapper.GetAccessories(transponderMlfb.Value);
            }

            return Enumerable.Empty<string>();
        }
    }
}
