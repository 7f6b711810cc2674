using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;

namespace Cyravex.SelectionTool.Business.Rules.ExtensionUnit;

/// <summary>
/// Diese Rule überprüft, ob der aktuell ausgewählte RFID Reader in einen Slot kollidiert.
/// </summary>
public class RfidReaderSlotsAlreadyTakenRule : BaseRfidReaderSlotsAlreadyTakenRule
{
    protected override IEnumerable<string> GetDeviceTypes()
    {
        yield return "ExtensionUnit";
    }

    /// <inheritdoc />
    public override void Then()
    {
        // The slot collision check runs over devices with extension racks.
        StepThroughDevicesWithExtensionRacks();
    }

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // Device type matching goes through GetDeviceTypes, currently only ExtensionUnit.
        return IterateDevices(d => GetDeviceTypes().Contains(d.DeviceTypeId));
    }
}
