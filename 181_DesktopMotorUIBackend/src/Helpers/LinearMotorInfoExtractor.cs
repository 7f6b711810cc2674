/*
 * Formats linear motor data into one comma-separated article line. The parts are the translated
 * series, the primary section label, version, cooling method, rated force and maximum force. The
 * base-type entry point maps base type data into an order-list result first, then goes through the
 * same formatting.
 */
using Desktop.Motor.Infrastructure.Globalization;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDataForOrderList;
using Shared.Motor.DomainModel.LinearMotor;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Backend.Helpers;

public class LinearMotorInfoExtractor : InfoExtractorBase, ILinearMotorInfoExtractor
{
    public LinearMotorInfoExtractor(ISizerGlobalization globalization,  ISizerLogging sizerLogger, IFeatureToggleState? featureToggleState = null) : base(globalization, featureToggleState) =>
        SizerLogger = sizerLogger?.GetLogger(nameof(GearedInfoExtractor));

    /// <summary>
    /// A null input returns an empty string and logs nothing.
    /// </summary>
    public string ExtractInfoForOrderList(GetLinearMotorDataForOrderListResult? motorDataForData)
    {
        var text = "";

        if (motorDataForData is null)
        {
            return text;
        }


        //series
        var series = Translate(motorDataForData.Series);
        text += series;

        //primary section
        var primarySection= Translate("ID_PrimarySection");
        text += $", {primarySection}";

        //version
        var deviceVersion = Translate(motorDataForData.Version);
        text += $", {deviceVersion}";


        //cooling method
        var cooling = Translate(motorDataForData.CoolingMethodLinear.GetTextId());
        text += $", {cooling}";


        //Rated force
        var ratedPowerText = RatedForceText(new SZDouble(motorDataForData.RatedForce));
        text += $", {ratedPowerText}";


        var maxForceText = MaxForceText(new SZDouble(motorDataForData.MaxForce));
        text += $", {maxForceText}";

        LogArticleText(text);

        return text;
    }

    public string ExtractInfoForSearchFromOrderNumber(LinearMotorBaseTypeData baseTypeData)
    {
        var getLinearMotorDataForOrderListResult = ConvertToOrderListResult(baseTypeData);
        return ExtractInfoForOrderList(getLinearMotorDataForOrderListResult);
    }

    /// <summary>
    /// The arguments are positional. The database availability flag comes from the base type data,
    /// and the final argument is fixed at true.
    /// </summary>
    private GetLinearMotorDataForOrderListResult ConvertToOrderListResult(LinearMotorBaseTypeData instance)
    {
        return new GetLinearMotorDataForOrderListResult(
            instance.SeriesName,
            instance.DeviceVersion,
            instance.CoolingMethod,
            instance.RatedForce.Value,
            instance.MaxForce.Value,
            instance.ProductAvailableInDatabase,
            true
        );
    }
}
