using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    /// <summary>
    /// Updates the reader count per communication module option.
    /// </summary>
    /// <seealso cref="Cyravex.Talnedor.Product.IdentConfigurator.Core.IdentTriggeredActionBase" />
    internal class ReaderCountPerCommunicationModuleValue : ReaderCountPerCommunicationModuleValueBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReaderCountPerCommunicationModuleValue"/> class.
        /// </summary>
        /// <param name="serviceWrapper">The ServiceWrapper instance.</param>
        /// <param name="modelInitializer">The model initializer.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="currentDevice">The current device.</param>
        public ReaderCountPerCommunicationModuleValue(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice) //ctor
        {
        }

        /// <summary>
        /// Properties wich triggers the action.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                // ReaderMlfb is added before the base triggers, so a reader change recomputes the
                // count.
                yield return "ReaderMlfb";
                foreach (string trigger in base.Triggers)
                {
                    yield return trigger;
                }
            }
        }

        /// <summary>
        /// Executes logic when action is triggered.
        /// </summary>
        /// <param name="model">The graph wich containes the data.</param>
        /// <param name="changedOptions">The options which have been been changed by user or other actions.</param>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);
            var communicationModuleMlfbOption = CommonStructureHelper.GetCommunicationModuleMlfbOption(model);

            // Both the reader and the communication module must be set. Otherwise nothing is
            // updated and the option keeps its previous value.
            if (!readerMlfbOption.HasValue || !communicationModuleMlfbOption.HasValue)
            {
                return;
            }

            // Only the reader option is passed. The communication module check above acts only as
            // a precondition.
            UpdateOption(model, readerMlfbOption);
        }
    }
}
