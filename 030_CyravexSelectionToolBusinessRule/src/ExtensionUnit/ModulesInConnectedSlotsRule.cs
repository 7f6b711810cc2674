using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;

namespace Cyravex.SelectionTool.Business.Rules.ExtensionUnit;

/// <summary>
/// Diese Regel überprüft, ob Erweiterungsmodule nebeneinander platziert wurden.
/// </summary>
public class ModulesInConnectedSlotsRule : BaseModulesInConnectedSlotsRule
{
    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // The adjacency check applies only to ExtensionUnit devices.
        return IterateDevices(d => "ExtensionUnit" == d.DeviceTypeId);
    }
}
