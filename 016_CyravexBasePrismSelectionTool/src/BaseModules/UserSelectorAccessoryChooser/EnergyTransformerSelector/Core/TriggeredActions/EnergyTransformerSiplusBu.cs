/*
 * Narrows the BaseUnit choices, whenever BaseUnit changes, to suit the article given at
 * construction. Articles outside the Siplus group get only non-Siplus base units. Siplus articles
 * with a truthy SiplusExtremeRail property get units carrying
 * EN50155EnvironmentalTemperatureClass. All other Siplus articles get Siplus units without that
 * property.
 */
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.Core.TriggeredActions;

internal sealed class EnergyTransformerSiplusBu : TriggeredActionBase
{
  private readonly string _articleMlfb;

  public EnergyTransformerSiplusBu(string articleMlfb) => _articleMlfb = articleMlfb;

  protected override bool IsPrefered(string id) => false;

  public override IEnumerable<string> Triggers
  {
    get
    {
      yield return "BaseUnit";
    }
  }

  public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
  {
    var productService = ServiceLocator.Current.GetInstance<IProductService>();
    var baseUnit = StructureHelper.GetStringOnPage(model, "Page", "BaseUnit");

    var isSiplus = productService.IsMemberOfArticleGroup(_articleMlfb, "Siplus");

    var notSiplusValues = baseUnit.AvailableValues.Where(p => !productService.IsMemberOfArticleGroup(p, "Siplus"))
      .ToList();
    var isExtreme = productService.GetArticlePropertyValue(_articleMlfb, "SiplusExtremeRail").IsTruthy();

    var hasTemperatureClass = baseUnit.AvailableValues
      .Where(p => productService.HasProperty(p, "EN50155EnvironmentalTemperatureClass")).ToList();
    // Siplus members minus those that have a temperature class. Note that hasTemperatureClass
    // itself is not restricted to Siplus members.
    var notExtremeValues = baseUnit.AvailableValues.Where(p => productService.IsMemberOfArticleGroup(p, "Siplus"))
      .Except(hasTemperatureClass).ToList();

    if (isSiplus)
    {
      if (isExtreme)
      {
        SetAvailableValues(baseUnit, hasTemperatureClass);
      }
      else
      {
        SetAvailableValues(baseUnit, notExtremeValues);
        // Only this branch moves the current value into the new set, choosing the first allowed
        // unit.
        if (!notExtremeValues.Contains(baseUnit.Value))
          baseUnit.Value = notExtremeValues.First();
      }
    }
    else
    {
      SetAvailableValues(baseUnit, notSiplusValues);
    }
  }
}
