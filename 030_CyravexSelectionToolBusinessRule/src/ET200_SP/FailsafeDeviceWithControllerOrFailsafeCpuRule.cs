/*
 * Raises an Error for a failsafe ET200_SP device that has an Interfacemodule plugged but has
 * neither of two things: a module from the ImStandard, ImHighSpeed, HighFeature or Redundant
 * groups, or a first CPU whose IsFailsafe article property is true. It overrides the Device-based
 * OnDeviceSelected and queries plugged modules through SolutionProductHelper against
 * this.SolutionGraph.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class FailsafeDeviceWithControllerOrFailsafeCpuRule : BaseDeviceRuleEt200Sp
    {
        public FailsafeDeviceWithControllerOrFailsafeCpuRule()
        {
            this.RuleType = RuleTypes.Error;
        }

        /// <inheritdoc />
        protected override void OnDeviceSelected(Device device)
        {
            // The local helpers capture device and are only called after the null check below.
            bool HasPluggedMembersOfArticleGroup(string articleGroup)
            {
                return SolutionProductHelper
                    .GetPluggedModulesInRacksByArticleGroup(device, articleGroup, this.SolutionGraph, this.ProductService)
                    .Any();
            }

            IEnumerable<Module> GetPluggedMembersOfArticleGroup(string articleGroup)
            {
                return SolutionProductHelper
                    .GetPluggedModulesInRacksByArticleGroup(device, articleGroup, this.SolutionGraph, this.ProductService);
            }

            if (device == null)
            {
                return;
            }

            // A device whose Failsafe property IsFalsy reports as falsy needs no check.
            if (device.GetProperty("Failsafe").IsFalsy())
            {
                return;
            }

            // Without any plugged Interfacemodule the device is out of scope, so the remaining
            // checks apply only when one is present.
            if (!HasPluggedMembersOfArticleGroup("Interfacemodule"))
            {
                return;
            }

            if (HasPluggedMembersOfArticleGroup("ImStandard"))
            {
                return;
            }

            if (HasPluggedMembersOfArticleGroup("ImHighSpeed"))
            {
                return;
            }

            if (HasPluggedMembersOfArticleGroup("HighFeature"))
            {
                return;
            }

            if (HasPluggedMembersOfArticleGroup("Redundant"))
            {
                return;
            }

            // Only the first plugged Cpu is checked; with no CPU, the device falls through to the
            // violation.
            var cpu = GetPluggedMembersOfArticleGroup("Cpu").FirstOrDefault();
            if (cpu != null && this.ProductService.GetArticlePropertyValue(cpu.Mlfb, "IsFailsafe").AsBool())
            {
                return;
            }

            this.ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { device.Name, device.DeviceTypeId }
            });

            // Only the device is retracted here; no graph is retracted.
            this.FactLocator.Retract(device);
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return this.IterateDevices(d => d.DeviceTypeId == "ET200_SP");
        }
    }
}
