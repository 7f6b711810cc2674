/*
 * Runs on the RuntimeOptions trigger and, depending on the device's type id, offers either panel
 * types or CPU types. For RuntimeOptionsCPU it shows the control device type option, clears and
 * hides the panel mlfb, and fills the option with the device type ids of all RuntimeOptions group
 * members. For RuntimeOptions it does the same for panel types, using Panel group members that
 * belong to the RuntimeOptions module. Any other type id hides both type options and changes
 * nothing else.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Windows.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Collections;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Core.TriggeredActions
{
    internal class ShowSecondaryType : TriggeredActionBase
    {
        private readonly Device _device;

        public ShowSecondaryType(Device device)
        {
            _device = device;
        }

        public override IEnumerable<string> Triggers => "RuntimeOptions".Yield();

        public override void Execute(
            IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var panelTypeOption = StructureHelper.GetPanelTypeOption(model);
            var controlDeviceTypeOption = StructureHelper.GetControlDeviceTypeOption(model);
            var panelMlfbOption = StructureHelper.GetPanelMlfbOption(model);
            var cpuMlfbOption = StructureHelper.GetCpuMlfbOption(model);

            controlDeviceTypeOption.Visible = _device.DeviceTypeId == "RuntimeOptionsCPU";
            panelTypeOption.Visible = _device.DeviceTypeId == "RuntimeOptions";

            // The two checks compare the same id against different strings, so at most one branch
            // runs.
            if (_device.DeviceTypeId == "RuntimeOptions")
            {
                RuntimeOptionPanelType(cpuMlfbOption, panelTypeOption);
            }
            if (_device.DeviceTypeId == "RuntimeOptionsCPU")
            {
                RuntimeOptionCpuType(panelMlfbOption, controlDeviceTypeOption);
            }
        }

        protected override bool IsPrefered(string id)
        {
            return false;
        }

        private void RuntimeOptionCpuType(
            UserSelectionConfiguratorOptionalString panelMlfbOption,
            UserSelectionConfiguratorOptionalString controlDeviceTypeOption)
        {
            // The panel mlfb is cleared as well as hidden, so no earlier panel selection remains
            // alongside a CPU type choice.
            panelMlfbOption.ClearValue();
            panelMlfbOption.Visible = false;
            var groupService = ServiceLocator.Current.GetInstance<IGroupService>();
            var runtimeCpus = groupService.GetGroupMembers("RuntimeOptions").ToList();
            var productService = ServiceLocator.Current.GetInstance<IProductService>();
            // Type ids are flattened and deduplicated; for example, CPUs with {T1, T2} and {T2}
            // yield T1, T2.
            var availableCpuTypes = runtimeCpus.SelectMany(cpu => productService.GetDeviceTypeIdsForArticle(cpu)).Distinct();
            SetAvailableValuesAndTrySelectValue(controlDeviceTypeOption, availableCpuTypes);
        }

        private void RuntimeOptionPanelType(UserSelectionConfiguratorOptionalString cpuMlfbOption,
            UserSelectionConfiguratorOptionalString panelTypeOption)
        {
            cpuMlfbOption.Visible = false;
            cpuMlfbOption.ClearValue();
            var groupService = ServiceLocator.Current.GetInstance<IGroupService>();
            // Uses the same Panel-group and RuntimeOptions-module filter as
            // ShowArticlesOfSelectedType, so each offered panel type matches at least one panel
            // there.
            var runtimePanels = groupService.GetGroupMembers("Panel").ToList().Where(
                    panel => ServiceLocator.Current.GetInstance<IProductApplicationService>().GetModules(panel).Contains("RuntimeOptions"))
                .ToList();
            var productService = ServiceLocator.Current.GetInstance<IProductService>();
            var availablePanelTypes = runtimePanels.SelectMany(panel => productService.GetDeviceTypeIdsForArticle(panel)).Distinct();
            SetAvailableValuesAndTrySelectValue(panelTypeOption, availablePanelTypes);
        }
    }
}
