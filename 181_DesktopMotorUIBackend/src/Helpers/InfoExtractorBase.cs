/*
 * Holds the formatting helpers shared by the geared and linear extractors. The value helpers pair
 * a translated label with a value converted to a fixed unit through
 * MotorOrderListHelperCommonFunctions. Translate looks texts up in the injected globalization.
 * LogArticleText writes the finished text only when a feature toggle allows it. Derived classes
 * set SizerLogger in their own constructors.
 */
using Desktop.Motor.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons;
using static Shared.Common.DomainModel.Commons.Formatting;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel.Enums;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling;
using UnitGroupId = Siemens.Sizer.UnitHandling.Ids.UnitGroupId;
using Type = Shared.Motor.DomainModel.Enums.Type;

namespace Desktop.Motor.UI.Backend.Helpers;

public class InfoExtractorBase
{
    protected ISizerGlobalization Globalization;
    protected ISizerLogger? SizerLogger;
    protected IFeatureToggleState? FeatureToggleState;

    public InfoExtractorBase(ISizerGlobalization globalization, IFeatureToggleState? featureToggleState = null)
    {
        Globalization = globalization;
        FeatureToggleState = featureToggleState;
    }

    /// <summary>
    /// Each value helper passes a text id, the value, its unit group and the display unit. The
    /// output has the form "label value unit", here the translated rated speed label followed by
    /// the value in revolutions per minute.
    /// </summary>
    protected string RatedSpeedText(SZDouble ratedSpeed)
    {
        var ratedSpeedText = MotorOrderListHelperCommonFunctions.GetTranslatedValueWithUnit("ID_RatedSpeed", ratedSpeed, UnitGroupId.Speed,
            Siemens.Sizer.UnitHandling.Ids.UnitId.RevolutionsPerMinute, Globalization);

        return ratedSpeedText;
    }

    protected string RatedPowerCatalogText(SZDouble ratedPower)
    {
        var ratedPowerText = MotorOrderListHelperCommonFunctions.GetTranslatedValueWithUnit("ID_Motor_power",
            ratedPower, UnitGroupId.Power,
            Siemens.Sizer.UnitHandling.Ids.UnitId.Kilowatt, Globalization);
        return ratedPowerText;
    }

    protected string RatedForceText(SZDouble ratedForce)
    {
        var ratedForceText = MotorOrderListHelperCommonFunctions.GetTranslatedValueWithUnit("ID_Motor_RatedForce",
            ratedForce, UnitGroupId.Force,
            Siemens.Sizer.UnitHandling.Ids.UnitId.Newton, Globalization);
        return ratedForceText;
    }

    protected string MaxForceText(SZDouble maxForce)
    {
        var ratedForceText = MotorOrderListHelperCommonFunctions.GetTranslatedValueWithUnit("ID_Motor_MaxForce",
            maxForce, UnitGroupId.Force,
            Siemens.Sizer.UnitHandling.Ids.UnitId.Newton, Globalization);
        return ratedForceText;
    }

    /// <summary>
    /// The label id comes from SpecialUiTexts and depends on the motor type, while the value is
    /// always shown in millimetres.
    /// </summary>
    protected string ShaftHeightText(SZDouble shaftHeight, Type type)
    {
        var shaftHeightText = MotorOrderListHelperCommonFunctions.GetTranslatedValueWithUnit(SpecialUiTexts.GetTextIdForMotorSize(type),
            shaftHeight, UnitGroupId.Length, Siemens.Sizer.UnitHandling.Ids.UnitId.Millimeter, Globalization);
        return shaftHeightText;
    }

    protected string StallTorqueText(SZDouble stallTorque)
    {
        var stallTorqueText = MotorOrderListHelperCommonFunctions.GetTranslatedValueWithUnit("ID_StaticTorque", stallTorque, UnitGroupId.Torque,
            Siemens.Sizer.UnitHandling.Ids.UnitId.CatalogRoundedMinus1NewtonMetre, Globalization);

        return stallTorqueText;
    }

    protected string Translate(string input)
    {
        var result = Globalization.GetTranslatedText(input);

        return result;
    }

    protected void LogArticleText(string result)
    {
        // A missing toggle state counts as disabled, so without it nothing is logged.
        if (FeatureToggleState?.EnableArticleTextLogging??false)
        {
            MotorOrderListHelperCommonFunctions.LogIfNeeded(SizerLogger, $"ArticleText - {result}");
        }
    }

    /// <summary>
    /// A pole count of 4 gives ("4", translated "ID_Poles"). The number itself is written without
    /// culture formatting.
    /// </summary>
    protected (string Poles, string PoleText) PolesValueText(int numberOfPoles)
    {
        var polesValue = $"{numberOfPoles}";
        var polesText = Translate("ID_Poles");
        return (polesValue, polesText);
    }
}
