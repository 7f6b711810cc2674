/*
 * Preselects and limits two safety license options, "ExtSafety" and "AdvSafety", which share a
 * pool of twelve licenses. The license count of a choice comes from its Quantity. At Start,
 * ParseEvaluateOption selects the choice whose id encodes the required count from the config
 * context. After evaluation, PostEvaluateConfiguration resets both options to their defaults if
 * the pool is exceeded, publishes both counts as consequences and disables choices that no longer
 * fit.
 */
using System.Collections.Generic;
using System.Linq;

using Shared.Common.Infrastructure.ConfigurationEngine.DataObject;
using Shared.Common.Infrastructure.ConfigurationEngine.Definition.Def;
using Shared.Common.Infrastructure.ConfigurationEngine.Interface;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Extension.S120
{
    class DriveControllerSafetyLicense : IOptionExtension
    {
        public string Id { get; } = "S120.DriveControllerSafetyLicense";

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
            // Preselection runs only at Start, so later evaluations do not override the user's
            // choice.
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
            // Both prefixes are tried on the same option; only an id that exists among its enabled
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

            // If either option is missing, nothing is published or disabled.
            if (extendedSafety != null && advancedSafety != null)
            {
                // The count is the selected choice's Quantity, not a value parsed from its text.
                int extendedFSafetyLicenses = extendedSafety.Selected.Quantity;
                int advancedASafetyLicenses = advancedSafety.Selected.Quantity;
                // For example, Quantities 6 and 7 leave 12 - 7 - 6 = -1, which triggers the reset.
                int remainingSafetyLicenses = MaxSafetyLicences - advancedASafetyLicenses - extendedFSafetyLicenses;

                if (remainingSafetyLicenses < 0)
                {   
                    // After SetDefault the counts are taken as zero rather than read from the
                    // default choices' Quantity.
                    extendedSafety.SetDefault();
                    advancedSafety.SetDefault();
                    extendedFSafetyLicenses = 0;
                    advancedASafetyLicenses = 0;
                    remainingSafetyLicenses = MaxSafetyLicences;

                    // Both default selections are written as article parts into the order number
                    // that belongs to the extended option.
                    IOrderNumberData orderNumber = actualConfig.OrderNumbers.GetOrderNumber(extendedSafety.Option!.OrderNumber.Id);
                    orderNumber.AddArticlePart(extendedSafety.Option!, new ArticlePart(extendedSafety.Selected!, inputConfig.TranslationHelper));
                    orderNumber.AddArticlePart(advancedSafety.Option!, new ArticlePart(advancedSafety.Selected!, inputConfig.TranslationHelper));
                }
                // Add configuration consequences for safety licenses for subsequent sizing
                actualConfig.Consequences[ConfigurationConsequenceList.ExtendedSafetyLicenses] = extendedFSafetyLicenses;
                actualConfig.Consequences[ConfigurationConsequenceList.AdvancedSafetyLicenses] = advancedASafetyLicenses;
   
                // Each option may rise by its own count plus what is left in the pool. For
                // example, with 2 selected and 8 remaining, choices above 10 are disabled.
                DisableOptions(extendedSafety, extendedFSafetyLicenses, remainingSafetyLicenses);
                DisableOptions(advancedSafety, advancedASafetyLicenses, remainingSafetyLicenses);
            }
        }

        private void DisableOptions(IOptionData option, int selectedNumber, int remainingNumber)
        {
            // Choices are collected first and disabled afterwards, so the EnabledChoices sequence
            // is not changed while it is being iterated.
            List<ChoiceDef> choicesToBeDisbaled = new List<ChoiceDef>();

            foreach (ChoiceDef choice in option.EnabledChoices())
            {
                if (choice.Quantity > selectedNumber + remainingNumber)
                {
                    choicesToBeDisbaled.Add(choice);
                }
            }

            foreach (ChoiceDef choiceId in choicesToBeDisbaled)
            {
                option.DisableChoice(choiceId);
            }
        }

        private void SelectSafetyLicense(IOptionData optionData, char prefixChar, int requiredSafety)
        {
            if (requiredSafety <= 0)
            {
                return;
            }

            ChoiceDef? licenseChoice;
            // For example, 'A' and 4 give "A04", so the choice ids must use two-digit zero padding
            // for a match.
            string choiceId = $"{prefixChar}{requiredSafety:D2}";
            licenseChoice = optionData.EnabledChoices().FirstOrDefault(x => x.Id == choiceId);
            // If no enabled choice has that id, the current selection stays as it is.
            if( licenseChoice != null)
            {
                optionData.Selected = licenseChoice;
            }
        }
    }
}
