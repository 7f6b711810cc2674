using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Common
{
  internal static class SelectiveHedging
  {
    /// <summary>
    /// Counts the consumers that are not assigned to a selective hedged branch
    /// and whose option "Current Consumption" is set and lower than or equal to 10A.
    /// </summary>
    /// <returns>The number of such consumers.</returns>
    public static int CountNotSelectiveHedgedConsumers(IGraph model)
    {
      // Only consumers assigned to a supply are examined.
      IEnumerable<UserSelectionConfiguratorListElement> consumers = StructureHelper.GetAllAssignToPsuConsumers(model);
      int countInsufficientSelectiveBranches = 0;
      // This sum is accumulated but not part of the result.
      double summerInsufficientSelectiveBranches = 0;

      foreach (UserSelectionConfiguratorListElement element in consumers)
      {
        UserSelectionConfiguratorOptionalString selectiveHedgingOption = StructureHelper.GetSelectiveHedgingAssignmentOption(model, element);

        // Missing options and consumers that already name a selective branch are skipped; only an
        // unset or empty assignment is counted.
        if (selectiveHedgingOption == null || (selectiveHedgingOption.HasValue && !string.IsNullOrEmpty(selectiveHedgingOption.Value)))
        {
          continue;
        }

        UserSelectionConfiguratorOptionalDouble currentConsumptionOption = StructureHelper.GetCurrentConsumptionOption(model, element);

        // Consumers with no current value, or above 10, are skipped; for example 10 is counted
        // while 10.5 is not.
        if (null == currentConsumptionOption || HasMaxAllowedSelectivityCurrentConsumption(currentConsumptionOption))
        {
          continue;
        }

        summerInsufficientSelectiveBranches += currentConsumptionOption.Value;
        countInsufficientSelectiveBranches++;
      }

      return countInsufficientSelectiveBranches;
    }

    /// <summary>
    /// Checks if the current consumption of a selective hedged branch is not set or greater than 10A. 
    /// </summary>
    /// <param name="currentConsumptionOption">the user selection option for the current consumption.</param>
    /// <returns>Indicates if the current consumption is not set or greater than 10A.</returns>
    public static bool HasMaxAllowedSelectivityCurrentConsumption(this UserSelectionConfiguratorOptionalDouble currentConsumptionOption)
    {
      // An absent or unset value is treated like an excess, so such consumers are never counted.
      if (null == currentConsumptionOption || !currentConsumptionOption.HasValue)
      {
        return true;
      }

      return currentConsumptionOption.Value > 10;
    }
  }
}
