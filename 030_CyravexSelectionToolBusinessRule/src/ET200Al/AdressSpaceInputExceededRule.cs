/*
 * Reports an error for an ET200_AL device whose computed input address space exceeds its computed
 * maximum, but only when an interface module is plugged into one of its racks. When limits
 * evaluation to ET200_AL devices after the base gates. OnDeviceSelected then reads both limits
 * from the calculation service and skips the check if either is null. A violation carries the
 * maximum as its involved object, and the device and its graph are then retracted from the fact
 * locator.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200Al
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Model.Extensions;
    using Cyravex.Graph;
    using Cyravex.Rule;
    using Cyravex.Shared.Units;

    public class AdressSpaceInputExceededRule : BaseDeviceRuleEt200Al
    {
        public AdressSpaceInputExceededRule()
        {
            this.RuleType = "Error";
        }
        
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // Stays false until a module in the Interfacemodule article group is found. The final
            // comparison requires it, so without an interface module no violation is raised
            // however large the input space is.
            var loadImStation = false;

            var device = this.GetDevice(deviceGraph);

            if (!device.GetArticlesPluggedInRacks<Module>(deviceGraph).Any())
            {
                return;
            }

            foreach (var module in device.GetArticlesPluggedInRacks<Module>(deviceGraph))
            {
                // INFO: Wenn aktuell IM eingesteckt ist, darf die Rule geprüft werden, sonst kommt sie nie!
                if (!loadImStation && this.ProductService.IsMemberOfArticleGroup(module.Mlfb, "Interfacemodule"))
                {
                    loadImStation = true;
                }
            }

            var addressSpaceCurrentInput = this.CalculationService.CalculateValueWithUnit(
                "Limits.AdressSpaceIn.Current",
                device,
                deviceGraph);

            if (addressSpaceCurrentInput.IsNull)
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
                                    
            // For example, a current value of 300 against a maximum of 256 with an interface
            // module present yields a violation; the same numbers without one do not.
            if (addressSpaceCurrentInput > addressSpaceMax && loadImStation)
            {
                this.ConstraintViolations.Add(
                    new RuleConstraintViolation
                    {
                        Object = device, 
                        Rule = this, 
                        InvolvedObjects = new object[] { addressSpaceMax }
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
