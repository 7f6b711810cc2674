/*
 * Formats geared motor data into one comma-separated article line, optionally followed by the
 * gearbox short description on a new line. There are two families of entry points. One takes the
 * flat order-list result; the other takes nested geared motor or drive system data, flattens it
 * with ConvertToOrderListResult and forwards to the first. Converter-duty motors get exactly the
 * same text as mains motors at a converter. Labels and series names are translated, and each
 * finished text is passed to LogArticleText.
 */
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Shared.Common.DomainModel.Commons;
using static Shared.Common.DomainModel.Commons.Formatting;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDataForOrderList;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling;
using UnitGroupId = Siemens.Sizer.UnitHandling.Ids.UnitGroupId;

namespace Desktop.Motor.UI.Backend.Helpers;

public class GearedInfoExtractor : InfoExtractorBase, IGearedInfoExtractor<GetGearedMotorDataForOrderListResult>,
    IGearedInfoExtractor<GearedMotorOrDriveSystemData>
{
    /// <summary>
    /// The logger is named after this class. A null sizerLogger leaves SizerLogger null, and
    /// logging then does nothing.
    /// </summary>
    public GearedInfoExtractor(ISizerGlobalization globalization, ISizerLogging sizerLogger,
        IFeatureToggleState? featureToggleState = null) : base(globalization, featureToggleState) =>
        SizerLogger = sizerLogger?.GetLogger(nameof(GearedInfoExtractor));

    /// <summary>
    /// Parts are appended in a fixed order: series, gearbox type with short type, internal motor
    /// type if not empty, rated power if present, poles, ratio, cooling method, and service factor
    /// if present. For example, a 4-pole motor with ratio 12.5 gives "…, 4 &lt;Poles&gt;,
    /// &lt;Ratio&gt; 12.50, &lt;Cooling&gt;…" with the labels translated.
    /// </summary>
    public string ExtractInfoMainsMotorAtConverter(GetGearedMotorDataForOrderListResult motorDataForData,
        string? gearboxShortDescription)
    {
        var result = string.Empty;

        var motorSeries = Translate(motorDataForData.MotorSeries);
        result += motorSeries;

        var gearboxTypeText = GearboxTypeText(motorDataForData, out var gearboxTypeShort);

        result += $", {gearboxTypeText} {gearboxTypeShort}";

        var internalMotorType = motorDataForData.InternalMotorType;
        if (!string.IsNullOrEmpty(internalMotorType))
        {
            result += $", {internalMotorType}";
        }
        if (motorDataForData.MotorRatedPower is not null)
        {
            var ratedPowerText = RatedPowerCatalogText(motorDataForData.MotorRatedPower.Value);
            result += $", {ratedPowerText}";
        }

        var (polesValue, polesText) = PolesValueText(motorDataForData.MotorNumberOfPoles);
        result += $", {polesValue} {polesText}";

        var (ratioUnit, gearboxRatio) = GearboxRatioText(motorDataForData);
        result += $", {ratioUnit} {gearboxRatio}";

        var coolingMethod = Translate(CoolingMethodEnumExtension.GetTextId(motorDataForData.MotorCoolingMethod));
        result += $", {coolingMethod}";

        if (motorDataForData.GearboxServiceFactor.HasValue)
        {
            var (serviceFactorText, serviceFactor) = ServiceFactorText(motorDataForData);

            result += $", {serviceFactorText} {serviceFactor}";
        }

        // "\r\n" puts the short description on its own line. A null or empty description adds
        // nothing.
        if (!string.IsNullOrEmpty(gearboxShortDescription))
        {
            result += "\r\n" + gearboxShortDescription;
        }

        LogArticleText(result);

        return result;
    }

    /// <summary>
    /// The ratio is formatted with 2 fixed decimal places in the current culture. So 12.5 becomes
    /// "12.50", or "12,50" where the culture uses a decimal comma.
    /// </summary>
    private (string RatioUnit, string GearboxRatio) GearboxRatioText(
        GetGearedMotorDataForOrderListResult motorDataForData)
    {
        var ratioUnit = Translate("ID_GearboxRatio");
        var gearboxRatio = GuiRelevant.Value2StringWithFixDecimalPlaces(motorDataForData.GearboxRatio, 2, Globalization.GetCurrentCulture());
        return (ratioUnit, gearboxRatio);
    }

    /// <summary>
    /// Servo text order: series, gearbox type with short type, device version when not blank, stall
    /// torque and rated speed when present, then ratio and cooling. Unlike the mains variant, it
    /// carries no internal type, power, poles or service factor.
    /// </summary>
    public string ExtractInfoTreatedAsServo(GetGearedMotorDataForOrderListResult motorDataForData,
        string? gearboxShortDescription)
    {
        var series = Translate(motorDataForData.MotorSeries);
        var gearboxTypeText = GearboxTypeText(motorDataForData, out var gearboxTypeShort);

        var deviceVersion = string.Empty;
        if (!string.IsNullOrWhiteSpace(motorDataForData.DeviceVersion))
        {
            deviceVersion = $", {Translate(motorDataForData.DeviceVersion)}";
        }

        // deviceVersion either already starts with its own comma or is empty, so it is inserted
        // after a plain space without another separator.
        var result = $"{series}, {gearboxTypeText} {gearboxTypeShort} {deviceVersion}";

        if (motorDataForData.MotorStallTorque is not null)
        {
            var stallTorqueText = StallTorqueText(motorDataForData.MotorStallTorque.Value);
            result += $", {stallTorqueText}";
        }

        if (motorDataForData.MotorRatedSpeed is not null)
        {
            var ratedSpeedText = RatedSpeedText(motorDataForData.MotorRatedSpeed.Value);
            result += $", {ratedSpeedText}";
        }

        var (ratioUnit, gearboxRatio) = GearboxRatioText(motorDataForData);
        result += $", {ratioUnit} {gearboxRatio}";

        var coolingMethod = Translate(CoolingMethodEnumExtension.GetTextId(motorDataForData.MotorCoolingMethod));
        result += $", {coolingMethod}";

        if (!string.IsNullOrEmpty(gearboxShortDescription))
        {
            result += "\r\n" + gearboxShortDescription;
        }

        LogArticleText(result);
        return result;
    }

    /// <summary>
    /// Only the gearbox type is translated. The short type is passed back unchanged through the out
    /// parameter.
    /// </summary>
    private string GearboxTypeText(GetGearedMotorDataForOrderListResult motorDataForData,
        out string gearboxTypeShort)
    {
        var gearboxType = Translate(motorDataForData.GearboxType);

        gearboxTypeShort = motorDataForData.GearboxTypeShort;
        return gearboxType;
    }

    public string ExtractInfoConverterDutyMotor(GetGearedMotorDataForOrderListResult motorDataForData,
        string? gearboxShortDescription)
    {
        return ExtractInfoMainsMotorAtConverter(motorDataForData, gearboxShortDescription);
    }

    /// <summary>
    /// Callers check GearboxServiceFactor.HasValue first, so GetValueOrDefault reads the real value
    /// here. It is formatted with 3 as the precision argument in the current culture.
    /// </summary>
    private (string ServiceFactorText, string ServiceFactor) ServiceFactorText(
        GetGearedMotorDataForOrderListResult motorDataForData)
    {
        var serviceFactorText = Translate("ID_Gearbox_service_factor_orderlist");
        var serviceFactor = GuiRelevant.Value2String(motorDataForData.GearboxServiceFactor!.GetValueOrDefault(), 3, Globalization.GetCurrentCulture());
        return (serviceFactorText, serviceFactor);
    }

    /// <summary>
    /// Flattens the nested product data and gearbox data into an order-list result. Validity and
    /// database availability are set to true, so the result always counts as valid and available.
    /// The pole count is converted to int with Convert.ToInt32.
    /// </summary>
    private GetGearedMotorDataForOrderListResult ConvertToOrderListResult(
        GearedMotorOrDriveSystemData gearedMotorOrDriveSystemData)
    {
        return new GetGearedMotorDataForOrderListResult(
            type: gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.BasicData.Type,
            motorTechnology: gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.BasicData
                .MotorTechnology,
            motorSeries: gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.BasicData.SeriesName,
            internalMotorType: gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.BasicData
                .InternalMotorType,
            motorRatedPower: gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.OperationalData
                .RatedPower,
            motorNumberOfPoles: Convert.ToInt32(gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData
                .BasicData.NumberOfPoles),
            motorCoolingMethod: gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.BasicData
                .CoolingMethod,
            deviceVersion: gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.BasicData
                .DeviceVersion,
            motorStallTorque: gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.OperationalData
                .StallTorque,
            motorRatedSpeed: gearedMotorOrDriveSystemData.MotorCompleteDimensioningData.ProductData.OperationalData
                .RatedSpeed,
            gearboxType: gearedMotorOrDriveSystemData.GearBoxData.Type,
            gearboxTypeShort: gearedMotorOrDriveSystemData.GearBoxData.ShortType,
            gearboxRatio: gearedMotorOrDriveSystemData.GearBoxData.Ratio,
            gearboxServiceFactor: gearedMotorOrDriveSystemData.GearBoxData.ServiceFactor,
            isResultValid: true,
            isAvailableInDb: true);
    }


    /// <summary>
    /// Each overload taking GearedMotorOrDriveSystemData converts first and then calls the matching
    /// order-list overload. Both input kinds therefore give identical text for the same data.
    /// </summary>
    public string ExtractInfoMainsMotorAtConverter(GearedMotorOrDriveSystemData motorDataForData,
        string? gearboxShortDescription)
    {
        var orderListResult = ConvertToOrderListResult(motorDataForData);

        return ExtractInfoMainsMotorAtConverter(orderListResult, gearboxShortDescription);
    }

    public string ExtractInfoTreatedAsServo(GearedMotorOrDriveSystemData motorDataForData,
        string? gearboxShortDescription)
    {
        var orderListResult = ConvertToOrderListResult(motorDataForData);

        return ExtractInfoTreatedAsServo(orderListResult, gearboxShortDescription);
    }

    public string ExtractInfoConverterDutyMotor(GearedMotorOrDriveSystemData motorDataForData,
        string? gearboxShortDescription)
    {
        var orderListResult = ConvertToOrderListResult(motorDataForData);

        return ExtractInfoConverterDutyMotor(orderListResult, gearboxShortDescription);
    }
}
