/*
 * Builds the flat list of printable option rows for a configuration, taking every translated label
 * from the injected format helper. When the configuration is null or has no option collections,
 * the result is a single placeholder row whose name and value read as not available. Otherwise,
 * each collection's visible options with a selected value other than "False" become one row each.
 * Their displayed value comes from GetOptionValue, and a missing group name or secondary order
 * number falls back to a translated default or an empty string.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Commons.Printing.Helpers;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Common.UI.Helpers
{
    /// <summary>
    /// Implements the configuration helper UI for printing
    /// </summary>
    public class ConfigurationHelper : IConfigurationHelper
    {
        private readonly IFormatHelper _formatHelper;

        /// <summary>
        /// Constructor of the Configuration helper
        /// </summary>
        /// <param name="formatHelper">FormatHelper</param>
        public ConfigurationHelper(IFormatHelper formatHelper)
        {
            this._formatHelper = formatHelper;
        }

        /// <summary>
        /// Gets the visible, selected configuration options with their order numbers
        /// </summary>
        /// <param name="configuration">IConfiguration</param>
        /// <returns>List of options</returns>
        public IEnumerable<Option> GetOptionMlfbsFromOptionCollection(IConfiguration configuration)
        {
            // Null-conditional, so a null configuration takes the placeholder branch instead of
            // throwing.
            var optionCollectionList = configuration?.OptionCollectionList;

            string additionalText = this._formatHelper.GetTranslatedText("ID_NotAvailable");

            if (optionCollectionList == null || !optionCollectionList.Any())
            {
                var itemList = new List<Option>();

                // The group name carries the status message unless the result state is Ok; with a
                // null configuration or null status, State is null, so the Message side is taken
                // and also yields null.
                itemList.Add(new Option()
                {
                    Name = additionalText,
                    Value = additionalText,
                    Mlfb = null,
                    GroupName = configuration?.ResultStatus?.State == ResultState.Ok
                        ? string.Empty
                        : configuration?.ResultStatus?.Message,
                });

                return itemList;
            }

            var configurationList = new List<Option>();

            // The query is deferred and runs when the loop below enumerates it; options with a
            // null Selected or a "False" value are filtered out before GetOptionValue is called,
            // so Selected is never null there.
            var selectedOptionWithOrderNumbers = optionCollectionList.SelectMany(
                x => x.OptionList.Where(y => y.Visible)
                    .Where(y => y.Selected != null && y.Selected.Value != "False")
                    .Select(res => new
                    {
                        x.CollectionName,
                        GroupName = res.GroupName,
                        OptionName = res.OptionName,
                        Value = this.GetOptionValue(res),
                        AdditionalProduct = res.Selected?.SecondaryOrderNumberData,
                    }));

            foreach (var option in selectedOptionWithOrderNumbers)
            {
                // Options without a group name are placed under the translated details-and-options
                // heading.
                string groupName = !string.IsNullOrWhiteSpace(option.GroupName) ? option.GroupName : this._formatHelper.GetTranslatedText("ID_DetailsAndOptions");
                // Uses the secondary order number when present and otherwise an empty string, so
                // Mlfb is never null in these rows, unlike the placeholder row's.
                string mlfb = !string.IsNullOrWhiteSpace(option.AdditionalProduct?.OrderNumber) ? option.AdditionalProduct.OrderNumber : string.Empty;
                var securedOption = new Option()
                {
                    CollectionName = option.CollectionName,
                    GroupName = groupName,
                    Name = option.OptionName,
                    Value = option.Value,
                    Mlfb = mlfb,
                };

                configurationList.Add(securedOption);
            }

            return configurationList;
        }

        /// <summary>
        /// Gets the configuration option value. If it is a option group config, then it returns the selected value as it is.
        /// However, in case of a choice box it returns yes or no. 
        /// </summary>
        /// <param name="option">IOption</param>
        /// <returns>Option value text</returns>
        private string GetOptionValue(IOption option)
        {
            // Non-checkbox options show their selected value unchanged, or null when nothing is
            // selected.
            if (option.RenderType != RenderTypes.Checkbox)
            {
                return option.Selected?.Value;
            }

            // For checkboxes, null or "False" reads as the translated No, "True" as the translated
            // Yes, and any other text is shown as it stands.
            return option.Selected?.Value switch
            {
                null or "False" => this._formatHelper.GetTranslatedText("ID_Printing_No"),
                "True" => this._formatHelper.GetTranslatedText("ID_Printing_Yes"),
                _ => option.Selected.Value,
            };
        }
    }
}
