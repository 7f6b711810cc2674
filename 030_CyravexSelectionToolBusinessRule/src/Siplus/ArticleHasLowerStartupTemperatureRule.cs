using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Rule;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.Siplus;

/// <summary>
/// Info, wenn ein Baugruppen-Startup-Temperatur niedriger ist, als die vom Anwender angefragte
/// </summary>
public class ArticleHasLowerStartupTemperatureRule : BaseDeviceRule
{
  /// <inheritdoc />
  public ArticleHasLowerStartupTemperatureRule()
  {
    RuleType = "Info";
  }


  protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
  {
    Device? device = GetDevice(deviceGraph);

    // nicht definiert -> nichts zu tun
    if (null == device)
    {
      return;
    }

    // Devices without a "TemperatureMin" string are not checked.
    var temperatureMin = device.GetProperty("TemperatureMin") as string;
    if (string.IsNullOrEmpty(temperatureMin))
    {
      return;
    }

    var modules = device.GetArticlesPluggedInRacks<Module>(deviceGraph);
    foreach (var module in modules)
    {
      var value = ProductService.GetArticlePropertyValue(module.Mlfb, "TemperatureStartUp");
      if (value.IsNull)
      {
        continue;
      }

      // Builds the requested minimum in the unit of the module's value, so the comparison needs no unit
      // conversion. A violation is reported for every module whose start-up value is above the
      // requested minimum.
      var limit = ValueWithUnit.Create(temperatureMin, value.Unit, null);
      if (limit < value)
      {
        ConstraintViolations.Add(
          new RuleConstraintViolation(device, this)
          {
            InvolvedObjects = new object[] { module, value.AsString()! }
          });
      }
    }
  }

  /// <inheritdoc />
  public override bool When()
  {
    if (!base.When())
    {
      return false;
    }

    // Applies to the device types of both controllers and IO systems.
    IEnumerable<string> deviceTypesForRule =
      DeviceTypes.Controller.All.Union(DeviceTypes.IoSystems.All);
    return IterateDevices(d => deviceTypesForRule.Contains(d.DeviceTypeId));
  }
}
