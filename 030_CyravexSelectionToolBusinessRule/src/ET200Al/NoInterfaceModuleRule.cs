using Model = Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Rule;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200Al;

/// <summary>
/// Each device needs an interface module and to produce an error that notifies the user
/// when there's no interface module, a rule is needed that checks this property whether an 
/// interface module has been set.
/// </summary>
public class NoInterfaceModuleRule : BaseDeviceRuleEt200Al
{
    #region Constructor

    /// <summary>
    /// Reported as a warning, so a device without an interface module is flagged but not blocked.
    /// </summary>
    public NoInterfaceModuleRule()
    {
        RuleType = "Warning";
    }

    #endregion

    #region Protected Methods

    protected override void OnDeviceSelected(Model.ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        if (device == null)
            return;

        var articles = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", deviceGraph, ProductService);

        // A null result and an empty result both count as "no interface module".
        if (null == articles || !articles.Any())
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });
        }
    }
    public override bool When()
    {
        if (!base.When())
            return false;

        return IterateDevices(d => "ET200_AL" == d.DeviceTypeId);
    }

    #endregion
}
