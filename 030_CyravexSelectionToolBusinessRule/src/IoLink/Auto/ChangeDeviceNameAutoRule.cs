/*
 * Renames each IoLink device using the order number of the first article in its plugged racks and
 * its port count, then rebuilds the device's sub-graph. When picks devices by type,
 * OnDeviceSelected renames one device, and Then marks the rule done for the completion rule.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoLink;

namespace Cyravex.SelectionTool.Business.Rules.IoLink.Auto;

public class ChangeDeviceNameAutoRule : BaseDeviceAutoRule
{
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        Article? firstArticle = device.GetArticlesAllPluggedInRacks<Article>(deviceGraph).FirstOrDefault();
        var portCount = IoLinkCommandAndRuleHelper.GetIoLinkDevicePortNumber(device, SolutionGraph);
        // A negative port count skips the device, while zero is still used.
        if (0 > portCount)
            return;

        // With no article, the name is built from an empty string. The port number passed is one
        // more than the count, so a count of 3 passes 4.
        string name = IoLinkCommandAndRuleHelper.CreateProperDeviceName(firstArticle == null ? string.Empty : firstArticle.Mlfb, portCount + 1, ProductService, TextProvider);

        // A case-insensitive match leaves the device alone, so the sub-graph is only rebuilt when
        // the name really changes.
        if (device.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
        {
            return;
        }

        device.Name = name;
        RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
    }

    public override void Then()
    {
        base.Then();
        MarkAsDone<ChangeDeviceNameAutoRule>();
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        return IterateDevices(d => "IoLink" == d.DeviceTypeId); ;
    }
}
