using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.DALRILIN_3RB2;

/// <summary>
/// Prüft, ob Montageplatzhalter mit falschem Steckplatz auf einem Rack eingesteckt sind.<para/>
/// </summary>
public class ModuleInWrongSlotRule : BaseDeviceRule
{
  #region Construction

  /// <summary>
  /// Erzeugt eine neue Fehler Regel vom Typ <see cref="ModuleInWrongSlotRule" />.
  /// </summary>
  public ModuleInWrongSlotRule() : base()
  {
    RuleType = "Error";
  }

  #endregion

  #region Methods

  /// <summary>
  /// Despite its name, returns true when the module sits in the wrong slot, so the caller reports
  /// it when this returns true. wrongSlot always receives the incoming slot, which can be null.
  /// </summary>
  private bool HasModuleRightSlotPosition(Module module, out Slot? wrongSlot, ISolutionGraph deviceGraph)
  {
    if (null == module)
    {
      throw new Rule.RuleException(this, "module is null.");
    }

    if (deviceGraph is null)
    {
      throw new Rule.RuleException(this, "solution graph is null.");
    }

    wrongSlot = module.GetSlotIncoming(deviceGraph);

    if (true == ProductService.IsMemberOfArticleGroup(module.Mlfb, "EvaluationUnit"))
    {
      //auch Prüfung auf falschen Steckplatz wenn eine EvaluationUnit gesteckt wird
      return (!ProductService.IsMemberOfArticleGroup(module.Mlfb, "CurrentTransformer") && ("IM" != wrongSlot?.Name));
    }
    else
    {
      // Every other module is expected in slot "GG". A null slot also counts as wrong here.
      return ("GG" != wrongSlot?.Name);
    }
  }

  protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
  {
    var device = GetDevice(deviceGraph);
    if (null == device)
    {
      return;
    }

    // Only modules plugged into racks are checked.
    foreach (var module in device.GetArticlesPluggedInRacks<Module>(deviceGraph))
    {
      if (HasModuleRightSlotPosition(module, out var wrongSlot, deviceGraph))
      {
        // Reporting stops at the first wrong module. Retracting the device and its graph takes
        // them out of the facts, and MarkAsDone is then skipped.
        ConstraintViolations.Add(new Rule.RuleConstraintViolation()
          { Object = device, Rule = this, InvolvedObjects = new object[] { wrongSlot?.Name } });
        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
        return;
      }
    }

    MarkAsDone<ModuleInWrongSlotRule>();
  }

  /// <inheritdoc />
  public override bool When()
  {
    if (!base.When())
    {
      return false;
    }

    return IterateDevices(d => "DALRILIN_3RB2" == d.DeviceTypeId);
  }

  #endregion
}
