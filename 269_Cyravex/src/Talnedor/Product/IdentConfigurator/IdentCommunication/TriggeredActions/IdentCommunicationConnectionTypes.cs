/*
 * Fills the connection type option of the communication page when that page triggers it. When a
 * reader article number is found for the current device, the option is made visible and receives
 * the reader-specific types from the base class. When none is found, the option receives two fixed
 * entries and its visibility stays as it was. The overrides answer the base class's questions from
 * the service wrapper's module and non-module connection lists for that reader.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentCommunication.TriggeredActions
{
    internal class IdentCommunicationConnectionTypes : ConnectionTypesBase
    {
        private readonly Device _currentDevice;
        private readonly ISolutionGraph _solutionGraph;

        public IdentCommunicationConnectionTypes(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer)
        {
            _solutionGraph = solutionGraph;
            _currentDevice = currentDevice;
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CommunicationPage";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var readerMlfb = GetReaderMlfb(model);
            var connectionTypeOption = CommonStructureHelper.GetConnectionTypeOption(model);

            // Returning here keeps the fallback list below from overwriting the reader-specific
            // values.
            if (readerMlfb != null)
            {
                connectionTypeOption.Visible = true;
                var connectionTypes = GetConnectionTypes(model, readerMlfb);
                SetAvailableValuesAndTrySelectValue(connectionTypeOption, connectionTypes);
                return;
            }

            // Reached only when no reader is found; the option's Visible flag is not touched on
            // this path.
            SetAvailableValuesAndTrySelectValue(connectionTypeOption, GetConnectionTypes());
        }

        protected IEnumerable<string> GetConnectionTypes()
        {
            yield return "RfidConfigurator.CommunicationPage.ConnectionType.ForeignIoLinkMaster";
            yield return "RfidConfigurator.CommunicationPage.ConnectionType.NonIoLinkModule";
        }

        protected override string GetReaderMlfb(IGraph model)
        {
            return IdentCommunicationHelper.GetReaderMlfb(_solutionGraph, ServiceWrapper.ProductService, _currentDevice);
        }

        protected override bool HasCommunicationModules(IGraph model, string readerMlfb)
        {
            // True when the wrapper lists at least one communication module article number for the
            // reader.
            return ServiceWrapper.GetCommunicationModuleMlfbs(readerMlfb).Any();
        }

        protected override bool HasIoLink(IGraph model, string readerMlfb)
        {
            // True only if one of the reader's non-module connection types is the foreign IO-Link
            // master entry; a reader with no such types gives false.
            var isNonModuleConnectionIoLink = ServiceWrapper.GetNonModuleConnectionTypes(readerMlfb).Any(ct =>
                ct == "RfidConfigurator.CommunicationPage.NonModuleConnection.ForeignIoLinkMaster");

            if (!isNonModuleConnectionIoLink)
            {
                return false;
            }

            return true;
        }

        protected override bool HasNonModuleConnections(IGraph model, string readerMlfb)
        {
            return ServiceWrapper.GetNonModuleConnectionTypes(readerMlfb).Any();
        }

        /// <summary>
        /// Returns false for every reader.
        /// </summary>
        protected override bool ShowSiemensIoLinkMaster()
        {
            return false;
        }
    }
}
