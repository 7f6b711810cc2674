/*
 * Reports an error through the inherited rack-count check, with a limit of 2. It runs only when
 * IterateDevices succeeds for device types in the extension-unit list.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;
using Cyravex.SelectionTool.Business.Rules.Ipc.Helpers;
using System;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Ipc
{
    public class ExtensionUnitsCountExceededRule : BaseRackCountExceededRule
    {
        public ExtensionUnitsCountExceededRule()
            : base()
        {
            RuleType = "Error";
        }

        /// <summary>
        /// This limit is handed to BaseRackCountExceededRule, which performs the count comparison.
        /// </summary>
        protected override int MaxRackCount => 2;

        public override bool When()
        {
            if (!base.When())
                return false;

            return IterateDevices(d => ExtensionUnitHelper.GetDeviceTypeWithExtensionUnits().Contains(d.DeviceTypeId));
        }
    }
}
