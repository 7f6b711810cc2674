/*
 * Formats a comma-separated one-line description of a non-geared motor, in three variants chosen
 * by the caller: mains motor at converter, treated as servo, and converter-duty motor. The
 * MotorBaseTypeData and MotorInfo overloads first convert their input into a
 * GetMotorDataForOrderListResult and delegate, so all formatting lives in the three result-based
 * methods. Each variant starts with the translated series, adds optional parts only when present
 * so no empty segment appears, and passes the finished text to LogArticleText before returning it.
 */
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.ApplicationServices.SS_GetMotorDataForOrderList;
using Siemens.Sizer.Logging.Interfaces;
using GetMotorDataForOrderListResult = Shared.Motor.ApplicationServices.SS_GetMotorDataForOrderList.GetMotorDataForOrderListResult;
using MotorInfo = Shared.Motor.ApplicationServices.SS_FindAdapterGearedMotorByOrderNumber.MotorInfo;

namespace Desktop.Motor.UI.Backend.Helpers;

public class NonGearedInfoExtractor
    : InfoExtractorBase, INonGearedInfoExtractor<GetMotorDataForOrderListResult>, INonGearedInfoExtractor<MotorBaseTypeData>, INonGearedInfoExtractor<MotorInfo>
{
    /// <summary>
    /// The logger stays null when no logging service is given.
    /// </summary>
    public NonGearedInfoExtractor(ISizerGlobalization globalization, ISizerLogging? sizerLogger, IFeatureToggleState? featureToggleState = null)
        : base(globalization, featureToggleState)
    {
        SizerLogger = sizerLogger?.GetLogger("GearedInfoExtractor");
    }

    /// <summary>
    /// Produces series, rated power if present, poles as two texts joined by a space, shaft height,
    /// then cooling method. For example: "series, power, polesA polesB, height, cooling", or the
    /// same without the power part when RatedPower is null.
    /// </summary>
    public string ExtractInfoMainsMotorAtConverter(GetMotorDataForOrderListResult motorDataForData)
    {
        var infoText = "";
        var series = Translate(motorDataForData.Series);
        infoText += series;
        if (motorDataForData.RatedPower != null)
        {
            var ratedPower = RatedPowerCatalogText(motorDataForData.RatedPower.Value);
            infoText += ", " + ratedPower;
        }

        (string textNUmberOfPolesL10, string textNumberOfPolesL14) = PolesValueText(motorDataForData.NumberOfPoles);
        infoText += ", " + textNUmberOfPolesL10 + " " + textNumberOfPolesL14;

        var shaftHeight = this.ShaftHeightText(motorDataForData.ShaftHeight, motorDataForData.Type);
        infoText += ", " + shaftHeight;

        var coolingMethod = Translate(motorDataForData.CoolingMethod.GetTextId());
        infoText += ", " + coolingMethod;

        LogArticleText(infoText);

        return infoText;
    }

    /// <summary>
    /// Unlike the other variants, it has no poles part. It adds the device version only when it is
    /// not blank, and stall torque and rated power only when present. Rated speed, shaft height and
    /// cooling method always follow.
    /// </summary>
    public string ExtractInfoTreatedAsServo(GetMotorDataForOrderListResult motorDataForData)
    {
        var infoText = "";
        var series = Translate(motorDataForData.Series);
        infoText += series;
        if (!string.IsNullOrWhiteSpace(motorDataForData.DeviceVersion))
        {
            var deviceVersion = Translate(motorDataForData.DeviceVersion);
            infoText += ", " + deviceVersion;
        }

        if (motorDataForData.StallTorque != null)
        {
            var stallTorque = StallTorqueText(motorDataForData.StallTorque.Value);
            infoText += ", " + stallTorque;
        }

        if (motorDataForData.RatedPower != null)
        {
            var ratedPower = RatedPowerCatalogText(motorDataForData.RatedPower.Value);
            infoText += ", " + ratedPower;
        }

        var ratedSpeed = RatedSpeedText(motorDataForData.RatedSpeed);
        infoText += ", " + ratedSpeed;

        var shaftHeight = this.ShaftHeightText(motorDataForData.ShaftHeight, motorDataForData.Type);
        infoText += ", " + shaftHeight;

        var coolingMethod = Translate(motorDataForData.CoolingMethod.GetTextId());
        infoText += ", " + coolingMethod;

        LogArticleText(infoText);

        return infoText;
    }

    /// <summary>
    /// Builds the same sequence of parts as the mains-motor-at-converter variant.
    /// </summary>
    public string ExtractInfoConverterDutyMotor(GetMotorDataForOrderListResult motorDataForData)
    {
        var infoText = "";
        var series = Translate(motorDataForData.Series);
        infoText += series;
        if (motorDataForData.RatedPower != null)
        {
            var ratedPower = RatedPowerCatalogText(motorDataForData.RatedPower.Value);
            infoText += ", " + ratedPower;
        }

        (string textNUmberOfPolesL10, string textNumberOfPolesL14) = PolesValueText(motorDataForData.NumberOfPoles);
        infoText += ", " + textNUmberOfPolesL10 + " " + textNumberOfPolesL14;

        var shaftHeight = this.ShaftHeightText(motorDataForData.ShaftHeight, motorDataForData.Type);
        infoText += ", " + shaftHeight;

        var coolingMethod = Translate(motorDataForData.CoolingMethod.GetTextId());
        infoText += ", " + coolingMethod;

        LogArticleText(infoText);

        return infoText;
    }

    /// <summary>
    /// Converts the input and delegates to the result-based method of the same name.
    /// </summary>
    public string ExtractInfoMainsMotorAtConverter(MotorBaseTypeData motorDataForData)
    {
        return ExtractInfoMainsMotorAtConverter(ConvertToOrderListResult(motorDataForData));
    }

    public string ExtractInfoTreatedAsServo(MotorBaseTypeData motorDataForData)
    {
        return ExtractInfoTreatedAsServo(ConvertToOrderListResult(motorDataForData));
    }

    public string ExtractInfoConverterDutyMotor(MotorBaseTypeData motorDataForData)
    {
        return ExtractInfoConverterDutyMotor(ConvertToOrderListResult(motorDataForData));
    }

    /// <summary>
    /// Converts the input and delegates to the result-based method of the same name.
    /// </summary>
    public string ExtractInfoMainsMotorAtConverter(MotorInfo motorDataForData)
    {
        return ExtractInfoMainsMotorAtConverter(ConvertToOrderListResult(motorDataForData));
    }

    public string ExtractInfoTreatedAsServo(MotorInfo motorDataForData)
    {
        return ExtractInfoTreatedAsServo(ConvertToOrderListResult(motorDataForData));
    }

    public string ExtractInfoConverterDutyMotor(MotorInfo motorDataForData)
    {
        return ExtractInfoConverterDutyMotor(ConvertToOrderListResult(motorDataForData));
    }

    /// <summary>
    /// Database availability comes from ProductAvailableInDatabase, and the final flag is always
    /// true. NumberOfPoles goes through Convert.ToInt32.
    /// </summary>
    private GetMotorDataForOrderListResult ConvertToOrderListResult(MotorBaseTypeData instance)
    {
        return new GetMotorDataForOrderListResult(instance.Type, instance.MotorTechnology, instance.Series,
            instance.InternalMotorType, instance.RatedPower, Convert.ToInt32(instance.NumberOfPoles), instance.CoolingMethod, instance.DeviceVersion, instance.StallTorque, instance.RatedSpeed, instance.ShaftHeight, instance.ProductAvailableInDatabase, true);
    }

    /// <summary>
    /// The series comes from MotorSeriesName, and availability is always passed as true, unlike the
    /// MotorBaseTypeData conversion.
    /// </summary>
    private GetMotorDataForOrderListResult ConvertToOrderListResult(MotorInfo instance)
    {
        return new GetMotorDataForOrderListResult(instance.Type, instance.MotorTechnology, instance.MotorSeriesName,
            instance.InternalMotorType, instance.RatedPower, Convert.ToInt32(instance.NumberOfPoles), instance.CoolingMethod, instance.DeviceVersion, instance.StallTorque, instance.RatedSpeed, instance.ShaftHeight, true, true);
    }
}
