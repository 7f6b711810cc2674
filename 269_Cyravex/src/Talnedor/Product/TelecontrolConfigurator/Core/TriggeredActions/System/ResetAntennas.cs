/*
 * Clears the antenna cable list on the System page when the user changes one of four system
 * options. The list's count is set to zero through the list helper, with the model initializer
 * from the constructor. The factory passes itself as that initializer, so later list elements are
 * built by its InitializeListElement.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.System
{
    internal class ResetAntennas : TelecontrolConfiguratorTriggeredAction
    {
        private readonly IModelInitializer _modelInitializer;

        public ResetAntennas(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper) => _modelInitializer = modelInitializer;

        /// <summary>
        /// Runs only when the user changes a value, not on changes made by the engine.
        /// </summary>
        public override bool ExecuteOnlyOnUserChange => true;

        /// <summary>
        /// These names match option strings and the bool added in CreateSystemPage.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "NetworkComponent";
                yield return "TelecontrolComponent";
                yield return "RtuType";
                yield return "RailwayApplication";
            }
        }

        /// <summary>
        /// The changed options are not inspected: any listed trigger resets the whole list. For
        /// example, a list holding two antenna cable elements is cut to zero.
        /// </summary>
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var antennaCableList = TelecontrolConfiguratorStructureHelper.GetAntennaCableListOption(model);
            UserSelectionConfiguratorListHelper.UpdateCount(model, antennaCableList, 0, _modelInitializer);
        }
    }
}
