using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.DQ.UI.Backend.Models;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.DQ.DomainServices.Interfaces.Database;

namespace Desktop.DQ.UI.Backend.Helpers;
/// <summary>
/// Builds order-list descriptions for DriveCliq articles. Each method returns an empty string
/// instead of throwing when an input is null or the article is not found.
/// </summary>
public static class DriveCliqOrderListHelper
{
    /// <summary>
    /// Gets the article description for DQ products directly from database using the provided adapter.
    /// </summary>
    /// <param name="mlfb">Article MLFB.</param>
    /// <param name="dbAdapterForDriveCliq">Database adapter for DriveCliq queries.</param>
    /// <param name="globalization">Globalization service for translations.</param>
    /// <returns>Formatted article description or empty string if not found.</returns>
    public static string GetArticleDescriptionForDqFromDatabase(
        string mlfb,
        IDBAdapterForDriveCliq dbAdapterForDriveCliq,
        ISizerGlobalization globalization)
    {
        if (string.IsNullOrEmpty(mlfb) || dbAdapterForDriveCliq == null || globalization == null)
        {
            return string.Empty;
        }

        // Database lookups use the order number without hyphens, so the MLFB is normalised first
        // and the same key serves both the accessory and the cable lookup.
        string mlfbWithoutHyphen = ArticleWithQuantity.RemoveHyphens(mlfb);

        // Check if it's an accessory
        Shared.DQ.DomainModel.DriveCliqAccessory accessory = dbAdapterForDriveCliq.GetDriveCliqAccessory(mlfbWithoutHyphen);
        // Accessories are checked before cables. An order number that matches an accessory never
        // reaches the cable path or gets a length suffix.
        if (accessory != null)
        {
            return globalization.GetTranslatedText(accessory.Description, true);
        }

        // Check if it's a cable
        Shared.DQ.DomainModel.DriveCliqCable cable = dbAdapterForDriveCliq.GetDriveCliqCableByOrderNumber(mlfbWithoutHyphen);
        if (cable == null)
        {
            return string.Empty;
        }

        Shared.DQ.DomainModel.DriveCliqLengthConfigurator lengthConfigurator = new Shared.DQ.DomainModel.DriveCliqLengthConfigurator();
        Shared.Common.Infrastructure.Globalization.IUnitGlobalization unitGlobalization = UnitGlobalizationFactory.MakeUnitGlobalization();

        // Start with cable description
        string desc = globalization.GetTranslatedText(cable.Description, true);

        // Handle variable cable length
        CultureInfo culture = globalization.GetCurrentCulture();

        // Fixed-length cables take their length from the database. A missing fixed length prints
        // as 0 rather than being skipped.
        if (cable.LengthStep == Shared.DQ.DomainModel.Enums.DriveCliqLengthStep.Fixed) // Fixed length cable
        {
            desc += ", " + ((decimal)(cable.FixedLength?.Value ?? 0.0)).ToString(culture) +
                    globalization.GetTranslatedText(unitGlobalization.GetUnitText(Siemens.Sizer.UnitHandling.Ids.UnitId.Meter), culture, true);
        }
        else
        {
            // Configurable cables encode their length in the order number, so it is parsed back
            // from the hyphen-free MLFB.
            double length = lengthConfigurator.ParseOrderNumber(mlfbWithoutHyphen);
            // The decimal cast gives a shorter culture-formatted number than double, e.g. 2.5
            // prints as "2,5" under German culture, followed by the translated metre unit.
            desc += ", " + ((decimal)length).ToString(culture) +
                    globalization.GetTranslatedText(unitGlobalization.GetUnitText(Siemens.Sizer.UnitHandling.Ids.UnitId.Meter), culture, true);
        }

        return desc;
    }

    /// <summary>
    /// Gets the article description for DQ additional articles from a CE context.
    /// This overload extracts the MLFB from the IReadOnlyArticle and uses the database to get the description.
    /// </summary>
    /// <param name="article">The article.</param>
    /// <param name="dbAdapterForDriveCliq">Database adapter for DriveCliq queries.</param>
    /// <param name="globalization">Globalization service for translations.</param>
    /// <returns>Formatted article description or empty string if not found.</returns>
    public static string GetArticleDescriptionForDqAdditionalArticle(
        IReadOnlyArticle article,
        IDBAdapterForDriveCliq dbAdapterForDriveCliq,
        ISizerGlobalization globalization)
    {
        if (article == null || dbAdapterForDriveCliq == null || globalization == null)
        {
            return string.Empty;
        }

        return GetArticleDescriptionForDqFromDatabase(
            article.Mlfb,
            dbAdapterForDriveCliq,
            globalization);
    }
    /// <summary>
    /// Hub descriptions come from the control-electronics database, not the DriveCliq adapter.
    /// </summary>
    public static string GetArticleDescriptionForDriveCliqHub(IReadOnlyArticle article,
        Shared.CE.DomainServices.Interfaces.Database.IDBAdapterForControlElectronics dbAdapterForControlElectronics,
        ISizerGlobalization globalization)
    {
        if (article == null || dbAdapterForControlElectronics == null || globalization == null)
        {
            return string.Empty;
        }

        string mlfbWithoutHyphen = ArticleWithQuantity.RemoveHyphens(article.Mlfb);
        Shared.Converter.DomainModel.FrequencyConverter.DriveCliqHubData? driveCliqHubData = dbAdapterForControlElectronics.GetDriveCliqHubDataFromOrderNumber(mlfbWithoutHyphen);

        if (driveCliqHubData == null)
        {
            return string.Empty;
        }

        return globalization.GetTranslatedText(driveCliqHubData.Description, true);
    }
}
