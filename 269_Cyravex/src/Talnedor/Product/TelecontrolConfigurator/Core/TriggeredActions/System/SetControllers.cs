/*
 * Fills the controller option with the list from TelecontrolHelper.GetControllers through the base
 * helper SetAvailableValuesAndTrySelectValue. It lists only the TelecontrolConfigurator trigger,
 * so no other option's name appears among its triggers.
 */
using System.Collections.Generic;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.System
{
    internal class SetControllers : TelecontrolConfiguratorTriggeredAction
    {
        public SetControllers(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "TelecontrolConfigurator";
            }
        }
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var controllerOption = model.GetControllerOption();
            var controllerItems = TelecontrolHelper.GetControllers();
            SetAvailableValuesAndTrySelectValue(controllerOption, controllerItems);
        }
    }
}
