/*
 * Runs on the RuntimeOptions trigger to hide the panel type, control device type, panel mlfb and
 * CPU mlfb options. When a device mlfb was passed to the constructor, it also writes that mlfb
 * into the panel mlfb option.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Collections;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Core.TriggeredActions
{
    internal class PopulateRootModel : TriggeredActionBase
    {
        /// <summary>
        /// Null means no direct configuration; any other value, including an empty string, is
        /// written into the panel mlfb.
        /// </summary>
        private readonly string _currentDeviceMlfb;

        public PopulateRootModel(string currentDeviceMlfb)
        {
            _currentDeviceMlfb = currentDeviceMlfb;
        }

        public override IEnumerable<string> Triggers => "RuntimeOptions".Yield();

        public override void Execute(
            IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var panelMlfb = StructureHelper.GetPanelMlfbOption(model);

            SetVisibility(panelMlfb, model);

            if (_currentDeviceMlfb != null)
            {
                StartDirectDeviceConfiguration(panelMlfb);
            }
        }

        private void SetVisibility(
        UserSelectionConfiguratorOptionalString panelMlfb, IGraph model)
        {
            var panelType = StructureHelper.GetPanelTypeOption(model);
            var controlDeviceType = StructureHelper.GetControlDeviceTypeOption(model);
            var cpuMlfb = StructureHelper.GetCpuMlfbOption(model);

            panelType.Visible = false;
            controlDeviceType.Visible = false;
            panelMlfb.Visible = false;
            cpuMlfb.Visible = false;
        }

        /// <summary>
        /// The device mlfb is written into the panel mlfb option only; the CPU mlfb option is left
        /// unchanged.
        /// </summary>
        private void StartDirectDeviceConfiguration(UserSelectionConfiguratorOptionalString panelMlfb)
        {
            panelMlfb.Value = _currentDeviceMlfb;
        }

        /// <summary>
        /// No id is reported as preferred.
        /// </summary>
        protected override bool IsPrefered(string id)
        {
            return false;
        }
    }
}
