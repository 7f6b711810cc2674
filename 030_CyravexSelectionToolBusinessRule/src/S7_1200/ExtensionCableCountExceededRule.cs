/*
 * Reports an S7_1200 device that holds more than one accessory with the checked article number.
 * Only accessories the graph returns for this device are counted.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S7_1200;

public class ExtensionCableCountExceededRule : BaseDeviceRuleS71200
{
    public ExtensionCableCountExceededRule()
    {
        RuleType = "Error";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }
        var articles = deviceGraph.GetArticles(device).Where(item => item is Accessory);
        var cablesCount = 0;
        foreach (var article in articles)
        {
            if (article.Mlfb != "6ES7290-6AA30-0XA0")
            {
                continue;
            }
            cablesCount++;
            // The first match is allowed. The second adds the violation, retracts the device and
            // graph, and breaks, so a third or later cable adds nothing more.
            if (cablesCount <= 1)
            {
                continue;
            }
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
            FactLocator.Retract(device);
            FactLocator.Retract(deviceGraph);
            break;
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => d.DeviceTypeId == "S7_1200");
    }
}
