/*
 * Limits the shared empty-base-unit-before-motorstarter-load-group rule to ET200_SP devices by
 * adding a device-type filter after the base When.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Attributes;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP;

/// <inheritdoc />
[SlotDependency]
public class EmptyBaseUnitBeforeMotorstarterLoadGroupRule : BaseEmptyBaseUnitBeforeMotorstarterLoadGroupRule
{
    /// <inheritdoc />
    public override bool When()
    {
        return base.When() && this.IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
    }
}
