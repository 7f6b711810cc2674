/*
 * Handles unmet-prerequisite messages by adding the required software Mlfb to the device. It
 * returns the device's result, or false when the Mlfb or the device is missing.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.Rules.Rectifiers;

internal sealed class PrerequisitesNotFulfilledRectifier : IRectifier
{
    private readonly IProductService _productService;

    public PrerequisitesNotFulfilledRectifier(IProductService productService)
        => _productService = productService;

    public string MessageId => Investigators.PrerequisitesNotFulfilledInvestigator.Id;

    public bool Correct(IMessage message, ISolutionGraph graph)
    {
        var device = (ISinumerikDevice?)message.AssociatedObject;
        // The first involved object is an Article, so the first string found is the raw
        // requirement Mlfb placed second by the investigator.
        var prereqMlfb = (string?)message.InvolvedObjects.FirstOrDefault(o => o is string);

        // Null, empty or whitespace Mlfbs are rejected before the device is touched.
        if (string.IsNullOrWhiteSpace(prereqMlfb))
        {
            return false;
        }

        if (device is null)
        {
            return false;
        }

        return device.AddPrerequisiteSoftware(prereqMlfb);
    }
}
