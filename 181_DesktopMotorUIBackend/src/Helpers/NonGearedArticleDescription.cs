/*
 * Produces the order-list description text for the non-geared motor on an axis. It builds a
 * service input from the axis and motor, requests the motor data synchronously, and then picks one
 * extractor method by the motor type's flags.
 */
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Motor.ApplicationServices.SS_GetMotorDataForOrderList;

namespace Desktop.Motor.UI.Backend.Helpers;

public class NonGearedArticleDescription : INonGearedArticleDescription
{
    private readonly IServiceBase<GetMotorDataForOrderListInput, GetMotorDataForOrderListResult> _getMotorDataForOrderList;
    private readonly IConverterDataProviderFactory _converterDataProviderFactory;
    private readonly ISizerGlobalization _sizerGlobalization;
    private readonly INonGearedInfoExtractor<GetMotorDataForOrderListResult> _motorInfoExtractor;

    public NonGearedArticleDescription(IServiceBase<GetMotorDataForOrderListInput, GetMotorDataForOrderListResult> getMotorDataForOrderList, ISizerGlobalization sizerGlobalization, IConverterDataProviderFactory converterDataProviderFactory, INonGearedInfoExtractor<GetMotorDataForOrderListResult> extractor)
    {
        _getMotorDataForOrderList = getMotorDataForOrderList;
        _sizerGlobalization = sizerGlobalization;
        _converterDataProviderFactory = converterDataProviderFactory;
        _motorInfoExtractor = extractor;
    }

    /// <summary>
    /// Throws for a null axis. Returns empty text for a null or invalid result, and the translated
    /// "not available" text when the product is not in the database.
    /// </summary>
    public string GetArticleDescription(IReadOnlyAxis readOnlyAxis)
    {
        if (readOnlyAxis == null)
        {
            throw new ArgumentNullException(nameof(readOnlyAxis));
        }

        GetMotorDataForOrderListInput input = BuildServiceInput(readOnlyAxis);

        GetMotorDataForOrderListResult result = _getMotorDataForOrderList.RequestSync(input);

        if (result == null || !result.IsResultValid)
        {
            return string.Empty;
        }

        if (!result.IsAvailableInDb)
        {
            return _sizerGlobalization.GetTranslatedText("ID_Product_Not_Available", true);
        }

        return BuildDescriptionText(result);
    }

    private string BuildDescriptionText(GetMotorDataForOrderListResult result)
    {
        // Order matters when several flags are set: servo treatment wins, then mains motor at
        // converter, then converter-duty motor. A type matching none of them gives an empty
        // string.
        if (result.Type.IsTreatedAsServo())
        {
            return _motorInfoExtractor.ExtractInfoTreatedAsServo(result);
        }

        if (result.Type.HasFlag(Shared.Motor.DomainModel.Enums.Type.MainsMotorAtConverter))
        {
            return _motorInfoExtractor.ExtractInfoMainsMotorAtConverter(result);
        }

        if (result.Type.HasFlag(Shared.Motor.DomainModel.Enums.Type.ConverterDutyMotor))
        {
            return _motorInfoExtractor.ExtractInfoConverterDutyMotor(result);
        }

        return string.Empty;
    }

    /// <summary>
    /// Throws ArgumentNullException when the axis has no motor. The input combines the selected
    /// base type id, dimensioning specifications, motor solution, standard supply system and the
    /// converter data provider for the axis id.
    /// </summary>
    private GetMotorDataForOrderListInput BuildServiceInput(IReadOnlyAxis axis)
    {
        var motor = axis.GetMotor();

        if (motor == null)
        {
            throw new ArgumentNullException(nameof(motor));
        }

        var motorSolution = axis.GetPortfolioSettings().GetMotorSolution();

        var converterDataProvider = _converterDataProviderFactory.GetConverterDataProvider(axis?.Id);
        var inputReader = new ServiceInputReaderFromAdapter(axis, motor);

        return new GetMotorDataForOrderListInput(
            motor.GetSelectedBaseTypeDataId(),
            inputReader.ReadDimensioningSpecifications(),
            motorSolution,
            inputReader.ReadStandardSupplySystem(),
            converterDataProvider);
    }
}
