/*
 * Rebuilds the UPS8600 battery configuration list whenever any of seven inputs changes: load,
 * temperature, the four buffer time options and the long-life setting. If the selection is
 * incomplete or the buffer time exceeds its maximum, Execute empties and hides the list and clears
 * the stored selected configuration. Otherwise it asks the battery calculation service for the
 * closest matching configurations, each an article number with a count, and resizes the list to
 * match. It then writes article number, count and computed buffer time into each list element, and
 * finally stores the sum of those buffer times. Input values and limits are read through the base
 * class for the current SelectorMode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector.TriggeredActions
{
    internal class SetBatteryConfigurationsList : Ups8600BatteryTriggeredAction
    {
        private readonly IBatteryCalculationService _batteryCalculationService;
        private readonly IModelInitializer _modelInitializer;

        public SetBatteryConfigurationsList(IBatteryCalculationService batteryCalculationService, IModelInitializer modelInitializer, Psu8600PowerFailureBridgingSelectorMode selectorMode) : base(selectorMode)
        {
            _modelInitializer = modelInitializer;
            _batteryCalculationService = batteryCalculationService;
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "BufferingLoad";
                yield return "AmbientTemperature";
                yield return "BufferTimeInMinutes";
                yield return "BufferTimeInMinutesMax";
                yield return "BufferTimeInSeconds";
                yield return "BufferTimeInSecondsMax";
                yield return "LongServiceLifeBatteries";
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var configList = StructureHelper.GetBatteryConfigurationsList(model, SelectorMode);

            // Both checks must pass before the service is asked. Either failure leaves an empty,
            // hidden list.
            if(SelectionIncomplete(model) || SelectedBufferTimeInvalid(model))
            {
                UserSelectionConfiguratorListHelper.UpdateCount(model, configList, 0, _modelInitializer);
                // Clearing the stored selection here stops a configuration from an earlier, now
                // invalid input set from still counting as chosen.
                StructureHelper.ResetSelectedBatteryConfiguration(model, SelectorMode);
                configList.Visible = false;
                return;
            }

            // ToList fixes the result once, so its Count and the index lookups in SetListEntries
            // see the same entries.
            var configurations = _batteryCalculationService.GetClosestMatchingConfigurations(Temperature(model), Load(model), BufferTime(model), LongServiceLife(model)).ToList();

            // This must come before SetListEntries. That method pairs list children with
            // configurations by position, so it relies on this call having made the child count
            // equal to configurations.Count.
            UserSelectionConfiguratorListHelper.UpdateCount(model, configList, configurations.Count, _modelInitializer);
            SetListEntries(configList, configurations, model);
            // An empty result still shows no list, the same as the invalid-input branch.
            configList.Visible = configurations.Any();
        }

        private bool SelectedBufferTimeInvalid(IGraph model)
        {
            // The comparison is strict, so a buffer time equal to the maximum is still accepted.
            return BufferTime(model) > MaxBufferTime(model);
        }

        protected override bool IsPrefered(string id)
        {
            // No list value is favoured by the base selection helpers.
            return false;
        }

        private void SetArticleCount(IGraph model, UserSelectionConfiguratorComposition unit, int articleCount)
        {
            StructureHelper.GetCountOption(model, unit).Value = articleCount;
        }

        private void SetArticlenumber(IGraph model, UserSelectionConfiguratorComposition unit, string articlenumber)
        {
            StructureHelper.GetMlfbOption(model, unit).Value = articlenumber;
        }

        /// <summary>
        /// Walks the ordered list children and gives child i the article number and count of
        /// configurations[i]. It adds up each child's computed buffer time, starting from 0 s. For
        /// example, two entries with 120 s and 90 s leave a stored sum of 210 s.
        /// </summary>
        private void SetListEntries(UserSelectionConfiguratorList configList, IReadOnlyList<Tuple<string, int>> configurations, IGraph model)
        {
            var unitList = UserSelectionConfiguratorListHelper.GetOrderedChildren(model, configList).ToList();
            ValueWithUnit bufferTimeSum = 0.As(Unit.Second);
            for(var i = 0; i < unitList.Count; i++)
            {
                var unit = unitList[i];
                var config = configurations[i];
                bufferTimeSum += SetRealBufferTime(model, unit, config);
                SetArticlenumber(model, unit, config.Item1);
                SetArticleCount(model, unit, config.Item2);
            }
            SetBufferTimeSum(model, bufferTimeSum);
        }

        private ValueWithUnit SetRealBufferTime (IGraph model, UserSelectionConfiguratorComposition unit, Tuple<string, int> config)
        {
            var optionalDouble = StructureHelper.GetBufferTimeOption(model, unit);
            // The visibility flag is false in Buf mode and true otherwise.
            // BatteryConfigurationViewModel returns no description when this flag is in its No
            // state.
            StructureHelper.GetBufferTimeVisibleOption(model, unit).Value = SelectorMode != Psu8600PowerFailureBridgingSelectorMode.Buf;
            // The service computes the buffer time for this article and count at the current
            // temperature and load. It is stored in the element as a double and also returned so
            // the caller can add it to the sum.
            var bufferTime = _batteryCalculationService.GetBufferTime(config.Item1, config.Item2, Temperature(model), Load(model));
            optionalDouble.Value = bufferTime.AsDouble();
            return bufferTime;
        }

        private void SetBufferTimeSum(IGraph model, ValueWithUnit bufferTimeSum)
        {
            // In Buf mode, the page view model reads this option to build BufferSumText.
            StructureHelper.BufferTimeSumOption(model, SelectorMode).Value = bufferTimeSum.AsDouble();
        }
    }
}
