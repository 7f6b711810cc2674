using System.Collections.Generic;
using System.Linq;

using Shared.Common.Infrastructure.ConfigurationEngine.Interface;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Common.Infrastructure.ConfigurationEngine.Extension.S120
{
    /// <summary>
    /// CU320-2 performance expansion:
    /// If another CU320-2 Power pack is available in the configuration, the expansion is required.
    /// </summary>
    class ControlUnitPerformanceExpansion : IOptionExtension
    {
        /// <summary>
        /// Interface identification
        /// </summary>
        public string Id => "S120.ControlUnitPerformanceExpansion";

        /// <summary>
        /// Part ArticlePartnumbers: Dependent option identifier list.
        /// </summary>
        public IEnumerable<string> DependsOnOptionIds => new List<string>(); // No dependent options for order number extensions

        /// <summary>
        /// Part ArticlePartnumbers: Check if option is visible for current configuration state.
        /// </summary>
        public bool OptionVisible(IInputConfigData inputConfig, IActualConfigData actualConfig) => true;

        /// <summary>
        /// Part ArticlePartnumbers: Query for all secondary order numbers that this extension can process.
        /// </summary>
        public IOrderNumberData? ParseSecondaryOrderNumber(IInputConfigData inputConfig, IActualConfigData actualConfig, IOrderNumberWithQuantity secondaryOrderNumber)
        {
            return null;
        }

        /// <summary>
        /// Part times: Option evaluations.
        /// </summary>
        public void ParseEvaluateOption(IInputConfigData inputConfig, IActualConfigData actualConfig, IOptionData optionData)
        {

        }

        /// <summary>
        /// Part times: Option calculations (default, selected)
        /// </summary>
        public void PostEvaluateOption(IInputConfigData inputConfig, IActualConfigData actualConfig, IOptionData optionData, IPostEvaluateOptionConfig postEvaluateOptionConfig)
        {
            // Without this context entry the option keeps whatever selection and editability it
            // already has.
            if (!inputConfig.ConfigContext.ContextDictionary.ContainsKey(ConfigContextList.PerformanceExtensionNecessary))
            {
                return;
            }
            
            // Order numbers are made editable whenever the context entry is present, even if the
            // expansion is not necessary.
            actualConfig.OrderNumbers.Editable = true;
            bool performanceExtensionNecessary = (bool)inputConfig.ConfigContext.ContextDictionary[ConfigContextList.PerformanceExtensionNecessary];
            // The option is locked when the expansion is required and unlocked otherwise.
            optionData.ReadOnly = performanceExtensionNecessary;
            if (performanceExtensionNecessary)
            {
                // If no enabled choice has id "Yes", the selection becomes null.
                optionData.Selected = optionData.EnabledChoices().FirstOrDefault(x => x.Id.Equals("Yes"));
            }
        }

        /// <summary>
        /// Part times: Configuration calculations
        /// </summary>
        public void PostEvaluateConfiguration(IInputConfigData inputConfig, IActualConfigData actualConfig)
        {
            
        }
    }
}
