/*
 * Flags a warning for a selected mobile panel device when one of its ordered, unplugged articles
 * reports zero wireless interfaces and none of the device's ordered accessories belongs to the
 * connection box article group. When selects devices whose type id is the mobile panel type, and
 * OnDeviceSelected adds one constraint violation per failing device.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Shared;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.MobilePanel;

public class NoConnectionBoxRule : BaseDeviceRule
{
    public NoConnectionBoxRule()
    {
        RuleType = "Warning";
    }

    /// <summary>
    /// True only when product data reports a WirelessInterfaceCount of exactly zero, so a panel
    /// with one or more wireless interfaces never triggers the warning.
    /// </summary>
    private bool HasCable(Article panel)
    {
        return ProductService.GetPropertyValueById(panel.Mlfb, "WirelessInterfaceCount", false) ==
               0.As(Unit.Number);
    }

    private bool IsConnectionBox(Accessory accessory)
    {
        return ProductService.IsMemberOfArticleGroup(accessory.Mlfb, "ConnectionBox");
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }

        IEnumerable<Article> articles = device.GetArticlesUnpluggedWithOrderOnly<Article>(deviceGraph, true);
        if (!articles.Any(HasCable))
        {
            return;
        }

        IEnumerable<Accessory> accessories = device.GetArticlesAllWithOrderOnly<Accessory>(deviceGraph);
        if (accessories.Any(IsConnectionBox))
        {
            return;
        }

        var ruleConstraintViolation = new RuleConstraintViolation
        {
            Object = device,
            Rule = this
        };
        ConstraintViolations.Add(ruleConstraintViolation);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => "MobilePanel" == d.DeviceTypeId);
    }
}
