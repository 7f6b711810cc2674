/*
 * Shows the communication page info texts, runs again when the module article number, connection
 * type or non-module connection changes, and takes the reader article number from the solution
 * graph and current device.
 */
using System.Collections.Generic;
using Cyravex.Base.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication.TriggeredActions
{
    internal class IdentCommunicationCommunicationPageInfoTexts : CommunicationPageInfoTextsBase
    {
        private readonly ISolutionGraph _solutionGraph;
        private readonly Device _currentDevice;

        public IdentCommunicationCommunicationPageInfoTexts(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer)
        {
            _solutionGraph = solutionGraph;
            _currentDevice = currentDevice;
        }
        /// <summary>
        /// Each name listed here triggers this action; adding or removing one changes when the
        /// texts are refreshed.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CommunicationModuleMlfb";
                yield return "ConnectionType";
                yield return "NonModuleConnection";
            }
        }

        /// <summary>
        /// Replaces the base lookup with the shared helper, so the model argument is not consulted.
        /// </summary>
        protected override string GetReaderMlfb(IGraph model)
        {
            return IdentCommunicationHelper.GetReaderMlfb(_solutionGraph, ServiceWrapper.ProductService, _currentDevice);
        }
    }
}
