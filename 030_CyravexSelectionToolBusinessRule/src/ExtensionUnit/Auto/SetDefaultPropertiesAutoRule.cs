using Cyravex.SelectionTool.Business.Rules.Base.ControlElements.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ExtensionUnit.Auto;

/// <summary>
/// Diese Rule setzt die Defaultwerte der Eigenschaften von Erweiterungseinheiten.
/// </summary>
public class SetDefaultPropertiesAutoRule : BaseSetDefaultPropertiesAutoRule
{
    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When() )
        {
            return false;
        }

        // Marked done before iterating, so the flag does not depend on any ExtensionUnit being
        // present.
        MarkAsDone<SetDefaultPropertiesAutoRule>();
        IterateDevices(d => "ExtensionUnit" == d.DeviceTypeId);
        return true;
    }
}
