using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    /// <summary>
    /// Sets the reader count visibility.
    /// </summary>
    /// <seealso cref="Cyravex.Talnedor.Product.IdentConfigurator.Core.IdentTriggeredActionBase" />
    internal class ReaderCountVisibility : CommonSystemTriggeredAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReaderCountVisibility"/> class.
        /// </summary>
        /// <param name="serviceWrapper">The ServiceWrapper instance.</param>
        /// <param name="modelInitializer">The model initializer.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="currentDevice">The current device.</param>
        public ReaderCountVisibility(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice) //ctor
        {
        }

        /// <summary>
        /// Properties wich triggers the action.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                // The action runs when the transponder and reader page is triggered, not on each
                // option change.
                yield return "TransponderAndReaderPage";
            }
        }

        /// <summary>
        /// Executes logic when action is triggered.
        /// </summary>
        /// <param name="model">The graph wich containes the data.</param>
        /// <param name="changedOptions">The options which have been been changed by user or other actions.</param>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var readerCountOption = RfidStructureHelper.GetReaderCountOption(model);
            // The option is visible only for a plant configuration, and every other system type
            // hides it. Its value is not reset when it is hidden.
            readerCountOption.Visible = IdentSystemType == IdentSystemType.IdentPlantConfiguration;
        }
    }
}
