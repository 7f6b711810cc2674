/*
 * Builds a new result status from an existing one: the selected value of one status attribute sets
 * the severity and the other sets the message, so calling it once per attribute combines both.
 */
using Siemens.Sizer.ConfigurationEngineInterface;
using Bravaza.ProductConfigurator.Core.State;
using System.Globalization;

namespace Bravaza.ECS.ConfigurationPlugin;

class ConfigurationStatusBuilder
{
    public ResultStatus UpdateConfigurationStatus(IResultStatus status, ConfigurationAttribute attribute)
    {
        ResultState statusState = status.State;
        string message = status.Message ?? "";

        switch (attribute.Id)
        {
            case "ECSI_STATUS":
                // Starts at Error, so an unselected, empty or unrecognised value yields Error;
                // with several selected matches, the last one wins.
                statusState = ResultState.Error;
                foreach (var item in attribute.Values)
                {
                    if (!item.IsSelected)
                        continue;

                    switch (Convert.ToString(item?.Value, CultureInfo.InvariantCulture))
                    {
                        case "OK":
                            statusState = ResultState.Info;
                            break;
                        case "WARNING":
                            statusState = ResultState.Warning;
                            break;
                    }
                }

                break;
            case "ECSI_STATUS_MESSAGE":
                // Only the first selected value counts; none selected clears the message.
                var selectedValue = attribute.Values.FirstOrDefault(x => x.IsSelected);
                message = Convert.ToString(selectedValue?.Value, CultureInfo.InvariantCulture) ?? "";
                break;
        }

        // Other attribute Ids pass through unchanged, except that a null message becomes empty.
        return new ResultStatus { Message = message, State = statusState };
    }

    public bool IsStatusAttribute(ConfigurationAttribute attribute)
    {
        // Must list the same Ids that UpdateConfigurationStatus handles.
        if (attribute.Id == "ECSI_STATUS" || attribute.Id == "ECSI_STATUS_MESSAGE")
            return true;
        return false;
    }
}
