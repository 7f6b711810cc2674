/*
 * Applies the shared rack-length rule to ET200_MP devices only and marks it done after its Then
 * runs.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto;

public class MustChangedRackLengthAutoRule : BaseMustChangedRackLengthAutoRule
{
    public override void Then()
    {
        base.Then();
        MarkAsDone<MustChangedRackLengthAutoRule>();
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
    }
}
