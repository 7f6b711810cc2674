/*
 * Checks S1500 devices for modules that do not fit their redundancy setting and reports them
 * through AddConstraintViolation. A device with no plugged modules is skipped. A high-available or
 * redundant device fails when IsAllowedModule is false or any plugged module is not permitted; any
 * other device fails when IsAllowedModule is true.
 */
using System.Linq;
using Cyravex.Rule;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S71500
{
    public class WrongCpuImForRedundancyRule : BaseWrongCpuImForRedundancyRule
    {
        public override bool When()
        {
            if (!base.When() || !IterateDevices(d => d.DeviceTypeId == DeviceTypes.Controller.S1500))
                return false;

            MarkAsDone<WrongCpuImForRedundancyRule>();
            return true;
        }

        protected override void OnDeviceSelected(Device device)
        {
            if (null == device)
                return;

            var allModules = device.GetArticlesAllPluggedInRacks<Module>(SolutionGraph).ToList();
            // True when any module is plugged at all; permission is checked only in the All call
            // below.
            bool hasAnyPermittedModule = allModules.Any();
            bool hasAllModulesPermitted = allModules.All(IsHighAvailableOrRedundantPermittedModule);

            if (!hasAnyPermittedModule)
                return;

            if (IsHighAvailableOrRedundant(device))
            {
                if (!IsAllowedModule(device) || !hasAllModulesPermitted)
                    AddConstraintViolation(device);

                return;
            }

            if (IsAllowedModule(device))
            {
                AddConstraintViolation(device);
            }
        }
    }
}
