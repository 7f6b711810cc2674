/*
 * Reports a warning violation naming the device for each device whose type is in the Dalrilin
 * device list and that has no ordered articles. A device with at least one ordered article gets a
 * conformity instead.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Dalrilin;

/// <summary>
/// Übergeordnete Regel, die überprüft, ob Gerätemlfbs ausgewählt wurden.
/// </summary>
public class DeviceNotConfiguredRule : PureBaseDeviceRule
{
  /// <inheritdoc />
  public DeviceNotConfiguredRule()
  {
    RuleType = "Warning";
  }

  protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
  {
    Device device = GetDevice(deviceGraph);

    var articles = device.GetArticlesAllWithOrderOnly<Article>(deviceGraph);

    // sind Artikel vorhanden?
    if (articles.Any())
    {
      Conformities.Add(new RuleConformity() { Object = device, Rule = this });
    }
    else
    {
      ConstraintViolations.Add(
        new RuleConstraintViolation()
        {
          Object = device,
          Rule = this,
          InvolvedObjects = new object[] { device.Name }
        });
    }
  }

  /// <inheritdoc />
  public override bool When()
  {
    if (!base.When())
    {
      return false;
    }

    // The done mark is set on every call that passes the base check, before IterateDevices runs
    // and whether or not any device matches.
    MarkAsDone<DeviceNotConfiguredRule>();

    return IterateDevices(d => DeviceTypes.Dalrilin.All.Contains(d.DeviceTypeId));
  }
}
