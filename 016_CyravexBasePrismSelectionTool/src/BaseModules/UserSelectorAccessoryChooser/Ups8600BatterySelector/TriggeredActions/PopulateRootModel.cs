/*
 * Fills the three choice options of the UPS8600 battery page (buffering load, ambient temperature
 * and battery life type) when this action's single trigger fires. Execute ignores which options
 * changed and runs the same three steps in fixed order. Each step finds its option in the graph
 * for the current selector mode through StructureHelper. It then passes a sequence of value
 * strings to a base-class helper. Load and temperature strings come from the battery calculation
 * service through AsString. The battery type list is three fixed text keys. IsPrefered tells the
 * base helpers which of those strings count as preferred.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector.TriggeredActions
{
    internal class PopulateRootModel : TriggeredActionBase
    {
        /// <summary>
        /// Chooses which page's options StructureHelper returns, and gives the page name that
        /// Triggers reports.
        /// </summary>
        private readonly Psu8600PowerFailureBridgingSelectorMode _selectorMode;
        private readonly IBatteryCalculationService _batteryCalculationService;

        public PopulateRootModel(IBatteryCalculationService batteryCalculationService, Psu8600PowerFailureBridgingSelectorMode selectorMode)
        {
            _selectorMode = selectorMode;
            _batteryCalculationService = batteryCalculationService;
        }

        private void PopulateUps8600BatterySelectorPage(IGraph model)
        {
            PopulateBufferingLoadValues(model);
            PopulateAmbientTemperatureValues(model);
            PopulateLongServiceLifeBatteryValues(model);
        }

        private void PopulateBufferingLoadValues(IGraph model)
        {
            var bufferingLoadOption = StructureHelper.GetBufferingLoadOption(model, _selectorMode);

            // Load values go through the Try variant of the base helper, while temperature and
            // battery type use the plain SelectValue variant.
            SetAvailableValuesAndTrySelectValue(bufferingLoadOption, _batteryCalculationService.GetLoadValues().Select(load => load.AsString()));
        }

        private void PopulateAmbientTemperatureValues(IGraph model)
        {
            var ambientTemperatureOption = StructureHelper.GetAmbientTemperatureOption(model, _selectorMode);

            SetAvailableValuesAndSelectValue(ambientTemperatureOption, _batteryCalculationService.GetTemperatureValues().Select(temperature => temperature.AsString()));
        }

        private void PopulateLongServiceLifeBatteryValues(IGraph model)
        {
            var longLifeBatteryOption = StructureHelper.GetLongLifeBatteryOption(model, _selectorMode);
            SetAvailableValuesAndSelectValue(longLifeBatteryOption, new List<string>()
            {
                "PsuAssistant.Ups8600Page.LongLastingBatteries",
                "PsuAssistant.Ups8600Page.NormalLastingBatteries",
                "PsuAssistant.Ups8600Page.AnyBatteries",
            });
        }

        protected override bool IsPrefered(string id)
        {
            // The "any batteries" key is preferred among the three battery type entries.
            if (id == "PsuAssistant.Ups8600Page.AnyBatteries")
                return true;
            // The match is on formatted text. 25 °C is built and formatted with AsString, so it
            // matches only if the service's temperature value formats to exactly the same string.
            if (id == Cyravex.Shared.Units.ValueWithUnit.Create("25", Cyravex.Shared.Units.Unit.DegreeCentiGrade).AsString())
                return true;
            return false;
        }

        public override IEnumerable<string> Triggers
        {
            get
            {
                // The only trigger is the page name for the selector mode, so this action responds
                // to that page and to nothing else.
                yield return SelectorModeExtension.GetPageName(_selectorMode);
            }
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            // changedOptions is not used. Every run repopulates all three options from scratch.
            PopulateUps8600BatterySelectorPage(model);
        }
    }
}
