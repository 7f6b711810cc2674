/*
 * Finds options in a graph built by EnergyTransformerSelectorFactory by walking from the root to
 * the named page and then to the named option. The casts are direct, so requesting an option as
 * the wrong kind, such as an int option through GetStringOnPage, throws InvalidCastException.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.EnergyTransformerSelector.Core;

public static class StructureHelper
{
  public static UserSelectionConfiguratorOptionalInt GetIntOnPage(IGraph model, string pageName, string optionName) =>
    (UserSelectionConfiguratorOptionalInt)GetOptionOnPage(model, pageName, optionName);

  private static UserSelectionConfiguratorBusinessObject GetOptionOnPage(IGraph model, string pageName,
    string optionName)
  {
    var page = GetPage(model, pageName);
    return UserSelectionConfiguratorHelper.GetChild(model, page, optionName);
  }

  public static UserSelectionConfiguratorComposition GetPage(IGraph model, string pageName)
  {
    var root = UserSelectionConfiguratorHelper.GetRoot(model);
    return (UserSelectionConfiguratorComposition)UserSelectionConfiguratorHelper.GetChild(model, root, pageName);
  }

  public static UserSelectionConfiguratorOptionalString GetStringOnPage(IGraph model, string pageName,
    string optionName) =>
    (UserSelectionConfiguratorOptionalString)GetOptionOnPage(model, pageName, optionName);
}
