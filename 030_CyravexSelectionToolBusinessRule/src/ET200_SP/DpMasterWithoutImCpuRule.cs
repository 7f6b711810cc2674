/*
 * Raises an Error when an ET200_SP device has a DpMasterInterface module plugged in its racks but
 * no plugged module from the Interfacemodule or Cpu article groups. The DP master list is built
 * first, and the check ends early when that list is empty. HasImOrCpu then asks
 * SolutionProductHelper for plugged modules that match either group.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class DpMasterWithoutImCpuRule : BaseDeviceRuleEt200Sp
    {
        /// <summary>
        /// This is an iterator property, so each read yields the same two group names again.
        /// </summary>
        private static IEnumerable<string> AllowedInterfaceArticleGroups
        {
            get
            {
                yield return "Interfacemodule";
                yield return "Cpu";
            }
        }

        public DpMasterWithoutImCpuRule()
        {
            this.RuleType = RuleTypes.Error;
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);

            var pluggedDpMaster = device.GetArticlesPluggedInRacks<Module>(deviceGraph).
                Where(module => this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "DpMasterInterface")).ToList();

            // Without a DP master there is nothing to check.
            if (!pluggedDpMaster.Any())
            {
                return;
            }

            if (this.HasImOrCpu(deviceGraph, device))
            {
                return;
            }

            // Only the first DP master is listed, however many are plugged.
            var violation = new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = [pluggedDpMaster.First()]
            };

            this.ConstraintViolations.Add(violation);
            this.FactLocator.Retract(device);
            this.FactLocator.Retract(deviceGraph);
        }

        private bool HasImOrCpu(ISolutionGraph deviceGraph, Device device)
        {
            // Any stops at the first match, so one module from either group is enough.
            return SolutionProductHelper
                .GetPluggedModulesInRacksByArticleGroups(device, AllowedInterfaceArticleGroups, deviceGraph, this.ProductService)
                .Any();
        }

        /// <summary>
        /// Conditions to consider.
        /// </summary>
        public override bool When()
        {
            return base.When() && this.IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
