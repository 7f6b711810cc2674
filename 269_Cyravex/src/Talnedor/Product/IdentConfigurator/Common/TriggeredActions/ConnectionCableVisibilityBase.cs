/*
 * Sets the visibility of the connection cable group from the current selection model. Execute
 * shows the group when a foreign IO-Link is selected, or otherwise when HasConnectionCables finds
 * a cable selection for the reader and communication module; each subclass supplies how the reader
 * Mlfb is read from the model.
 */
using System.Collections.Generic;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions
{
    internal abstract class ConnectionCableVisibilityBase : CommonSystemTriggeredAction
    {
        /// <summary>
        /// Held so that HasConnectionCables can pass the solution graph to the cable lookup.
        /// </summary>
        private ISolutionGraph _solutionGraph;

        protected abstract string GetReaderMlfb(IGraph model);
        protected ConnectionCableVisibilityBase(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph,
            Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice)
        {
            _solutionGraph = solutionGraph;
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "CommunicationModuleMlfb";
                yield return "NonModuleConnection";
                yield return "ConnectionType";
                yield return "IdentCommunicationDevice";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var connectionCableGroup = CommonStructureHelper.GetConnectionCableGroup(model);
            var isForeignIoLinkSelected = CommonStructureHelper.IsForeignIoLinkSelected(model);
            // The OR short-circuits, so the cable lookup runs only when no foreign IO-Link is
            // selected.
            connectionCableGroup.Visible = isForeignIoLinkSelected || HasConnectionCables(model);
        }

        /// <summary>
        /// Both lookups always run first; the &amp;&amp; chain then returns false before the
        /// service call if the reader Mlfb is null, Item2 is false, or Item1 is null or empty.
        /// </summary>
        protected virtual bool HasConnectionCables(IGraph model)
        {
            var readerMlfb = GetReaderMlfb(model);
            var communicationModuleInformation = GetCommunicationModuleAndVisiblity(model);
            return readerMlfb is not null &&
                   communicationModuleInformation.Item2 &&
                   !string.IsNullOrEmpty(communicationModuleInformation.Item1) &&
                   ServiceWrapper.HasConnectionCableSelection(readerMlfb, communicationModuleInformation.Item1, _solutionGraph, model);
        }
    }
}
