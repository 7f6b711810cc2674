/*
 * Shows the readers-per-communication-module count only while a communication module article
 * number is chosen, and hides it otherwise. The count's value, limits and Active flag are left
 * unchanged here.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal class ReaderCountPerCommunicationModuleVisibility : CommonSystemTriggeredAction
    {
        #region Constructors

        internal ReaderCountPerCommunicationModuleVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Only the communication module article number is listed as a trigger.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CommunicationModuleMlfb";
            }
        }

        #endregion

        #region Methods

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var communicationModuleMlfbOption = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);

            var readerCountPerCommunicationModuleOption = CommonStructureHelper.GetReaderCountPerCommunicationModuleOption(model);

            // Visibility follows HasValue alone, whether or not the module option itself is
            // visible.
            readerCountPerCommunicationModuleOption.Visible = communicationModuleMlfbOption.HasValue;
        }

        #endregion
    }
}
