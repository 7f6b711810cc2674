/*
 * Hides the unknown devices page when the service wrapper reports no unknown devices. Like the
 * other page actions, it runs on the import configurator trigger and never sets the page visible
 * itself.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Core.TriggeredActions;

internal class UnknownDevicesVisibility : TriggeredAction
{
    public UnknownDevicesVisibility(ServiceWrapper serviceWrapper)
        : base(serviceWrapper)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "ImportConfigurator";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        // Early exit: If there are unknown devices, leave the page visible
        if (ServiceWrapper.GetUnknownDevices().Any())
        {
            return;
        }

        StructureHelper.GetUnknownDevicesPage(model).Visible = false;
    }
}
