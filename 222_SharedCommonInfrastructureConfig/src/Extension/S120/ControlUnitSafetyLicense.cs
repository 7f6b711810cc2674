/*
 * Preselects and limits two safety license options, "ExtSafety" and "AdvSafety", which share a
 * pool of twelve licenses. At Start, ParseEvaluateOption selects the choice whose id encodes the
 * license count required by the config context ('F' prefix for extended, 'A' prefix for advanced).
 * After the whole configuration is evaluated, PostEvaluateConfiguration reads both counts from the
 * three-character choice values and resets both options to their defaults if the pool is exceeded.
 * It then publishes the counts as consequences and disables choices that would no longer fit.
 */
using System.Collections.Generic;
using System.Linq;

using Shared.Common.Infrastructure.ConfigurationEngine.DataObject;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Extension.S120
{
    class ControlUnitSafetyLicense : IOptionExtension
    {
        public string Id { get; } = "S120.ControlUnitSafetyLicense";

        public IEnumerable<string> DependsOnOptionIds { get; } = new List<string>();

        /// <summary>
        /// Upper limit for the sum of extended and advanced licenses across both options.
        /// </summary>
        private const int MaxSafetyLicences = 12;

        public bool OptionVisible(IInputConfigData inputConfig, IActualConfigData actualConfig) => true;

        public IOrderNumberData? ParseSecondaryOrderNumber(IInputConfigData inputConfig, IActualConfigData actualConfig, IOrderNumberWithQuantity secondaryOrderNumber)
        {
            return null;
        }

        public void ParseEvaluateOption(IInputConfigData inputConfig, IActualConfigData actualConfig, IOptionData optionData)
        {
            // Preselection runs only at Start, so later evaluations keep whatever the user chose.
            if (inputConfig.Function != ConfigFunction.Start)
            {
                return;
            }
            // We have to preselect a proper safety license in the P4 UI
            int requiredFSafety = 0;
            if (inputConfig.ConfigContext.ContextDictionary.ContainsKey(ConfigContextList.RequiredExtendedSafetyLicenses))
            {
                requiredFSafety = (int)inputConfig.ConfigContext.ContextDictionary[ConfigContextList.RequiredExtendedSafetyLicenses];
            }
            // Both prefixes are tried on the same option; only an id present among its enabled
            // choices is selected, and if both exist, the 'A' call runs last and wins.
            SelectSafetyLicense(optionData, 'F', requiredFSafety);

            int requiredASafety = 0;
            if (inputConfig.ConfigContext.ContextDictionary.ContainsKey(ConfigContextList.RequiredAdvancedSafetyLicenses))
            {
                requiredASafety = (int)inputConfig.ConfigContext.ContextDictionary[ConfigContextList.RequiredAdvancedSafetyLicenses];
            }
            SelectSafetyLicense(optionData, 'A', requiredASafety);
        }

        public void PostEvaluateOption(IInputConfigData inputConfig, IActualConfigData actualConfig, IOptionData optionData,
        IPostEvaluateOptionConfig postEvaluateOptionConfig)
        {
        }

        public void PostEvaluateConfiguration(IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
            IOptionData extendedSafety = actualConfig.GetOption("ExtSafety");
            IOptionData advancedSafety = actualConfig.GetOption("AdvSafety");

            // If either option is missing, no consequences are written and no choices are
            // disabled.
            if (extendedSafety != null && advancedSafety != null)
            {
                int extendedFSafetyLicenses = ConvertShortOptionValueToInt(extendedSafety.Selected.Value);
                int advancedASafetyLicenses = ConvertShortOptionValueToInt(advancedSafety.Selected.Value);
                // For example, 5 extended plus 9 advanced leaves 12 - 9 - 5 = -2, which triggers
                // the reset below.
                int remainingSafetyLicenses = MaxSafetyLicences - advancedASafetyLicenses - extendedFSafetyLicenses;

                if (remainingSafetyLicenses < 0)
                {   
                    // After SetDefault the counts are taken as zero rather than re-read from the
                    // default choices.
                    extendedSafety.SetDefault();
                    advancedSafety.SetDefault();
                    extendedFSafetyLicenses = 0;
                    advancedASafetyLicenses = 0;
                    remainingSafetyLicenses = MaxSafetyLicences;

                    // Both default selections are written as article parts into the order number
                    // of the extended option.
                    IOrderNumberData orderNumber = actualConfig.OrderNumbers.GetOrderNumber(extendedSafety.Option!.OrderNumber.Id);
                    orderNumber.AddArticlePart(extendedSafety.Option!, new ArticlePart(extendedSafety.Selected!, inputConfig.TranslationHelper));
                    orderNumber.AddArticlePart(advancedSafety.Option!, new ArticlePart(advancedSafety.Selected!, inputConfig.TranslationHelper));
                }
                // Add configuration consequences for safety licenses for subsequent sizing
                actualConfig.Consequences[ConfigurationConsequenceList.ExtendedSafetyLicenses] = extendedFSafetyLicenses;
                actualConfig.Consequences[ConfigurationConsequenceList.AdvancedSafetyLicenses] = advancedASafetyLicenses;
   
                // For example, with 4 extended, 5 advanced and 3 remaining, extended choices above
                // 7 and advanced choices above 8 are disabled.
                DisableOptions(extendedSafety, extendedFSafetyLicenses, remainingSafetyLicenses);
                DisableOptions(advancedSafety, advancedASafetyLicenses, remainingSafetyLicenses);
            }
        }

        private void DisableOptions(IOptionData option, int selectedNumber, int remainingNumber)
        {
            List<ChoiceDef> choicesToBeDisbaled = new List<ChoiceDef>();

            foreach (ChoiceDef choice in option.EnabledChoices())
            {
                // Values that do not parse count as 0, so such choices are never disabled.
                if (ConvertShortOptionValueToInt(choice.Value) > selectedNumber + remainingNumber)
                {
                    choicesToBeDisbaled.Add(choice);
                }
            }

            foreach (ChoiceDef choiceId in choicesToBeDisbaled)
            {
                option.DisableChoice(choiceId);
            }
        }

        private int ConvertShortOptionValueToInt(string shortOption)
        {
            // For example, "F05" becomes "05" and then 5. Any value that is not exactly three
            // characters long gives 0.
            if (!string.IsNullOrEmpty(shortOption) && shortOption.Length == 3)
            {
                if (int.TryParse(shortOption.Substring(1), out int optionValue))
                {
                    return optionValue;
                }
            }
            return 0;
        }

        private void SelectSafetyLicense(IOptionData optionData, char prefixChar, int requiredSafety)
        {
            if (requiredSafety <= 0)
            {
                return;
            }

            ChoiceDef? licenseChoice;
            // For example, 'F' and 3 give "F03", and 'A' and 12 give "A12"; D2 pads to at least
            // two digits.
            string choiceId = $"{prefixChar}{requiredSafety:D2}";
            licenseChoice = optionData.EnabledChoices().FirstOrDefault(x => x.Id == choiceId);
            // If no enabled choice has that id, the current selection is left unchanged.
            if( licenseChoice != null)
            {
                optionData.Selected = licenseChoice;
            }
        }
    }
}
