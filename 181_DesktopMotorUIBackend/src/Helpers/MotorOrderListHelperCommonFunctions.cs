/*
 * Shared helpers that build "label value unit" texts and write optional log lines.
 */
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Motor.UI.Backend.Helpers;

public static class MotorOrderListHelperCommonFunctions
{
    /// <summary>
    /// Created once for the type and shared by every call.
    /// </summary>
    private static readonly IUnitGlobalization UnitGlobalization =
        Desktop.Common.Infrastructure.Globalization.UnitGlobalizationFactory.MakeUnitGlobalization();

    /// <summary>
    /// The value is converted into the target unit first. The description id and the returned unit
    /// text are both translated, then joined with single spaces. A null globalization throws before
    /// any conversion.
    /// </summary>
    public static string GetTranslatedValueWithUnit(string uiTextIdDescriptionToTranslate, SZDouble value,
        UnitGroupId unitGroupId, UnitId targetUnitId, ISizerGlobalization globalization)
    {
        ArgumentNullException.ThrowIfNull(globalization);

        var result = "";

        (var sValue, var unitText) =
            UnitGlobalization.ConvertValueToUnit(value, unitGroupId, targetUnitId);

        var ratedPowerCatalogText = globalization.GetTranslatedText(uiTextIdDescriptionToTranslate);
        var strValueUnit = globalization.GetTranslatedText(unitText);

        result += ratedPowerCatalogText + " " + sValue + " " + strValueUnit;
        return result;
    }

    /// <summary>
    /// A null logger drops the message.
    /// </summary>
    public static void LogIfNeeded(ISizerLogger? sizerLogger, string message)
    {
        sizerLogger?.Info(message);
    }
}
