/*
 * Reports an error on a device when any of its racks holds more modules of the EmergencyStopSwitch
 * article group than MaxEmergencyStopSwitchesCount, which each subclass supplies. OnDeviceSelected
 * records each device graph, and Then checks it. The limit is passed along as the violation's
 * involved object.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base.ControlElements
{
    public abstract class BaseTwoEmergencyStopSwitchProExtensionUnitRule : PureBaseDeviceRule
    {
        protected BaseTwoEmergencyStopSwitchProExtensionUnitRule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        protected abstract int MaxEmergencyStopSwitchesCount { get; }

        public override void Then()
        {
            foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(deviceGraph);
                 // Counts are taken per rack, not summed. With a limit of 2, racks holding 1 and 3
                 // switches raise a violation, while two racks with 2 each raise none. Any stops
                 // at the first rack over the limit, so a device gets at most one violation.
                 // Modules are read from SolutionGraph, not from deviceGraph.
                 if( (from Rack rack in device.GetArticlesUnplugged<Rack>(deviceGraph)
                    select rack.GetPluggedModules(SolutionGraph)
                    into modules
                    select modules.Count(IsEmergencyStopSwitch)).Any(emergencyStop => (MaxEmergencyStopSwitchesCount < emergencyStop)))
                {
                    ConstraintViolations.Add(new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] { MaxEmergencyStopSwitchesCount }
                    });
                }
            }
        }
        
        private bool IsEmergencyStopSwitch(Module module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, "EmergencyStopSwitch");
        }
    }
}
