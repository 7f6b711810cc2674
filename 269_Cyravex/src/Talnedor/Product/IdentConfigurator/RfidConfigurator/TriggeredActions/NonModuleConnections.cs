using System.Collections.Generic;
using System.Linq;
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
    /// Updates non module connection list.
    /// </summary>
    /// <seealso cref="Cyravex.Talnedor.Product.IdentConfigurator.Core.IdentTriggeredActionBase" />
    internal class NonModuleConnections : NonModuleConnectionsBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NonModuleConnections"/> class.
        /// </summary>
        /// <param name="serviceWrapper">The ServiceWrapper instance.</param>
        /// <param name="modelInitializer">The model initializer.</param>
        /// <param name="solutionGraph">The solution graph.</param>
        /// <param name="currentDevice">The current device.</param>
        public NonModuleConnections(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer, ISolutionGraph solutionGraph, Device currentDevice) : base(serviceWrapper, modelInitializer, solutionGraph, currentDevice) //ctor
        {
        }

        /// <summary>
        /// Properties wich triggers the action.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ReaderMlfb";
                yield return "ConnectionType";
                yield return "ReaderCommunicationType";
            }
        }

        /// <inheritdoc />
        protected override IEnumerable<string> GetAvailableValues(IGraph model, string readerMlfb)
        {
            // GetReaderMlfb returns null when the reader option is hidden or unset. That case
            // offers no connection types.
            if (readerMlfb == null)
            {
                return Enumerable.Empty<string>();
            }

            IEnumerable<string> nonModuleConnectionTypes = ServiceWrapper.GetNonModuleConnectionTypes(readerMlfb);
            IEnumerable<string> valuesFromConstrain = GetValuesFromContext(model, "NonModuleConnection");

            // Reader-specific types come first, then the values from the context. Union offers a
            // value present in both only once.
            return nonModuleConnectionTypes.Union(valuesFromConstrain);
        }

        /// <inheritdoc />
        protected override string GetReaderMlfb(IGraph model)
        {
            var readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);
            // A hidden reader option counts as no reader, even if it still holds a value.
            if (!readerMlfbOption.Visible || !readerMlfbOption.HasValue)
            {
                return null;
            }

            return readerMlfbOption.Value;
        }
    }
}
