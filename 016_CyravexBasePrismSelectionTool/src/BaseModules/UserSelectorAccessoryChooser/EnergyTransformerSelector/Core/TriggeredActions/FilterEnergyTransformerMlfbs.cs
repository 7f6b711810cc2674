/*
 * Recomputes the EnergyTransformerMlfb choices whenever the enable option or any selector input
 * changes. Each transformer in the catalogue group is tested by
 * EnergyTransformerCalculator.IsEnergyTransformerAllowed, using the page's values converted to
 * numbers. The MLFBs that pass become the option's available values. Exceptions from the
 * calculator, for example for a cable diameter outside its table, propagate out of Execute.
 */
using Cyravex.Business;
using System.Globalization;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.Core.TriggeredActions;

internal class FilterEnergyTransformerMlfbs : TriggeredActionBase
{
  public override IEnumerable<string> Triggers
  {
    get
    {
      yield return "EnergyTransformerEnable";
      yield return "PrimaryCurrent";
      yield return "SecondaryCurrent";
      yield return "ConnectionType";
      yield return "CableLength";
      yield return "MeasurementAccuracy";
      yield return "SecondaryCableDiameter";
      yield return "PrimaryCableDiameter";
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

    // Stays empty when the selector is disabled, so the MLFB option then offers no values.
    var availableEtMlfbs = new List<string>();
    var enableTransformer = enableOption.HasValue &&
                            enableOption.Value == "EnergyTransformerSelector.EnergyTransformerEnable.Yes";

    if (enableTransformer)
    {
      var productService = ServiceLocator.Current.GetInstance<IProductService>();

      var allTransformerMlfbs = productService.GetArticleGroupMembers("ET200_SP", EditionsFilterMode.Use, "EnergyTransformer");

      foreach(var mlfb in allTransformerMlfbs)
      {
        // The secondary cable diameter goes through double.Parse, which throws on unparsable text.
        // Accuracy and primary diameter go through ParseDouble, which returns 0 instead.
        if (EnergyTransformerCalculator.IsEnergyTransformerAllowed(mlfb, primaryCurrent.Value, MapSecondaryCurrent(secondaryCurrent.Value),
          connectionType.Value, cableLength.Value, ParseDouble(measurementAccuracy.Value),
          double.Parse(secondaryCableDiameter.Value, CultureInfo.InvariantCulture), ParseDouble(primaryCableDiameter.Value)))
        {
          availableEtMlfbs.Add(mlfb);
        }
      }
    }

    SetAvailableValuesAndTrySelectValue(articleMlfb, availableEtMlfbs);
  }

  protected override bool IsPrefered(string id) => false;

  /// <summary>
  /// NoMatter maps to null, which makes the calculator skip the secondary-current check; any other
  /// unlisted value throws.
  /// </summary>
  private static double? MapSecondaryCurrent(string secondaryCurrent) =>
    secondaryCurrent switch
    {
      "EnergyTransformerSelector.SecondaryCurrent.NoMatter" => null,
      "EnergyTransformerSelector.SecondaryCurrent.1" => 1,
      "EnergyTransformerSelector.SecondaryCurrent.5" => 5,
      _ => throw new UserSelectorAccessoryChooserException("unknown secondaryCurrent")
    };

  private double ParseDouble(string stringValue)
  {
    // The TryParse result is ignored; on failure the out value is 0, so "abc" becomes 0. Invariant
    // culture matches the way the factory writes these defaults.
    double.TryParse(stringValue, NumberStyles.Any, CultureInfo.InvariantCulture, out var result);

    return result;
  }
}
