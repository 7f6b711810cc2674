using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Printing;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Common.UI.Printing.Helpers;

/// <summary>
///     The <see cref="ConfigurationHelper" />
///     Provider helper methods for retrieving printable information the Product Configuration of a SIZER Device.
/// </summary>
public static class ConfigurationHelper
{
    /// <summary>
    /// Get option device options for printing from an opriginal SIZER model.
    /// </summary>
    /// <param name="configuration"> The <see cref="IConfiguration" /> </param>
    /// <param name="formatHelper"> A <see cref="IFormatHelper" /> to apply enum renders. </param>
    /// <returns> <see cref="Option" />. </returns>
    public static List<Option> GetOptionMlfbsFromOptionCollection(IConfiguration configuration, IFormatHelper formatHelper)
    {
        // A null configuration is treated like an empty option list rather than throwing.
        var optionCollectionList = configuration?.OptionCollectionList;

        // formatHelper is dereferenced unconditionally, so it must not be null even when there are
        // no options.
        var notAvailableString = formatHelper.GetTranslatedText("ID_NotAvailable");

        // if there is no payload, return a table message to show a table with information.
        if (optionCollectionList == null || !optionCollectionList.Any())
        {
            // With no options, a single placeholder row is returned so the table still renders;
            // its group name carries the result status message, left empty for the background
            // configuration state.
            return new List<Option>
            {
                new()
                {
                    Name = notAvailableString,
                    Value = notAvailableString,
                    Mlfb = null,
                    GroupName = configuration?.ResultStatus?.State == ResultState.Modified ? string.Empty : configuration?.ResultStatus?.Message
                }
            };
        }

        var result = new List<Option>();
        // Only visible options with a selection whose value is not the string "False" are kept;
        // the comparison is case-sensitive, so "false" passes.
        var tableData = optionCollectionList
            .SelectMany(
                x => x.OptionList.Where(y => y.Visible)
                    .Where(y => y.Selected != null && y.Selected.Value != "False")
                    .Select(res =>
                        new
                        {
                            CollectionName = x.CollectionName,
                            OptionName = res.OptionName,
                            SelectedValue = GetOptionValue(res, formatHelper),
                            GroupName = res.GroupName,
                            AdditionalProduct = res.Selected?.SecondaryOrderNumberData
                        }));
        foreach (var group in tableData)
        {
            // Options without a group name are collected under the translated details-and-options
            // heading.
            var groupName = !string.IsNullOrWhiteSpace(group.GroupName) ? group.GroupName : formatHelper.GetTranslatedText("ID_DetailsAndOptions");
            // The order number comes from the secondary order data of the selection; it is empty
            // rather than null when missing, unlike the placeholder row.
            var mlfb = !string.IsNullOrWhiteSpace(group.AdditionalProduct?.OrderNumber) ? group.AdditionalProduct.OrderNumber : string.Empty;
            Option o = new()
            {
                CollectionName = group.CollectionName,
                GroupName = groupName,
                Name = group.OptionName,
                Value = group.SelectedValue,
                Mlfb = mlfb
            };
            result.Add(o);
        }

        return result;
    }

    /// <summary>
    /// Retrieve the value of a given product option.
    /// </summary>
    /// <param name="option">Target option.</param>
    /// <param name="formatHelper">Render types provider.</param>
    /// <returns>The display version of the value.</returns>
    private static string GetOptionValue(IOption option, IFormatHelper formatHelper)
    {
        // Boolean options with no selection show the translated "no"; other types return null in
        // that case. Options reaching here from the list above always have a selection.
        return option.RenderType != RenderTypes.Checkbox
            ? option.Selected?.Value
            : option.Selected is not null
                ? option.Selected?.Value
                : formatHelper.GetTranslatedText("ID_no");
    }
}
