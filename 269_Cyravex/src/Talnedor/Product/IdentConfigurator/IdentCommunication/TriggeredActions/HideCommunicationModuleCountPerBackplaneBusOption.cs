/*
 * Hides the count-per-backplane-bus option on the communication page by setting its Visible flag
 * to false each time Execute runs. It follows the CommonSystemTriggeredAction pattern: the
 * solution graph and current device go to the base constructor, while Execute itself uses only the
 * model graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication.TriggeredActions
{
    /// <summary>
    /// Hides the <see cref="Common.CommonStructureNames.CommunicationPage.CommunicationModuleCountPerBackplaneBus" /> option
    /// </summary>
    internal class HideCommunicationModuleCountPerBackplaneBusOption : CommonSystemTriggeredAction
    {
        /// <summary>
        /// Declared internal, unlike the public constructors of the sibling actions, so only code
        /// in this assembly can create it.
        /// </summary>
        internal HideCommunicationModuleCountPerBackplaneBusOption(
            ServiceWrapper serviceWrapper,
            IModelInitializer modelInitializer,
            ISolutionGraph solutionGraph,
            Device currentDevice
        ) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        public override IEnumerable<string> Triggers
        {
            // Triggered by the page name, so the option is hidden whenever the communication page
            // is the trigger.
            get { yield return Common.CommonStructureNames.CommunicationPage.Name; }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            UserSelectionConfiguratorOptionalInt communicationModuleCountPerBackplaneBusOption = CommonStructureHelper.GetCommunicationModuleCountPerBackplaneBusOption(model);
            // Visible is set with no condition, and the option's stored value is not cleared.
            communicationModuleCountPerBackplaneBusOption.Visible = false;
        }
    }
}
