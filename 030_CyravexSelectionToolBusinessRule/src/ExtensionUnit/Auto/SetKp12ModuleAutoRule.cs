using Cyravex.SelectionTool.Business.Rules.Base.ControlElements.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ExtensionUnit.Auto;

/// <summary>
/// Diese Rule setzt bei Erweiterungseinheiten das KP12-Modul, sobald die Rack-Informationen gesetzt wurden.
/// </summary>
public class SetKp12ModuleAutoRule : BaseSetKp12ModuleAutoRule
{
    /// <inheritdoc />
    public override void Then()
    {
        base.Then();
        MarkAsDone<SetKp12ModuleAutoRule>();
    }

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        
        // Waits for the rack-info flag, so the KP12 module is set only after the slots exist.
        if (!IsDone<ComfortPanelPro.Auto.SetRackInfosAutoRule>())
        {
            return false;
        }

        IterateDevices(d => "ExtensionUnit" == d.DeviceTypeId);
        return true;
    }
}
