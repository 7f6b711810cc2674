/*
 * Sets default device properties on ET200_ISP devices. When records each matching device graph
 * through OnDeviceSelected. Then resolves the device of each recorded graph, applies
 * RuleHelper.SetDefaultDeviceProperties and marks the rule done.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_ISP.Auto
{
    public class SetDevicePropertiesAutoRule : BaseDeviceAutoRule
    {
        public SetDevicePropertiesAutoRule()
        {
            RuleType = "Auto";
        }

        public override bool When()
        {
            if (!base.When()) return false;
            return IterateDevices(d => "ET200_ISP" == d.DeviceTypeId);
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraintViolation()
            {
                Object = deviceGraph,
                Rule = this
            });
        }

        public override void Then()
        {
            base.Then();

            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);
                RuleHelper.SetDefaultDeviceProperties(ProductService, device);
            }
            
            // The rule is marked done even when no graph was recorded.
            MarkAsDone<SetDevicePropertiesAutoRule>();

        }
    }
    
    
}
