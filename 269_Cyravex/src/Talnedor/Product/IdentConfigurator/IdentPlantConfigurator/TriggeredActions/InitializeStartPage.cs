using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.IdentConfigurator.IdentPlantConfigurator.TriggeredActions
{
    /// <summary>
    /// This trigger is called, when the user has selected ident plant as need
    /// </summary>
    internal class InitializeStartPage : IdentTriggeredActionBase
    {
        /// <summary>
        /// Creates an instance of <see cref="InitializeStartPage"/>
        /// </summary>
        /// <param name="serviceWrapper">The service wrapper object for the service layer communication</param>
        /// <param name="modelInitializer">The model initializer object for setting up new models</param>
        public InitializeStartPage(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer)
            : base(serviceWrapper, modelInitializer)
        {
        }

        /// <inheritdoc />
        public override IEnumerable<string> Triggers => EnumerableExtensions.Yield("IdentPlant");

        /// <inheritdoc />
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // The identification type option is read from the model graph, and changedOptions is
            // ignored, so the result is the same whichever options fired the trigger.
            var option = IdentPlantStructureHelper.GetIdentificationTypeOption(model);
            // Available values come from the constant IdentificationTypes list, so every run
            // offers the same choices; a selection is only attempted.
            SetAvailableValuesAndTrySelectValue(option, IdentPlantConstantLists.IdentificationTypes);
        }
    }
}
