using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Common;
using Cyravex.Talnedor.Product.IdentConfigurator.Common.TriggeredActions;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using Cyravex.Talnedor.Product.IdentConfigurator.ValueObjects;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    /// <summary>
    /// Performs logic for updating power cable group.
    /// </summary>
    /// <seealso cref="Cyravex.Talnedor.Product.IdentConfigurator.Core.IdentTriggeredActionBase" />
    internal class PowerCables : PowerCablesBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PowerCables"/> class.
        /// </summary>
        /// <param name="serviceWrapper">The ServiceWrapper instance.</param>
        /// <param name="modelInitializer">The model initializer.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="currentDevice">The current device.</param>
        public PowerCables(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice) //ctor
        {
        }

        /// <summary>
        /// Executes logic when action is triggered.
        /// </summary>
        /// <param name="model">The graph wich containes the data.</param>
        /// <param name="changedOptions">The options which have been been changed by user or other actions.</param>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);
            var connectionTypeOption = CommonStructureHelper.GetConnectionTypeOption(model);
            // RF600 and RF300 readers on an IO-Link connection type are handled here. Every other
            // reader or connection type uses the base logic.
            if ((IsRf600(readerMlfbOption) || IsRf300(readerMlfbOption)) && !IsNonIoLinkConnectionType(connectionTypeOption))
            {
                // RF600/RF300 - IoLink
                bool isNonModuleConnection = CommonStructureHelper.GetNonModuleConnectionOption(model).IsVisibleAndHasValue();
                // The cable group is updated with the reader value. A visible non module
                // connection with a value changes which cables are chosen.
                UserSelectionConfiguratorComposition cableGroup = GetCableGroup(model);
                UpdateCableGroup(model, cableGroup, readerMlfbOption.Value, isNonModuleConnection);
            }
            else
            {
                // The base logic runs only in this branch and never for the IO-Link RF600/RF300
                // case above.
                base.Execute(model, changedOptions);
            }
        }
    }
}
