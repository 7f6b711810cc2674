/*
 * Error rule for SimocodeProV and SimocodeProS devices that compares how many digital modules the
 * analyzer finds with the MaxDigitalModuleCount article property of the base module. When() picks
 * the matching devices through IterateDevices. OnDeviceSelected then records either a conformity
 * or a constraint violation for each device graph. On a violation the device and its graph are
 * also retracted from the fact locator. A device with no base module counts as conforming.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IndustrialControls;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.IndustrialControls
{
    public class MaxDigitalModuleCountRule : IndustrialControlsBaseDeviceRule
    {
        public MaxDigitalModuleCountRule(IIndustrialControlAnalyzer deviceAnalyzer) : base(deviceAnalyzer)
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = GetDevice(deviceGraph);
            if (null == device)
            {
                return;
            }


            var baseUnit = DeviceAnalyzer.GetBaseModule(device, deviceGraph, ProductService);
            if (null == baseUnit)
            {
                SetConformity(device);
                return;
            }

            var maxDigiModuleCount = ProductService.GetArticlePropertyValue(baseUnit.Mlfb, "MaxDigitalModuleCount").AsInt();
            var pluggedModules = DeviceAnalyzer.GetDigitalModules(device, deviceGraph, ProductService);
            // Only a count strictly above the limit violates: with a maximum of 3, three modules
            // conform and four violate.
            if (maxDigiModuleCount < pluggedModules.Count())
            {
                SetViolation(deviceGraph, device, baseUnit, maxDigiModuleCount);
            }
            else
            {
                SetConformity(device);
            }
        }

        private void SetConformity(Device device)
        {
            Conformities.Add(new RuleConformity
            {
                Object = device,
                Rule = this
            });
        }

        private void SetViolation(ISolutionGraph deviceGraph, Device device, Article baseUnit, int maxDigiModuleCount)
        {
            // The involved objects carry the base module and the limit that was exceeded.
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this,
                InvolvedObjects = new object[] { baseUnit, maxDigiModuleCount }
            });

            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }

        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(d => d.DeviceTypeId == "SimocodeProV" || d.DeviceTypeId == "SimocodeProS");
        }
    }
}
