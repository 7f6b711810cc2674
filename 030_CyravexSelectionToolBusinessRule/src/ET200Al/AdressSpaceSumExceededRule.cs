/*
 * Reports an error for an ET200_AL device when its computed input and output address spaces
 * together exceed the value computed under Limits.AdressSpaceIn.Max. The check runs only if the
 * device has modules plugged in racks and the solution helper returns at least one plugged module
 * for the Interfacemodule and Profinet article groups. Each of the three calculations must yield a
 * non-null value, otherwise the rule returns without a result. On a violation the maximum in bytes
 * is attached, and the device and its graph are retracted.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200Al
{
    using System.Collections.Generic;
    using System.Linq;
    using Cyravex.Business.SelectionTool.Helper;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Graph;
    using Cyravex.Rule;
    using Cyravex.Shared.Units;

    public class AdressSpaceSumExceededRule : BaseDeviceRuleEt200Al
    {
        public AdressSpaceSumExceededRule()
        {
            this.RuleType = "Error";
        }
        
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);

            if (!device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any())
            {
                return;
            }

            var profinetModules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroups(
                device,
                new List<string>
                {
                    "Interfacemodule",
                    "Profinet"
                },
                deviceGraph,
                this.ProductService,
                true);

            // An empty result from the helper ends the rule before any calculation is made, so
            // devices without such a module never get this check.
            if (!profinetModules.Any())
            {
                return;
            }

            var addressSpaceCurrentInput = this.CalculationService.CalculateValueWithUnit(
                "Limits.AdressSpaceIn.Current",
                device,
                deviceGraph);

            if (addressSpaceCurrentInput.IsNull)
            {
                return;
            }
                
            var addressSpaceCurrentOutput = this.CalculationService.CalculateValueWithUnit(
                "Limits.AdressSpaceOut.Current",
                device,
                deviceGraph);

            if (addressSpaceCurrentOutput.IsNull)
            {
                return;
            }
                
            var addressSpaceMax = this.CalculationService.CalculateValueWithUnit(
                "Limits.AdressSpaceIn.Max",
                device,
                deviceGraph);

            if (addressSpaceMax.IsNull)
            {
                return;
            }

            // Input and output are added before comparing. For example, 200 in plus 100 out
            // against a maximum of 256 gives 300 > 256 and a violation, even though each side
            // alone is below the maximum.
            if (addressSpaceCurrentInput + addressSpaceCurrentOutput > addressSpaceMax)
            {
                this.ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device, 
                    Rule = this, 
                    InvolvedObjects = new object[] { addressSpaceMax.AsUnit(Unit.Byte) }
                });
                
                this.FactLocator.Retract(device);
                this.FactLocator.Retract(deviceGraph);
            }
        }
        
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            return IterateDevices(device => device.DeviceTypeId == "ET200_AL");
        }
    }
}
