/*
 * Drives visibility on the Network page: the page itself and its base IP and PROFIBUS address
 * options. Any change to the control, periphery, communication or logical network options
 * recomputes all three from the current model state.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.SelectionTool.Product.PlantConfigurator.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.ConcreteImplementation.TriggeredActions
{
    internal class NetworkPageVisibility : TriggeredAction
    {
        public NetworkPageVisibility(ServiceWrapper serviceWrapper)
            : base(serviceWrapper)
        {
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "Control";
                yield return "Periphery";
                yield return "PeripheryOutside";
                yield return "Communication";
                yield return "CreateLogicalNetwork";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var networkGroup = UserSelectionStructureHelper.GetPage(model, "Network");
            var hasControl = StructureHelper.HasControlDeviceType(model);
            var hasPeripheryInside = StructureHelper.HasPeripheryInsideDeviceType(model);
            var hasPeripheryOutside = StructureHelper.HasPeripheryOutsideDeviceType(model);
            var isProfinet = StructureHelper.GetSelectedNetworkType(model) == "Profinet";

            // Shown if at least one of control, inside periphery or outside periphery has a device
            // type.
            networkGroup.Visible = hasControl || hasPeripheryInside || hasPeripheryOutside;

            var createLogicalNetworkOption = StructureHelper.GetCreateLogicalNetworkOption(model);
            var ipAddressOption = StructureHelper.GetBaseIpAddressOption(model);
            var profibusAddressOption = StructureHelper.GetBaseProfibusAddressOption(model);

            var logicalNetworkSelected = createLogicalNetworkOption.ValueIsEqualTo(true);

            // The address options are set regardless of page visibility. With a logical network
            // selected, exactly one is shown: IP for Profinet and PROFIBUS for any other network
            // type. Without a logical network, both are hidden.
            ipAddressOption.Visible = logicalNetworkSelected && isProfinet;
            profibusAddressOption.Visible = logicalNetworkSelected && !isProfinet;
        }
    }
}
