using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    /// <summary>
    /// Updates the ordered reader accessory articles depending on the selected reader.
    /// </summary>
    internal class ReaderAccessories : IdentTriggeredActionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReaderAccessories"/> class.
        /// </summary>
        /// <param name="serviceWrapper">The ServiceWrapper instance.</param>
        /// <param name="modelInitializer">The model initializer.</param>
        public ReaderAccessories(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer) //ctor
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
            }
        }

        /// <summary>
        /// Executes logic when action is triggered.
        /// </summary>
        /// <param name="model">The graph wich containes the data.</param>
        /// <param name="changedOptions">The options which have been been changed by user or other actions.</param>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // The list is updated on every reader change. An empty sequence is passed when no
            // reader is chosen.
            IEnumerable<string> mlfbs = GetMlfbs(model);
            UserSelectionConfiguratorList orderedArticlesList = RfidStructureHelper.GetReaderAccessoryList(model);
            UpdateOrderedArticleList(model, orderedArticlesList, mlfbs);
        }

        /// <summary>
        /// Gets the ordered articles relevant mlfb's.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>List of mlfb's.</returns>
        private IEnumerable<string> GetMlfbs(IGraph model)
        {
            var readerMlfbOption = RfidStructureHelper.GetReaderMlfbOption(model);
            // Only HasValue is checked, not visibility, so a hidden reader with a value still gets
            // accessories.
            if (readerMlfbOption.HasValue)
            {
                IEnumerable<string> articleMlfbs = GetMlfbsFromContext(model, "MiscellaneousReaderAccessory");
                // Reader accessories come first, then miscellaneous articles from the context.
                // Concat does not remove duplicates.
                return ServiceWrapper.GetAccessories(readerMlfbOption.Value).Concat(articleMlfbs);
            }
            else
            {
                return Enumerable.Empty<string>();
            }
        }
    }
}
