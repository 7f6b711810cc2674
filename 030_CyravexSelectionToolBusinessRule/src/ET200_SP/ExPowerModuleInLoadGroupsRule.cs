/*
 * Reuses the shared Ex power-module load-group check, limited to ET200_SP devices once the base
 * When succeeds.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP;

/// <inheritdoc />
public class ExPowerModuleInLoadGroupsRule : BaseExPowerModuleInLoadGroupsRule
{
    /// <inheritdoc />
    public override bool When()
    {
        return base.When() && this.IterateDevices(d => d.DeviceTypeId == "ET200_SP");
    }
}
