/*
 * Device-selection result with nothing selected, tied to a new NullBusinessObject.
 */
namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

public class NoDeviceSelectionResult : DeviceSelectionResult
{
    public NoDeviceSelectionResult() : base(new NullBusinessObject())
    {
    }
}
