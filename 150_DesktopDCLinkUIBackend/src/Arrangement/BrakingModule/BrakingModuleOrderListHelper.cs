/*
 * Builds the text lines shown in the order list for a braking module and for its braking resistor.
 * The module text comes from database data plus translated fragments, joined by commas: heading,
 * integrated resistor or not, construction type, then a formatted peak power. The resistor text
 * comes from running the configurator again for the module and taking the article text of the
 * secondary order number that matches.
 */
using System.Globalization;
using System.Linq;
using System.Text;
using Shared.Common.Infrastructure.Globalization;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;
using Shared.Common.ApplicationServices.Commons;
using Shared.Converter.DomainServices.Interfaces.Database;
using System.Threading;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.DCLink.UI.Backend.Arrangement.BrakingModule;

public static class BrakingModuleOrderListHelper
{
    #region Braking Module
    /// <summary>
    /// Returns an empty string when the adapter is missing or the order number is not found.
    /// Hyphens are stripped before the lookup, so "A-B-C" is searched as "ABC". orderNumber must
    /// not be null.
    /// </summary>
    public static string GetOrderListDescriptionForBrakingModule(string orderNumber, IDBAdapterForFreqConv dbAdapter, ISizerGlobalization globalization, CultureInfo culture)
    {
        var descriptionText = new StringBuilder();

        if (dbAdapter == null)
        {
            return descriptionText.ToString();
        }

        var moduleData = dbAdapter.GetBrakingModuleDataByOrderNumber(orderNumber.Replace("-", ""));
        if (moduleData == null)
        {
            return descriptionText.ToString();
        }

        descriptionText.Append(globalization.GetTranslatedText("ID_BrakingModule_OrderList", culture, true));
        descriptionText.Append(", ");
        if (moduleData.IntegratedBrakingResistor)
        {
            descriptionText.Append(globalization.GetTranslatedText("ID_BrakingModule_OrderList_WithIntegratedBrakingResistor", culture, true));
        }
        else
        {
            descriptionText.Append(globalization.GetTranslatedText("ID_BrakingModule_OrderList_WithoutIntegratedBrakingResistor", culture, true));
        }
        descriptionText.Append(", ");
        descriptionText.Append(moduleData.TypeOfConstruction.ToString());
        descriptionText.Append(", ");
        // The peak power is inserted into a translated format string, and 0 is used when none is
        // stored. Because AppendFormat is given no provider, the number is formatted with the
        // thread's current culture, not with the culture parameter.
        descriptionText.AppendFormat(globalization.GetTranslatedText("ID_BrakingModule_OrderList_PeakPower", culture, true), moduleData.PeakPower?.Value ?? 0d);

        return descriptionText.ToString();
    }
    #endregion
    #region Braking Resistor
    /// <summary>
    /// Returns an empty string only when the adapter or the module is missing. It returns null when
    /// the configuration, its secondary order numbers or a matching entry is absent. A configurator
    /// must be supplied.
    /// </summary>
    public static string GetOrderListDescriptionForBrakingResistor(string orderNumber, IBrakingModule brakingModule, IConfigurator configurator, IDBAdapterForFreqConv dbAdapter, CultureInfo culture)
    {
        if (dbAdapter == null || brakingModule == null)
        {
            return string.Empty;
        }

        var seriesId = dbAdapter.GetBrakingModuleDataById(brakingModule.GetModuleId())?.SeriesId;

        // The module's context parameters are extended with its series id, which is null when the
        // module id is not in the database.
        var parameters = brakingModule.GetBrakingModuleConfigContextParameters();
        parameters.Add(ConfigContextList.SeriesID, seriesId);
        var configContext = new ConfigContext(parameters);

        var configuration = configurator.GetConfiguration(brakingModule.GetOrderNumbersForConfiguration(),
                configContext, culture, CancellationToken.None);

        // Hyphens are stripped so the number matches the form stored in the configuration. Equals
        // is an exact, case-sensitive comparison.
        orderNumber = orderNumber?.Replace("-", "");
        return configuration?.OrderNumbers?.SecondaryOrderNumbers?.FirstOrDefault(x => x.OrderNumber.Equals(orderNumber))?.ArticleText;
    }
    #endregion
}
