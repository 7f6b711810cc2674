/*
 * Reports an error for an ET200_AL device whose computed output address space is greater than its
 * computed maximum. It follows the same flow as the input check but does not require an interface
 * module. A null result from either calculation skips the check without a result.
 */
namespace Cyravex.SelectionTool.Business.Rules.ET200Al
{
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Graph;
    using Cyravex.Rule;
    using Cyravex.Shared.Units;

    public class AdressSpaceOutputExceededRule : BaseDeviceRuleEt200Al
    {
        public AdressSpaceOutputExceededRule()
        {
            this.RuleType = "Error";
        }
        
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            var device = this.GetDevice(deviceGraph);
 
            var addressSpaceCurrentOutput = this.CalculationService.CalculateValueWithUnit(
                "Limits.AdressSpaceOut.Current",
                device,
                deviceGraph);

            if (addressSpaceCurrentOutput.IsNull)
            {
                return;
            }
                
            var addressSpaceMax = this.CalculationService.CalculateValueWithUnit(
                "Limits.AdressSpaceOut.Max",
                device,
                deviceGraph);

            if (addressSpaceMax.IsNull)
            {
                return;
            }
                                    
            if (addressSpaceCurrentOutput > addressSpaceMax)
            {
                // The violation's involved object is the maximum converted to bytes, so whatever
                // reads it sees the limit in that unit.
                this.ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device, 
                    Rule = this, 
                    InvolvedObjects = new object[] { addressSpaceMax.AsUnit(Unit.Byte) }
                });
                
                // After a violation, both the device and its graph are retracted from the fact
                // locator.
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
