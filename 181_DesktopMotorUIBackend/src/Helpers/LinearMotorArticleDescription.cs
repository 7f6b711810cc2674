/*
 * Builds the order-list article text for a linear motor on an axis, along the same path as the
 * geared variant. It builds the service input from the axis's motor and converter data provider,
 * then requests the data synchronously. Null or invalid data returns an empty string, and a
 * product missing from the database returns a translated "not available" text. Any other result is
 * handed to the linear extractor.
 */
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDataForOrderList;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.Helpers;

public class LinearMotorArticleDescription : ILinearMotorArticleDescription
{
    private readonly IServiceBase<GetLinearMotorDataForOrderListInput, GetLinearMotorDataForOrderListResult>
        _getMotorDataForOrderList;

    private readonly IConverterDataProviderFactory _converterDataProviderFactory;
    private readonly ISizerGlobalization _sizerGlobalization;
    private readonly ILinearMotorInfoExtractor _motorInfoExtractor;

    public LinearMotorArticleDescription(
        IServiceBase<GetLinearMotorDataForOrderListInput, GetLinearMotorDataForOrderListResult>
            getMotorDataForOrderList,
        ISizerGlobalization sizerGlobalization, IConverterDataProviderFactory converterDataProviderFactory,
        ILinearMotorInfoExtractor extractor)
    {
        _getMotorDataForOrderList = getMotorDataForOrderList;
        _sizerGlobalization = sizerGlobalization;
        _converterDataProviderFactory = converterDataProviderFactory;
        _motorInfoExtractor = extractor;
    }

    /// <summary>
    /// A null axis throws ArgumentNullException, and BuildServiceInput throws the same when the
    /// axis has no motor.
    /// </summary>
    public string GetArticleDescription(IReadOnlyAxis readOnlyAxis)
    {
        if (readOnlyAxis == null) throw new ArgumentNullException(nameof(readOnlyAxis));

        var serviceInput = BuildServiceInput(readOnlyAxis);
        var motorData = _getMotorDataForOrderList.RequestSync(serviceInput);
        if (motorData == null || !motorData.IsResultValid) return string.Empty;

        if (!motorData.IsAvailableInDb)
            return _sizerGlobalization.GetTranslatedText("ID_Product_Not_Available");

        return BuildDescriptionText(motorData);
    }

    private string BuildDescriptionText(GetLinearMotorDataForOrderListResult result)
    {
        return _motorInfoExtractor.ExtractInfoForOrderList(result);
    }

    /// <summary>
    /// The input combines the selected linear base type data id, the motor's linear dimensioning
    /// specifications and the converter data provider looked up by the axis Id.
    /// </summary>
    private GetLinearMotorDataForOrderListInput BuildServiceInput(IReadOnlyAxis axis)
    {
        var motor = axis.GetMotor();

        if (motor == null) throw new ArgumentNullException(nameof(motor));

        var converterDataProvider = _converterDataProviderFactory.GetConverterDataProvider(axis?.Id);

        return new GetLinearMotorDataForOrderListInput(motor.GetSelectedLinearBaseTypeDataId(),
            motor.GetLinearMotorDimSpecs(), converterDataProvider);
    }
}
