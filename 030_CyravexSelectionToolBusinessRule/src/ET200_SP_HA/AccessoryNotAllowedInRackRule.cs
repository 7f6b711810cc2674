using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA;

/// <summary>
/// Diese Rule überprüft bei der Kompaktstation ET200 SP HA, ob im Gestell Zubehöre verwendet werden, die dort nicht zulässig sind.
/// </summary>
public class AccessoryNotAllowedInRackRule : BaseDeviceRuleEt200SpHa
{
    /// <inheritdoc />
    public AccessoryNotAllowedInRackRule()
    {
        RuleType = "Error";
    }

    /// <inheritdoc />
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        // ToList takes a snapshot of the racks before the slots are looped over.
        foreach (var rack in device.GetArticlesUnplugged<Rack>(SolutionGraph).ToList())
        {
            foreach (var slot in rack.GetSlots(SolutionGraph))
            {
                // One violation is added for each slot with a disallowed accessory, so a device
                // can report several.
                if (GetAccessory(slot) != null)
                {
                    var constraintViolation = new RuleConstraintViolation
                    {
                        Object = device,
                        Rule = this,
                        InvolvedObjects = new object[] {device.Name}
                    };

                    ConstraintViolations.Add(constraintViolation);
                }
            }
        }
    }

    /// <summary>
    /// Überprüft, ob es sich um ein Zubehör handelt, welches nicht, im Rack zugelässig ist.
    /// </summary>
    private Article GetAccessory(Slot slot)
    {
        // Only the first disallowed article in a slot is reported.
        return slot.GetArticlesAll(SolutionGraph).FirstOrDefault(IsAccessoryNotAllowedInRack);
    }

    /// <summary>
    /// Überprüft, ob das Zubehör nicht an der entsprechenden Slot verwendet werden darf.
    /// </summary>
    private bool IsAccessoryNotAllowedInRack(Article article)
    {
        // An accessory is disallowed unless it is a bus adapter, a fan, an additional mounting
        // part, or this one exempt order number.
        return IsMemberOfArticleGroup(article, "Accessory") &&
               !IsMemberOfArticleGroup(article, "BusAdapter") &&
               false == IsMemberOfArticleGroup(article, "Fan") &&
               !IsMemberOfArticleGroup(article, "AdditionalMounting") &&
               article.Mlfb != "3RK1908-1AA00-0BP0";
    }

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // Only ET200_SP_HA devices are checked.
        return IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");
    }
}
