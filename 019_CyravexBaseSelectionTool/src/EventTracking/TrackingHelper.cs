/*
 * Builds a selection-option statistics event when a device is created from a filtered catalog.
 * Options come either from a list or from every category of a decision graph. Only spinner,
 * boolean and list options with a non-null value count, keyed by selection type id. With no active
 * option nothing is recorded. Otherwise the event holds the device type id, search term, catalog
 * index and active options, together with the current UI language code.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections.Generic;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.SelectionTool.EventTracking
{
  public static class TrackingHelper
  {
    private static Dictionary<string, string> GetActiveOptions(List<SelectionOption> selectionOptions)
    {
      var orderedSelectionOptions = selectionOptions.Where(selectionOption => GetSelectionOptionValue(selectionOption) != null);
      // ToDictionary throws if two active options share a SelectionTypeId; each option's value is
      // computed again after the filter.
      var activeOptionParams = orderedSelectionOptions.ToDictionary(v => v.SelectionTypeId, k => GetSelectionOptionValue(k));
      return activeOptionParams;
    }

    private static List<SelectionOption> GetActiveOptions(IDecisionGraph decisionGraph)
    {
      // A null decision graph gives a null list, which the list overload treats like an empty one.
      return decisionGraph?.GetSelectionCategories().SelectMany(decisionGraphCategory => decisionGraph.GetSelectionOptions(decisionGraphCategory)).ToList();
    }

    private static string GetSelectionOptionValue(SelectionOption selectionOption)
    {
      // Other option kinds stay null and are left out of the event.
      string value = null;
      if (selectionOption is SpinnerOption)
      {
        value = (selectionOption as SpinnerOption).Value;
      }
      else if (selectionOption is BooleanOption)
      {
        value = (selectionOption as BooleanOption).Value;
      }
      else if (selectionOption is ListOption)
      {
        value = (selectionOption as ListOption).Value;
      }

      return value;
    }

    public static void TrackActiveFiltersOnDeviceCreation(IStatisticsService statisticService, List<SelectionOption> selectionOptions, string deviceTypeId, string newDeviceSearchTerm, int catalogItemIndex)
    {
      if (selectionOptions == null || selectionOptions.Count == 0)
      {
        return;
      }

      var activeOptions = GetActiveOptions(selectionOptions).ToList();
      if (!activeOptions.Any())
      {
        return;
      }

      var localeLanguage = ServiceLocator.Current.GetInstance<ILocaleAppComponent>();
      var parameters = new Dictionary<string, string>();
      parameters.Add("DeviceTypeId", deviceTypeId);
      parameters.Add("Search", newDeviceSearchTerm);
      // The index is sent as text, for example 3 becomes "3".
      parameters.Add("Index", catalogItemIndex.ToString());
      parameters.AddRange(activeOptions, true);

      // The language is the two-letter ISO code of the locale component's current culture, for
      // example "de".
      statisticService.RecordAsync(Business.GlobalConstants.StatisticsEventIds.AddSelectionOptionEvent, parameters, localeLanguage.CurrentCulture.TwoLetterISOLanguageName);
    }

    public static void TrackActiveFiltersOnDeviceCreation(IStatisticsService statisticService, IDecisionGraph decisionGraph, string deviceTypeId, string newDeviceSearchTerm, int catalogItemIndex)
    {
      TrackActiveFiltersOnDeviceCreation(statisticService, GetActiveOptions(decisionGraph), deviceTypeId, newDeviceSearchTerm, catalogItemIndex);
    }
  }
}
