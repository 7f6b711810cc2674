/*
 * Sets up the energy-transformer selector. The constructor fixes four triggered actions and one
 * article action, and CreateRootGraph builds a root with a single "Page" composition holding every
 * option. The Clear overrides give each option its starting value. StructureHelper and the
 * triggered actions look up options by these option names and by "Page", so a rename here must be
 * repeated there. The PrimaryCurrent upper bound is read from the catalogue each time a graph is
 * created.
 */
using System.Globalization;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.Core.ArticleActions;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.Core.TriggeredActions;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.ServiceLocation;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Math = System.Math;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.Core;

public class EnergyTransformerSelectorFactory : ModelInitializer, IUserSelectionConfiguratorFactory
{
  public EnergyTransformerSelectorFactory(string energyTransformerType, string articleMlfb)
  {
    // Only PopulateRootModel and EnergyTransformerSiplusBu receive the constructor arguments;
    // DisableEnergyTransformer and FilterEnergyTransformerMlfbs read everything they need from the
    // graph.
    TriggeredActions = GetTriggeredActions(energyTransformerType, articleMlfb);
    ArticleActions = GetArticleActions();
  }

  public IEnumerable<IArticleAction> ArticleActions { get; }

  public IModelInitializer ModelInitializer => this;

  public IEnumerable<ITriggeredAction> TriggeredActions { get; }

  public IGraph CreateRootGraph()
  {
    IGraph graph = new GraphFactory().CreateGraph();
    graph.RaiseAggregatesObjectChanged = true;

    var root = UserSelectionConfiguratorCompositionHelper.AddRoot(graph, "EnergyTransformerSelector");

    var pageSettings = UserSelectionConfiguratorCompositionHelper.AddComposition(graph, "Page", root);

    UserSelectionConfiguratorCompositionHelper.AddOptionString(graph, "BaseUnit", pageSettings, this);
    UserSelectionConfiguratorCompositionHelper.AddOptionString(graph, "EnergyTransformerEnable", pageSettings, this);
    // Caps the range at the largest primary current in the catalogue group, so the user cannot
    // enter more than any device offers.
    UserSelectionConfiguratorCompositionHelper.AddOptionInt(graph, "PrimaryCurrent", pageSettings, this, 1,
      GetMaxPrimaryCurrent());
    UserSelectionConfiguratorCompositionHelper.AddOptionString(graph, "SecondaryCurrent", pageSettings, this);
    UserSelectionConfiguratorCompositionHelper.AddOptionString(graph, "ConnectionType", pageSettings, this);
    // This 1..100 range matches the cable-length check in EnergyTransformerCalculator, which
    // throws outside it.
    UserSelectionConfiguratorCompositionHelper.AddOptionInt(graph, "CableLength", pageSettings, this, 1, 100);
    UserSelectionConfiguratorCompositionHelper.AddOptionString(graph, "MeasurementAccuracy", pageSettings, this);
    UserSelectionConfiguratorCompositionHelper.AddOptionString(graph, "SecondaryCableDiameter", pageSettings, this);
    UserSelectionConfiguratorCompositionHelper.AddOptionString(graph, "PrimaryCableDiameter", pageSettings, this);
    UserSelectionConfiguratorCompositionHelper.AddOptionString(graph, "EnergyTransformerMlfb", pageSettings, this);

    return graph;
  }

  private static IEnumerable<IArticleAction> GetArticleActions()
  {
    yield return new EnergyTransformerArticleAction();
  }

  /// <summary>
  /// Resets to the lower bound, so PrimaryCurrent and CableLength both start at 1.
  /// </summary>
  protected override void ClearOptionalInt(UserSelectionConfiguratorOptionalInt option) =>
    option.Value = option.MinValue;

  protected override void ClearOptionalString(UserSelectionConfiguratorOptionalString option)
  {
    switch (option.Name)
    {
      case "EnergyTransformerEnable":
        option.Value = "EnergyTransformerSelector.EnergyTransformerEnable.Yes";
        break;
      case "SecondaryCurrent":
        option.Value = "EnergyTransformerSelector.SecondaryCurrent.NoMatter";
        break;
      case "ConnectionType":
        option.Value = "EnergyTransformerSelector.ConnectionType.ThreePhase";
        break;
      case "MeasurementAccuracy":
        // Invariant culture keeps '.' as the decimal separator, which FilterEnergyTransformerMlfbs
        // relies on when it parses these strings back.
        option.Value = 3.ToString(CultureInfo.InvariantCulture);
        break;
      case "SecondaryCableDiameter":
        option.Value = 1.5.ToString(CultureInfo.InvariantCulture);
        break;
      case "PrimaryCableDiameter":
        option.Value = 17.5.ToString(CultureInfo.InvariantCulture);
        break;
      default:
        // BaseUnit and EnergyTransformerMlfb have no default and are left empty.
        option.ClearValue();
        break;
    }
  }

  public override int GetDefaultElementCount() => 1;

  private static int GetMaxPrimaryCurrent()
  {
    var productService = ServiceLocator.Current.GetInstance<IProductService>();
    var allTransformerMlfbsForMaxPrimaryCurrent = productService
      .GetArticleGroupMembers("ET200_SP", EditionsFilterMode.Use, "EnergyTransformer")
      .Select(mlfb => EnergyTransformerCalculator.GetDoubleProperty(productService, mlfb,
        "EnergyTransformerPrimaryCurrent"))
      .Where(value => value is not null).ToList();

    // If no catalogue transformer has a primary current, the upper bound falls back to 100.
    if (!allTransformerMlfbsForMaxPrimaryCurrent.Any())
      return 100;

    // Rounds the largest value to a whole number; for example, 99.6 becomes 100.
    return (int)Math.Round(allTransformerMlfbsForMaxPrimaryCurrent
      .Max(value => value!.Value), 0);
  }

  private static IEnumerable<ITriggeredAction> GetTriggeredActions(string energyTransformerType, string articleMlfb)
  {
    // FilterEnergyTransformerMlfbs and DisableEnergyTransformer both react to
    // EnergyTransformerEnable.
    yield return new PopulateRootModel(energyTransformerType, articleMlfb);
    yield return new DisableEnergyTransformer();
    yield return new FilterEnergyTransformerMlfbs();
    yield return new EnergyTransformerSiplusBu(articleMlfb);
  }

  public override void InitializeListElement(IGraph model, UserSelectionConfiguratorList list,
    UserSelectionConfiguratorListElement element)
  {
    // Throws on every call; CreateRootGraph adds no lists for it to fill.
    throw new UserSelectorAccessoryChooserException();
  }
}
