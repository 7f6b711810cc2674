/*
 * Shows or hides every selector input except BaseUnit and the enable option itself whenever
 * EnergyTransformerEnable changes. All eight options follow one flag, so any option added to the
 * page must also be listed here to be hidden with the rest.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.Core.TriggeredActions;

internal class DisableEnergyTransformer : TriggeredActionBase
{
  public override IEnumerable<string> Triggers
  {
    get
    {
      yield return "EnergyTransformerEnable";
    }
  }

  public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
  {
    var enableOption = StructureHelper.GetStringOnPage(model, "Page", "EnergyTransformerEnable");

    var primaryCurrent = StructureHelper.GetIntOnPage(model, "Page", "PrimaryCurrent");
    var secondaryCurrent = StructureHelper.GetStringOnPage(model, "Page", "SecondaryCurrent");
    var connectionType = StructureHelper.GetStringOnPage(model, "Page", "ConnectionType");
    var cableLength = StructureHelper.GetIntOnPage(model, "Page", "CableLength");
    var measurementAccuracy = StructureHelper.GetStringOnPage(model, "Page", "MeasurementAccuracy");
    var secondaryCableDiameter = StructureHelper.GetStringOnPage(model, "Page", "SecondaryCableDiameter");
    var primaryCableDiameter = StructureHelper.GetStringOnPage(model, "Page", "PrimaryCableDiameter");
    var articleMlfb = StructureHelper.GetStringOnPage(model, "Page", "EnergyTransformerMlfb");

    // An unset enable option counts as disabled and hides the inputs. The factory's default is
    // Yes, so the inputs start visible.
    var enableOrDisable = enableOption.HasValue && enableOption.Value == "EnergyTransformerSelector.EnergyTransformerEnable.Yes";

    primaryCurrent.Visible = enableOrDisable;
    secondaryCurrent.Visible = enableOrDisable;
    connectionType.Visible = enableOrDisable;
    cableLength.Visible = enableOrDisable;
    measurementAccuracy.Visible = enableOrDisable;
    secondaryCableDiameter.Visible = enableOrDisable;
    primaryCableDiameter.Visible = enableOrDisable;
    articleMlfb.Visible = enableOrDisable;
  }

  protected override bool IsPrefered(string id) => false;
}
