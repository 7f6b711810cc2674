/*
 * Raises an Error when the summed input address space of the modules in an ET200_SP device's first
 * rack exceeds 2048 bytes. The check runs only if that rack holds a CPU outside the OpenController
 * group. The CPU itself is left out of the sum. Energy meters take their value from the module's
 * own property, while other modules take it from the product service.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Shared.Units;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class Et200SpAddressSpaceRule : BaseDeviceRuleEt200Sp
    {
        private readonly ValueWithUnit _maxAdressSpace = ValueWithUnit.Create(2048, Unit.Byte);

        public Et200SpAddressSpaceRule()
        {
            this.RuleType = RuleTypes.Error;
        }


        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);

            // Only the first rack returned is examined, and a device without a rack is skipped.
            var rack = deviceGraph.GetRacks(device).FirstOrDefault();

            if (rack == null)
            {
                return;
            }

            var pluggedModulesRack = rack.GetPluggedModules(deviceGraph).ToList();

            var cpu = pluggedModulesRack.FirstOrDefault(module => this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "Cpu") && !this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "OpenController"));

            if (cpu == null)
            {
                return;
            }

            // List.Remove drops the CPU's first occurrence so that its own address space is not
            // added.
            pluggedModulesRack.Remove(cpu);

            var inputAddressSpace = ValueWithUnit.CreateNull(Unit.Byte);

            foreach (var module in pluggedModulesRack)
            {
                ValueWithUnit newInputAddressSpace;
                if (this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "EnergyMeter"))
                {
                    // A missing or non-string AddressSpaceInput property counts as 0 bytes.
                    newInputAddressSpace = ValueWithUnit.Create(module.GetProperty("AddressSpaceInput") as string ?? "0", Unit.Byte);
                }
                else
                {
                    newInputAddressSpace = this.ProductService.GetArticlePropertyValue(module.Mlfb, "AdressSpaceInput");
                }
                inputAddressSpace += newInputAddressSpace;
            }

            // Example: two modules of 1024 and 1100 bytes sum to 2124, which is above 2048, so a
            // violation is added; a total of exactly 2048 passes.
            if (inputAddressSpace <= _maxAdressSpace)
            {
                return;
            }
            this.ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                InvolvedObjects = new object[] { cpu, _maxAdressSpace.AsUnit(Unit.Byte) },
                Rule = this
            });
            this.FactLocator.Retract(device);
            this.FactLocator.Retract(deviceGraph);
        }

        /// <inheritdoc />
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return this.IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
