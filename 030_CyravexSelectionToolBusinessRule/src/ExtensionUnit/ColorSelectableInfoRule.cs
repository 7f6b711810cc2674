using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;

namespace Cyravex.SelectionTool.Business.Rules.ExtensionUnit;

/// <summary>
/// Diese Rule initiiert, dass die Farbauswahl eingeblendet wird.
/// </summary>
public class ColorSelectableInfoRule : BaseColorSelectableInfoRule
{
    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When() )
        {
            return false;
        }

        // Only ExtensionUnit devices show the colour selection.
        return IterateDevices(d => "ExtensionUnit" == d.DeviceTypeId);
    }
}
