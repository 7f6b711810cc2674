/*
 * Warns for each configurator device whose IsDtCompleted property does not read as true, and names
 * the device in the violation.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.DalrilinAct;

/// <summary>
/// Übergeordnete Regel, die überprüft, ob die Konfiguration des Geräts abgeschlossen wurde.
/// </summary>
public class DalrilinActConfiguredCorrectlyRule : PureBaseDeviceRule
{
  /// <inheritdoc />
  public DalrilinActConfiguredCorrectlyRule()
  {
    RuleType = "Warning";
  }


  protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
  {
    Device? device = GetDevice(deviceGraph);

    // nicht definiert -> nichts zu tun
    if (null == device)
    {
      return;
    }

    // The flag starts as false, so a missing property, a value of another type or an unparseable
    // string all count as unfinished.
    bool dtConfigFinished = false;
    var dtSetup = device.GetProperty("IsDtCompleted");
    if (dtSetup is string)
    {
      // bool.TryParse ignores case, so "True" and "true" both pass. A failed parse, such as "yes",
      // leaves the flag false.
      bool.TryParse(dtSetup as string, out dtConfigFinished);
    }
    else if (dtSetup is bool)
    {
      dtConfigFinished = (bool)dtSetup;

    }
    if (!dtConfigFinished)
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

    return IterateDevices(d => "DalrilinActConfigurator" == d.DeviceTypeId);
  }
}
