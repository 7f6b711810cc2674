/*
 * Looks up named options in a user-selection graph for the battery selector page that belongs to a
 * selector mode, and reads, writes and clears the selected battery configuration. Each lookup
 * starts at the graph root, takes the page child whose name comes from mode.GetPageName(), and
 * then takes a named option or composition under that page. The option names are fixed strings
 * that must match the names Ups8600BatterySelectorFactory uses when it builds the page. If a name
 * is changed on one side only, the lookups stop matching the graph.
 */
using System;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector
{
    public class StructureHelper
    {
        /// <summary>
        /// The buffer-time, load, temperature, battery-life and sum accessors below each pass the
        /// page name for the mode together with one option name, so the mode alone decides which
        /// page is searched.
        /// </summary>
        public static UserSelectionConfiguratorOptionalInt GetDesiredBufferTimeOption(IGraph model, Psu8600PowerFailureBridgingSelectorMode mode)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, mode.GetPageName(), "BufferTimeInMinutes");
        }

        public static UserSelectionConfiguratorOptionalDouble GetDesiredBufferTimeInSecondsOption(IGraph model, Psu8600PowerFailureBridgingSelectorMode mode)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, mode.GetPageName(), "BufferTimeInSeconds");
        }

        public static UserSelectionConfiguratorOptionalInt MaxBufferTimeOption(IGraph model, Psu8600PowerFailureBridgingSelectorMode mode)
        {
            return UserSelectionStructureHelper.GetIntOnPage(model, mode.GetPageName(), "BufferTimeInMinutesMax");
        }

        public static UserSelectionConfiguratorOptionalDouble MaxBufferTimeInSecondsOption(IGraph model, Psu8600PowerFailureBridgingSelectorMode mode)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, mode.GetPageName(), "BufferTimeInSecondsMax");
        }

        /// <summary>
        /// Reads Value straight from the option without checking HasValue, unlike
        /// GetSelectedBatteryConfiguration further down.
        /// </summary>
        public static int MaxBufferTime(IGraph model, Psu8600PowerFailureBridgingSelectorMode mode)
        {
            return MaxBufferTimeOption(model, mode).Value;
        }

        public static double MaxBufferTimeInSeconds(IGraph model, Psu8600PowerFailureBridgingSelectorMode mode)
        {
            return MaxBufferTimeInSecondsOption(model, mode).Value;
        }

        public static UserSelectionConfiguratorOptionalString GetBufferingLoadOption(IGraph model, Psu8600PowerFailureBridgingSelectorMode mode)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, mode.GetPageName(), "BufferingLoad");
        }

        public static UserSelectionConfiguratorOptionalString GetAmbientTemperatureOption(IGraph model, Psu8600PowerFailureBridgingSelectorMode mode)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, mode.GetPageName(), "AmbientTemperature");
        }

        public static UserSelectionConfiguratorOptionalString GetLongLifeBatteryOption(IGraph model, Psu8600PowerFailureBridgingSelectorMode mode)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, mode.GetPageName(), "LongServiceLifeBatteries");
        }

        public static UserSelectionConfiguratorOptionalDouble BufferTimeSumOption(IGraph model, Psu8600PowerFailureBridgingSelectorMode mode)
        {
            return UserSelectionStructureHelper.GetDoubleOnPage(model, mode.GetPageName(), "BufferTimeSum");
        }

        /// <summary>
        /// Expects the root to hold a child named pageName. The explicit cast throws
        /// InvalidCastException if that child is not a composition, and passes null through
        /// unchanged.
        /// </summary>
        public static UserSelectionConfiguratorComposition GetPage(IGraph model, string pageName)
        {
            var root = UserSelectionConfiguratorHelper.GetRoot(model);

            return (UserSelectionConfiguratorComposition) UserSelectionConfiguratorHelper.GetChild(model, root, pageName);
        }

        public static UserSelectionConfiguratorComposition GetUps8600Page(IGraph model, Psu8600PowerFailureBridgingSelectorMode mode)
        {
            return GetPage(model, mode.GetPageName());
        }

        /// <summary>
        /// Finds the page first and then the named child under it, so an option with the same name
        /// on another page is never returned.
        /// </summary>
        private static UserSelectionConfiguratorBusinessObject GetOptionOnPage(IGraph model, string pageName, string optionName)
        {
            var page = GetPage(model, pageName);
            return UserSelectionConfiguratorHelper.GetChild(model, page, optionName);
        }

        /// <summary>
        /// Callers that qualify the call with UserSelectionStructureHelper use that class's
        /// GetStringOnPage, not this one.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetStringOnPage(IGraph model, string pageName, string optionName)
        {
            return (UserSelectionConfiguratorOptionalString) GetOptionOnPage(model, pageName, optionName);
        }

        public static UserSelectionConfiguratorComposition GetSelectedBatteryConfigurationComposition(IGraph model, Psu8600PowerFailureBridgingSelectorMode mode)
        {
            // The selected configuration is a composition nested inside the page, so it is reached
            // in two steps: page first, then child.
            var page = GetUps8600Page(model, mode);
            return UserSelectionStructureHelper.GetComposition(model, page, "SelectedBatteryConfiguration");
        }

        public static UserSelectionConfiguratorList GetBatteryConfigurationsList(IGraph model, Psu8600PowerFailureBridgingSelectorMode mode)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, mode.GetPageName(), "BatteryConfigurations");
        }

        /// <summary>
        /// The "BatteryUnit.*" accessors take any composition built by
        /// InitializeBatteryConfigurationComposition. That covers both the page's
        /// SelectedBatteryConfiguration and each element of the BatteryConfigurations list, because
        /// both get the same four options.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetMlfbOption(IGraph model, UserSelectionConfiguratorComposition composition)
        {
            return UserSelectionStructureHelper.GetChildString(model, composition, "BatteryUnit.Mlfb");
        }

        public static UserSelectionConfiguratorOptionalInt GetCountOption(IGraph model, UserSelectionConfiguratorComposition composition)
        {
            return UserSelectionStructureHelper.GetChildInt(model, composition, "BatteryUnit.Count");
        }

        public static UserSelectionConfiguratorOptionalDouble GetBufferTimeOption(IGraph model, UserSelectionConfiguratorComposition composition)
        {
            return UserSelectionStructureHelper.GetChildDouble(model, composition, "BatteryUnit.BufferTime");
        }

        /// <summary>
        /// BufferTimeVisible is not written by SetSelectedBatteryConfiguration, not read by
        /// GetSelectedBatteryConfiguration and not cleared by ResetSelectedBatteryConfiguration.
        /// </summary>
        public static UserSelectionConfiguratorOptionalBool GetBufferTimeVisibleOption(IGraph model, UserSelectionConfiguratorComposition composition)
        {
            return UserSelectionStructureHelper.GetChildBool(model, composition, "BatteryUnit.BufferTimeVisible");
        }

        /// <summary>
        /// Writes the Mlfb, Count and BufferTime values of the selected configuration.
        /// </summary>
        public static void SetSelectedBatteryConfiguration(IGraph model, string selectedMlfb, int selectedCount, double selectedBufferTime, Psu8600PowerFailureBridgingSelectorMode mode)
        {
            // The three values are written one after another with no validation here, so any range
            // checks are left to the option objects.
            var configuration = GetSelectedBatteryConfigurationComposition(model, mode);
            GetMlfbOption(model, configuration).Value = selectedMlfb;
            GetCountOption(model, configuration).Value = selectedCount;
            GetBufferTimeOption(model, configuration).Value = selectedBufferTime;
        }

        public static Tuple<string, int, double>? GetSelectedBatteryConfiguration(IGraph model, Psu8600PowerFailureBridgingSelectorMode mode)
        {
            var configuration = GetSelectedBatteryConfigurationComposition(model, mode);
            var mlfb = GetMlfbOption(model, configuration);
            var count = GetCountOption(model, configuration);
            var bufferTime = GetBufferTimeOption(model, configuration);

            // A partly filled selection counts as no selection. For example, an Mlfb and a count
            // with no buffer time returns null rather than a tuple holding a default.
            if (!mlfb.HasValue || !count.HasValue || !bufferTime.HasValue)
                return null;

            return Tuple.Create(mlfb.Value, count.Value, bufferTime.Value);
        }

        public static void ResetSelectedBatteryConfiguration(IGraph model, Psu8600PowerFailureBridgingSelectorMode mode)
        {
            // Clears the same three options that SetSelectedBatteryConfiguration writes, so after
            // this call GetSelectedBatteryConfiguration returns null.
            var configuration = GetSelectedBatteryConfigurationComposition(model, mode);
            GetMlfbOption(model, configuration).ClearValue();
            GetCountOption(model, configuration).ClearValue();
            GetBufferTimeOption(model, configuration).ClearValue();
        }
    }
}
