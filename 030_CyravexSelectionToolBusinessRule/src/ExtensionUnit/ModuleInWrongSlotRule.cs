using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;

namespace Cyravex.SelectionTool.Business.Rules.ExtensionUnit;

/// <summary>
/// Diese Regel überprüft, ob Erweiterungsmodule in nicht erlaubten Slot-Kategorien verwendet werden.
/// </summary>
public class ModuleInWrongSlotRule : BaseModuleInWrongSlotRule
{
    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // The slot category check applies only to ExtensionUnit devices.
        return IterateDevices(d => "ExtensionUnit" == d.DeviceTypeId);
    }
}
