/*
 * Shows the RTU type option only for a CompactRtu3000C controller that has a compact RTU choice,
 * filling it with the types TelecontrolHelper.GetRtuTypeValues derives from that choice.
 */
using System.Collections.Generic;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.TelecontrolConfigurator.Helpers;

namespace Cyravex.Talnedor.Product.TelecontrolConfigurator.Core.TriggeredActions.System
{
    internal class SetRtuType : TelecontrolConfiguratorTriggeredAction
    {
        public SetRtuType(ServiceWrapper serviceWrapper) : base(serviceWrapper)
        {
        }
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Controller";
                yield return "CompactRtuOption";
            }
        }
        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var controllerOption = model.GetControllerOption();
            var rtuTypeOption = model.GetRtuTypeOption();
            var compactRtuOption = model.GetCompactRtuOption();
            // The values are computed before the guard, so the helper also runs when the option
            // ends up hidden, and that path discards them.
            var availableRtuTypes = TelecontrolHelper.GetRtuTypeValues(compactRtuOption);

            // Checks HasValue rather than visibility. Hiding leaves the available values and the
            // selection unchanged.
            if (!controllerOption.HasValue || controllerOption.Value != "CompactRtu3000C" || !compactRtuOption.HasValue)
            {
                rtuTypeOption.Visible = false;
                return;
            }

            rtuTypeOption.Visible = true;
            SetAvailableValuesAndSelectValue(rtuTypeOption, availableRtuTypes);
        }
    }
}
