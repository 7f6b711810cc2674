/*
 * Keeps the braking resistor option and its configuration consequence in step. When the config
 * context flags a custom braking resistor, ParseEvaluateOption selects the "Custom" choice.
 * PostEvaluateOption then writes the consequence: lowercase "custom" for that choice, and
 * otherwise the selected choice's value or an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Extension.S120
{
    class CustomBrakingResistor : IOptionExtension
    {
        public string Id { get; } = "S120.CustomBrakingResistor";

        public IEnumerable<string> DependsOnOptionIds { get; } = new List<string>();

        // the braking resistor consequence can have the magic value custom (in smallcaps),
        // which is not an orderable option, cf. SIZERWEB-368
        private const string BrakingResistorConsequenceCustomValueId = "custom";
        /// <summary>
        /// The choice is matched by Id with this capitalization, while the consequence gets the
        /// lowercase constant above.
        /// </summary>
        private const string CustomChoiceId = "Custom";

        public bool OptionVisible(IInputConfigData inputConfig, IActualConfigData actualConfig) => true;

        public IOrderNumberData? ParseSecondaryOrderNumber(IInputConfigData inputConfig, IActualConfigData actualConfig, IOrderNumberWithQuantity secondaryOrderNumber)
        {
            return null;
        }

        public void ParseEvaluateOption(IInputConfigData inputConfig, IActualConfigData actualConfig, IOptionData optionData)
        {
            bool brakingResistorCustomValue = false;
            // A missing key leaves the flag false, so the current selection is kept.
            if (inputConfig.ConfigContext.ContextDictionary.ContainsKey(ConfigContextList.CustomBrakingResistor))
            {
                brakingResistorCustomValue = (bool) inputConfig.ConfigContext.ContextDictionary[ConfigContextList.CustomBrakingResistor];
            }

            if (brakingResistorCustomValue)
            {
                // If "Custom" is not among the enabled choices, FirstOrDefault returns null and
                // the selection is cleared.
                ChoiceDef choice = optionData.EnabledChoices().FirstOrDefault(x => x.Id == CustomChoiceId);
                optionData.Selected = choice;
            }
        }

        public void PostEvaluateOption(IInputConfigData inputConfig, IActualConfigData actualConfig, IOptionData optionData,
        IPostEvaluateOptionConfig postEvaluateOptionConfig)
        {
            // The comparison uses the choice Id, not its Value, so the Custom choice's own Value
            // is never written.
            if (optionData.Selected?.Id == CustomChoiceId) 
            {
                actualConfig.Consequences[ConfigurationConsequenceList.BrakingResistorID] = BrakingResistorConsequenceCustomValueId;
                return;
            }

            // With no selection the value falls back to an empty string, so the consequence is
            // written on every pass.
            string? brakingResistorConfigurationConsequence = optionData.Selected?.Value ?? String.Empty;
            actualConfig.Consequences[ConfigurationConsequenceList.BrakingResistorID] = brakingResistorConfigurationConsequence;
        }

        public void PostEvaluateConfiguration(IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
        }
    }
}
