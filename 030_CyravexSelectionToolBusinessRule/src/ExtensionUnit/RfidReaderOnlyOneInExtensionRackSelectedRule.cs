using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;

namespace Cyravex.SelectionTool.Business.Rules.ExtensionUnit;

/// <summary>
/// Diese Rule initiiert, dass ein Fehler angezeigt wird, wenn mehrere RFID Lesegeräte in einer Erweiterungsgruppe selektiert sind.
/// </summary>
public class RfidReaderOnlyOneInExtensionRackSelectedRule : BaseRfidReaderOnlyOneInExtensionRackSelectedRule
{
    /// <inheritdoc />
    public RfidReaderOnlyOneInExtensionRackSelectedRule() => RuleType = "Error";

    protected override IEnumerable<string> GetDeviceTypes()
    {
        yield return "ExtensionUnit";
    }

    /// <inheritdoc />
    public override void Then()
    {
        // Only devices with extension racks are checked for more than one RFID reader.
        StepThroughDevicesWithExtensionRacks();
    }

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // Selection follows GetDeviceTypes, currently only ExtensionUnit.
        return IterateDevices(d => GetDeviceTypes().Contains(d.DeviceTypeId));
    }
}
