using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Base;

/// <summary>
/// REGEL: ET200SP-Gerät-Rule-13: V2020.05.19
/// Prüft, ob im Gerät (Alle Module inkl. BaseUnits, etc.) Objekte nicht angeschlossen sind.
/// </summary>
public class BaseUnpluggedModulesInDeviceRule : BaseDeviceRule
{
    public BaseUnpluggedModulesInDeviceRule()
    {
        RuleType = RuleTypes.Warning;
    }

    protected override void OnDeviceSelected(Device device)
    {
        // A single unplugged module is enough for one warning for the whole device.
        if (device.GetArticlesUnplugged<Module>(SolutionGraph).Any())
        {
            ConstraintViolations.Add(new RuleConstraintViolation(device, this));
        }
    }
}
