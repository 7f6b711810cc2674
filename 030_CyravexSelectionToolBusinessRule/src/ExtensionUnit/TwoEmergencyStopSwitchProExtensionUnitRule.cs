using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;

namespace Cyravex.SelectionTool.Business.Rules.ExtensionUnit;

/// <summary>
/// Diese Rule überprüft, ob die Erweiterungseinheit mit max. zwei Notbedieneinheiten konfiguriert wurde.
/// </summary>
public class TwoEmergencyStopSwitchProExtensionUnitRule : BaseTwoEmergencyStopSwitchProExtensionUnitRule
{
    /// <summary>
    /// A maximum of 2 emergency stop units is allowed per extension unit.
    /// </summary>
    protected override int MaxEmergencyStopSwitchesCount => 2;

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When() )
        {
            return false;
        }
        
        // The limit applies only to ExtensionUnit devices.
        return IterateDevices(d => "ExtensionUnit" == d.DeviceTypeId);
    }
}
