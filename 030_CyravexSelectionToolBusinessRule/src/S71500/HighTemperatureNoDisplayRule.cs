/*
 * Adds an acknowledgeable info notice to an S7-1500 device whose TemperatureMax value is an
 * integer above 50, without retracting anything.
 */
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class HighTemperatureNoDisplayRule : BaseDeviceRuleS71500, IAcknowledgeableRule
{

    /// <summary>
    /// Values up to and including this limit pass.
    /// </summary>
    private const int MaxTemperature = 50;
    
    public HighTemperatureNoDisplayRule()
    {
        RuleType = RuleTypes.Info;
    }

    public override bool When()
    {
        if(!base.When())
            return false;

        return IterateDevices(d => (d.DeviceTypeId == "S7_1500"));
    }
    

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device device = GetDevice(deviceGraph);

        if(null == device)
            return;

        // Absent or non-integer text such as "55.5" fails to parse and skips the check. For
        // example, "60" is flagged and "50" is not.
        if(!int.TryParse(device["TemperatureMax"] as string, out int temperature))
            return;

        if(temperature <= MaxTemperature) 
            return;

        this.ConstraintViolations.Add(new RuleConstraintViolation(device, this));
    }
}
