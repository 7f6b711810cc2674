/*
 * Builds the order-list article text for a geared motor on an axis. GetArticleDescription turns
 * the axis into a service input and requests geared motor data synchronously. It stops early with
 * an empty string when the data is missing or invalid, or with a translated "not available" text
 * when the product is not in the database. Otherwise it reads the gearbox short description from
 * the motor's configuration consequences. The injected extractor then formats the text, with the
 * extractor method chosen from the motor type flags.
 */
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using static Shared.Common.DomainModel.Commons.Formatting;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDataForOrderList;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Type = Shared.Motor.DomainModel.Enums.Type;

namespace Desktop.Motor.UI.Backend.Helpers;

public class GearedArticleDescription : IGearedArticleDescription
{
    private readonly IServiceBase<GetGearedMotorDataForOrderListInput, GetGearedMotorDataForOrderListResult>
        _getMotorDataForOrderList;

    private readonly IConverterDataProviderFactory _converterDataProviderFactory;

    private readonly ISizerGlobalization _sizerGlobalization;
    private readonly IGearedInfoExtractor<GetGearedMotorDataForOrderListResult> _infoExtractor;

    public GearedArticleDescription(
        IServiceBase<GetGearedMotorDataForOrderListInput, GetGearedMotorDataForOrderListResult>
            getMotorDataForOrderList,
        ISizerGlobalization sizerGlobalization, IConverterDataProviderFactory converterDataProviderFactory,
        IGearedInfoExtractor<GetGearedMotorDataForOrderListResult> extractor)
    {
        _getMotorDataForOrderList = getMotorDataForOrderList;
        _sizerGlobalization = sizerGlobalization;
        _converterDataProviderFactory = converterDataProviderFactory;
        _infoExtractor = extractor;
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
        // A null or invalid result yields an empty string, the same output as a motor type that
        // matches no branch in BuildDescriptionText.
        if (motorData == null || !motorData.IsResultValid) return string.Empty;

        if (!motorData.IsAvailableInDb)
            return _sizerGlobalization.GetTranslatedText("ID_Product_Not_Available");
        var motor = readOnlyAxis.GetMotor();

        // The short description is looked up by key. When the key is absent or the stored value is
        // not a string, the cast below gives null and no short-description line is appended.
        var option = motor.GetConfigurationConsequences().TryGetValue(Siemens.Sizer.ConfigurationEngineInterface.ConfigurationConsequenceList.GearboxShortDescription, out var shortOptions);

        return BuildDescriptionText(motorData, shortOptions as string);
    }

    /// <summary>
    /// The order of the checks decides the branch. A type that counts as servo gets the servo text
    /// even if it also carries a converter flag, and a type matching none of the three cases gives
    /// an empty string.
    /// </summary>
    private string BuildDescriptionText(GetGearedMotorDataForOrderListResult result, string? shortoptions)
    {
        if (result.Type.IsTreatedAsServo()) return _infoExtractor.ExtractInfoTreatedAsServo(result, shortoptions);
        if (result.Type.HasFlag(Type.MainsMotorAtConverter))
            return _infoExtractor.ExtractInfoMainsMotorAtConverter(result, shortoptions);
        if (result.Type.HasFlag(Type.ConverterDutyMotor))
            return _infoExtractor.ExtractInfoConverterDutyMotor(result, shortoptions);
        return string.Empty;
    }

    private GetGearedMotorDataForOrderListInput BuildServiceInput(IReadOnlyAxis axis)
    {
        var motor = axis.GetMotor();
        if (motor == null) throw new ArgumentNullException(nameof(motor));
        // The converter data provider is looked up by the axis Id. It goes into the service input
        // together with the selected base type data id, the geared dimensioning specifications
        // read from axis and motor, and the portfolio's gearbox flag and motor solution.
        var converterDataProvider = _converterDataProviderFactory.GetConverterDataProvider(axis.Id);
        var serviceInputReaderFromAdapter =
            new Desktop.Motor.Infrastructure.Factories.ServiceInputFactories.ServiceInputReaderFromAdapter(axis,
                motor);
        return new GetGearedMotorDataForOrderListInput(motor.GetSelectedBaseTypeDataId(),
            serviceInputReaderFromAdapter.ReadGearedDimensioningSpecifications(), converterDataProvider,
            axis.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsPlanetaryDirectGearBoxMotorWithSystemicData,
                    axis.GetPortfolioSettings().GetMotorSolution());
    }
}
