/*
 * Sets the communication module count option to invisible whenever this action runs for the
 * communication page. Unlike the other hide actions in this namespace, it derives from
 * IdentTriggeredActionBase and takes only the service wrapper and model initializer, without a
 * solution graph or device.
 */
using System.Collections.Generic;

using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication.TriggeredActions
{
    /// <summary>
    /// Hides the <see cref="Common.CommonStructureNames.CommunicationPage.CommunicationModuleCount" /> option
    /// </summary>
    internal class HideCommunicationCountOption : IdentTriggeredActionBase
    {
        public HideCommunicationCountOption(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        public override IEnumerable<string> Triggers
        {
            // Keyed to the page name rather than to an option, so hiding is tied to the page
            // instead of to a change in any value.
            get { yield return Common.CommonStructureNames.CommunicationPage.Name; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalInt communicationModuleCountOption = CommonStructureHelper.GetCommunicationModuleCountOption(model);
            // Only visibility changes; any value the option holds is left as it is.
            communicationModuleCountOption.Visible = false;
        }
    }
}
