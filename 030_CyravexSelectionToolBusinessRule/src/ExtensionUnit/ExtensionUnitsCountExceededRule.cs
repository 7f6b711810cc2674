using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;

namespace Cyravex.SelectionTool.Business.Rules.ExtensionUnit;

/// <summary>
/// Diese Rule initiiert, dass eine Fehlermeldung angezeigt wird, wenn die maximal erlaubte Anzahl von Erweiterungsmodulen überschritten wurde.
/// </summary>
public class ExtensionUnitsCountExceededRule : BaseRackCountExceededRule
{
    /// <summary>
    /// At most 2 racks are allowed per extension unit before the error is raised.
    /// </summary>
    protected override int MaxRackCount => 2;

    /// <inheritdoc />
    public ExtensionUnitsCountExceededRule() => RuleType = "Error";

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When() )
        {
            return false;
        }
        
        // The rack limit check is confined to ExtensionUnit devices.
        return IterateDevices(d => "ExtensionUnit" == d.DeviceTypeId);
    }
}
