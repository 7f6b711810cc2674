using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_400;

/// <summary>
/// Rule to check, if the rack count of the device is greater than 22.
/// </summary>
public class MaxRackCountExceededRule : BaseDeviceRuleS7400
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public MaxRackCountExceededRule()
    {
        RuleType = "Error";
    }

    /// <summary>
    /// When the device is found.
    /// </summary>
    /// <param name="deviceGraph">The deviceGraph which contain the non-null device</param>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        // Up to 22 racks of any type are allowed; the 23rd rack triggers the error.
        if (device.GetArticlesUnplugged<Rack>(deviceGraph).Count() > 22)
        {
            // The limit of 22 is passed to the message; it must be changed together with the
            // comparison above.
            ConstraintViolations.Add(new RuleConstraintViolation{Object = device, Rule= this, InvolvedObjects = new object[]{22}});
            // The device is retracted so other rules do not go on reporting on a configuration
            // that is already invalid.
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
        }
    }

    /// <summary>
    /// When the project is selected.
    /// </summary>
    /// <returns>IsActive (True: WhenStatement and rules will be active, False: OnProjectSelected actions are done)</returns>
    public override bool When()
    {
        if(!base.When()) return false;
        return IterateDevices((d) => "S7_400" == d.DeviceTypeId);
    }
}
