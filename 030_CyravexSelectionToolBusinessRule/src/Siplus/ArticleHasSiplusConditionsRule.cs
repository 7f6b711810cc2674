using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Siplus.Helper;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.Siplus;

/// <summary>
/// <para>For a given siplus device, this rule checks if the properties SiplusExtremeRail, InstallationHeight
/// and the devices connected to the siplus device are allowed to be selected together
/// </para>
/// <para>If the properties and associated devices are not allowed, then a rule violation is added</para>
/// </summary>
public class ArticleHasSiplusConditionsRule: BaseDeviceRule
{
    /// <summary>
    /// Constructor, set the rule type
    /// </summary>
    public ArticleHasSiplusConditionsRule()
    {
        RuleType = Rule.RuleTypes.Error;
    }

    /// <summary>
    /// Check if the selected siplus device is a valid config.
    /// The ruleType is set as 'Error', leading to the rulecheck skipping any further rules on error found, if this rule is violated. No calculation will be triggered!
    /// </summary>
    /// <param name="deviceGraph">the selected siplus device</param>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        // GetDevice can return null here; the rule then adds nothing and leaves the facts in
        // place.
        Device? device = GetDevice(deviceGraph);
        if(null == device)
        {
            return;
        }
        // Devices not ordered from the Siplus catalog skip both checks, so no violation can come
        // from them.
        if (!SiplusRuleHelper.CheckSiplusOption(device))
        {
            return;
        }

        // The rail check runs first and returns after its violation, so one device gets at most
        // one violation per pass.
        if (!SiplusRuleHelper.CheckSiplusExtremeRail(device, ProductService, deviceGraph, out var notSupportedArticle))
        {
            SendViolation(deviceGraph, device, "SiplusExtremeRail", notSupportedArticle);
            return;
        }

        if (!SiplusRuleHelper.CheckInstallationHeightLimit(device, ProductService, deviceGraph, out notSupportedArticle))
        {
            SendViolation(deviceGraph, device, "InstallationHeight", notSupportedArticle);
        }
    }

    private void SendViolation(ISolutionGraph deviceGraph, Device device, string typeViolation, Article notSupportedArticle)
    {
        // The involved objects are the failing module and the localized text of the property name,
        // in that order.
        ConstraintViolations.Add(new Rule.RuleConstraintViolation(device, this)
        {
            InvolvedObjects = new object?[] {notSupportedArticle, TextProvider.GetText(typeViolation)}
        });
        // Retracting the device and its graph keeps later rules in the same pass from matching
        // this configuration again.
        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
    }

    /// <summary>
    /// Matches when base rule is valid and a controller or IO system device is in the solution
    /// </summary>
    /// <returns>true if base rule is ok and a controller or IO system device is present</returns>
    public override bool When()
    {
        // The union is built on each call; only controller and IO system devices reach
        // OnDeviceSelected.
        return base.When() &&
               IterateDevices(d => DeviceTypes.Controller.All.Union(DeviceTypes.IoSystems.All).Contains(d.DeviceTypeId));
    }

}
