/*
 * Declares the queries that load motor data from a SizerContext passed in by the caller, so
 * opening and disposing the context stays with the caller. Selection works in two steps. First,
 * base types are narrowed to ids using order-number matches, voltage information, filter,
 * dimensioning and portfolio settings. Then those ids are turned into motor product data. Other
 * members return a single motor, its basic or operational data, or an alternative motor, found by
 * order number and short options.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Database.Infrastructure.DbContext;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;

namespace Shared.Database.Infrastructure.Adapters.Motor;

public interface IMotorQueries
{
    List<int> GetRelevantMotorBaseTypeIds(
        SizerContext context,
        IReadOnlyDictionary<string, List<string>> matchOrderNumbers,
        IMotorOrDriveSystemVoltageInformation voltageInfo,
        ProductFilterSettings filterSettings,
        MotorDimensioningSpecifications dimSpecs,
        MotorPortfolioSelectionSettings portfolioSettings);

    /// <summary>
    /// Takes the ids from GetRelevantMotorBaseTypeIds along with the same filter inputs, plus an
    /// optional connection and supply system. The token lets a long load be cancelled.
    /// </summary>
    List<MotorProductData> GetMotorProductsFromBaseTypeIds(
        SizerContext context,
        List<int> baseTypeIds,
        Connection? motorConnection,
        IReadOnlyDictionary<string, List<string>> matchOrderNumbers,
        IMotorOrDriveSystemVoltageInformation voltageInfo,
        ProductFilterSettings filterSettings,
        MotorDimensioningSpecifications dimSpecs,
        MotorPortfolioSelectionSettings portfolioSettings,
        StandardSupplySystem? standardSupplySystem,
        CancellationToken cancelToken);

    /// <summary>
    /// The two overloads differ in how voltage is supplied. This one takes an optional terminal
    /// voltage and fcSeriesId directly, and the next one takes a voltage information object
    /// instead.
    /// </summary>
    MotorProductData GetMotorByConditions(
        SizerContext context,
        MotorBaseTypeId motorBaseTypeId,
        double? terminalVoltage,
        Connection? motorConnection,
        int? fcSeriesId,
        MotorDimensioningSpecifications dimSpecs,
        StandardSupplySystem standardSupplySystem,
        CancellationToken cancelToken);

    MotorProductData GetMotorByConditions(
        SizerContext context,
        MotorBaseTypeId motorBaseTypeId,
        Connection? motorConnection,
        IMotorOrDriveSystemVoltageInformation motorVoltageInfo,
        MotorDimensioningSpecifications dimSpecs,
        StandardSupplySystem standardSupplySystem,
        CancellationToken cancelToken);

    /// <summary>
    /// Both terminalVoltage and fcSeriesId are nullable, so callers may leave either one open.
    /// </summary>
    MotorOperationalData GetMatchingOperationalData(
        SizerContext context,
        string matchOrderNumber,
        string shortOptions,
        MotorDimensioningSpecifications dimSpecs,
        double? terminalVoltage,
        int? fcSeriesId);

    MotorBasicData GetMotorBasicData(
        SizerContext context,
        MotorBaseTypeId motorBaseTypeId,
        CancellationToken cancelToken);

    /// <summary>
    /// Returns a list, since the signature allows several motors for one order number under the
    /// given portfolio settings.
    /// </summary>
    List<MotorProductData> GetMotorsWithMatchingOrderNumber(
        SizerContext context,
        string matchOrderNumber,
        MotorPortfolioSelectionSettings portfolioSettings,
        CancellationToken cancelToken);

    (ProductId productId, int seriesId) FindMotorBaseTypeMatchingOrderNumberAndShortOptions(
        SizerContext context,
        string matchOrderNumber,
        string matchShortOptions,
        MotorSolution? motorSolution);

    /// <summary>
    /// Unlike the other members, this takes a fixed frequency, a voltage and an OptimizedFor choice
    /// instead of settings objects.
    /// </summary>
    MotorProductData GetAlternativeMotor(
        SizerContext context,
        string orderNumber,
        string shortOptions,
        int motorFrequency,
        double voltageForOperationalDataAndCurves,
        OptimizedFor optimizedFor);

}
