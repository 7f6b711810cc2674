using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.CurrentMap;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ThermalParameterData;
using Shared.Motor.DomainModel.VoltageData;
using System.Collections.Generic;
using System.Threading;

namespace Shared.Motor.DomainServices.Interfaces.Database
{
    /// <summary>
    /// Database adapter that encapsulate database communication for fetching motor data. Database implementation is not known
    /// </summary>
    public interface IDBAdapterForMotors
    {
        /// <summary>
        /// Retrieves a list of motor from database using the specified filters
        /// </summary>
        /// <param name="voltageInfo">The input voltage of the motor</param>
        /// <param name="filterSettings">The filter criteria</param>
        /// <param name="dimSpecs"></param>
        /// <param name="portfolioSettings"></param>
        /// <param name="standardSupplySystem">StandardSystem-Code from Configurator</param>
        /// <param name="cancelToken">cancellation token for DB access</param>
        /// <returns></returns>
        IReadOnlyList<MotorProductData> GetRelevantMotors(
            IMotorOrDriveSystemVoltageInformation voltageInfo,
            ProductFilterSettings filterSettings,
            MotorDimensioningSpecifications dimSpecs,
            MotorPortfolioSelectionSettings portfolioSettings,
            StandardSupplySystem standardSupplySystem,
            CancellationToken cancelToken = default);

        /// <summary>
        /// Retrieves a list of motors matching the specified actualConnection state (bool false=star, true=delta)
        /// </summary>
        IReadOnlyList<MotorProductData> GetRelevantMotors(
            IMotorOrDriveSystemVoltageInformation voltageInfo,
            Connection motorConnection,
            ProductFilterSettings filterSettings,
            MotorDimensioningSpecifications dimSpecs,
            MotorPortfolioSelectionSettings portfolioSettings,
            CancellationToken cancelToken);

        /// <summary>
        /// Returns a list of geared motors of the linked order number
        /// </summary>
        /// <param name="voltageInfo"></param>
        /// <param name="matchOrderNumbers"></param>
        /// <param name="filterSettings"></param>
        /// <param name="dimSpecs"></param>
        /// <param name="portfolioSettings"></param>
        /// <param name="standardSupplySystem"></param>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        List<MotorProductData> GetRelevantGearedMotors(IMotorOrDriveSystemVoltageInformation voltageInfo,
            IReadOnlyDictionary<string, List<string>>? matchOrderNumbers,
            ProductFilterSettings filterSettings,
            MotorDimensioningSpecifications dimSpecs,
            MotorPortfolioSelectionSettings portfolioSettings,
            StandardSupplySystem standardSupplySystem,
            CancellationToken cancelToken = default);

        /// <summary>
        /// Returns the motor with the specified conditions
        /// </summary>
        /// <returns></returns>
        MotorProductData? GetMotorByConditions(
            MotorBaseTypeId motorBaseTypeId,
            double voltageForOperationalDataAndCurves,
            int? fcSeriesId,
            MotorDimensioningSpecifications motorDimensioningSpecifications,
            MotorSolution motorSolution,
            CancellationToken cancelToken);

        /// <summary>
        /// Returns the motor with the specified conditions (order by Pole speed frequencies etc.)
        /// </summary>
        /// <param name="motorBaseTypeId"></param>
        /// <param name="voltageForOperationalDataAndCurves"></param>
        /// <param name="motorConnection"></param>
        /// <param name="fcSeriesId"></param>
        /// <param name="motorDimensioningSpecifications"></param>
        /// <param name="motorSolution"></param>
        /// <param name="standardSupplySystem"></param>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        MotorProductData? GetMotorByConditions(
            MotorBaseTypeId motorBaseTypeId,
            double voltageForOperationalDataAndCurves,
            Connection motorConnection,
            int? fcSeriesId,
            MotorDimensioningSpecifications motorDimensioningSpecifications,
            MotorSolution motorSolution,
            StandardSupplySystem standardSupplySystem,
            CancellationToken cancelToken = default);

        /// <summary>
        /// Returns the driveSystemMotor for given conditions (order by Pole speed frequencies etc.)
        /// </summary>
        /// <returns></returns>
        MotorProductData? GetMotorByConditions(
            MotorBaseTypeId motorBaseTypeId,
            IMotorOrDriveSystemVoltageInformation motorVoltageInfo,
            MotorDimensioningSpecifications motorDimensioningSpecifications,
            MotorSolution motorSolution, CancellationToken cancelToken = default);

        /// <summary>
        /// Returns the driveSystemMotor for given conditions (order by Pole speed frequencies etc.)
        /// </summary>
        /// <returns></returns>
        MotorProductData? GetMotorByConditions(MotorBaseTypeId motorBaseTypeId,
            Connection motorConnection,
            IMotorOrDriveSystemVoltageInformation motorVoltageInfo,
            MotorDimensioningSpecifications motorDimensioningSpecifications,
            MotorSolution motorSolution,
            StandardSupplySystem standardSupplySystem,
            CancellationToken cancelToken = default);

        /// <summary>
        /// Get the motor from database with given driveSystemMotor baseTypeId
        /// </summary>
        MotorProductData? GetDriveSystemMotorByConditions(MotorBaseTypeId motorBaseTypeId,
            IMotorOrDriveSystemVoltageInformation motorOrDriveSystemVoltage,
            MotorDimensioningSpecifications motorDimensioningSpecifications,
            MotorSolution motorSolution,
            CancellationToken cancelToken = default
            );

        /// <summary>
        /// Returns the motor based on the suggested motor orderNumber
        /// </summary>
        MotorOperationalData? GetMotorOperationalDataWithMatchingOrderNumber(string matchOrderNumber,
            string? shortOptions,
            MotorDimensioningSpecifications dimSpecs,
            MotorSolution motorSolution,
            double? terminalVoltage,
            int? fcSeriesId);

        /// <summary>
        /// Get motor from persistence (database)
        /// </summary>
        /// <param name="motorBaseTypeId">Motor Basetype identifier</param>
        /// <param name="cancelToken">cancellation token for DB access</param>
        MotorBasicData GetMotorBasicData(MotorBaseTypeId motorBaseTypeId, CancellationToken cancelToken = default);

        /// <summary>
        /// Specifies whether a motor is servo series.
        /// </summary>
        /// <returns>True if it is a servo motor, false otherwise</returns>
        bool? GetMotorIsTreatedAsServo(MotorBaseTypeId motorBaseTypeId);

        /// <summary>
        /// Retrieve motors using the matched order number
        /// </summary>
        List<MotorProductData> GetMotorsWithMatchingOrderNumber(string? matchOrderNumber, MotorPortfolioSelectionSettings portfolioSettings, CancellationToken cancelToken);

        /// <summary>
        /// Retrieve distinct motor series information from database
        /// </summary>
        /// <returns></returns>
        List<SeriesInformation> GetDistinctMotorSeriesInformation();

        /// <summary>
        /// Retrieve distinct gearbox series information from database
        /// </summary>
        /// <returns></returns>
        List<SeriesInformation> GetDistinctGearboxSeriesInformation();

        /// <summary>
        /// Retrieve the motor series for a specific MotorBaseTypeId
        /// </summary>
        int? GetMotorSeriesIdByMotorBaseTypeId(MotorBaseTypeId motorBaseTypeId);

        #region Related to OrderNumber method

        /// <summary>
        /// Retrieve the matched order number and matched short options.
        /// </summary>
        /// <param name="matchOrderNumber">The order number to find</param>
        /// <param name="matchShortOptions">The short options to find</param>
        /// <param name="motorSolution">If SquirellClage or DcPermanent, a result of ProductDointConstantsContainer.DerivateClassId.DcPermanent or null will ever bee returned</param>
        /// <returns>First item = MotorDataId, second= MotorSeriesID</returns>
        (ProductId MotorDataId, int MotorSeriesId) FindMotorMatchingOrderNumberAndShortOptionsWithSeriesId(
            string matchOrderNumber,
            string? matchShortOptions,
            MotorSolution motorSolution);
        #endregion

        /// <summary>
        /// Get the auxilliary current consumptions for the motor
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <param name="shortOptions"></param>
        /// <returns></returns>
        List<AuxCurrentConsumption> GetAuxCurrentConsumptionsForMotor(string orderNumber, string? shortOptions);

        /// <summary>
        /// Returns the alternative motor for the specified motor configuration
        /// </summary>
        /// <returns></returns>
        MotorProductData? GetAlternativeMotor(
            string orderNumber,
            string? shortOptions,
            int motorFrequency,
            double voltageForOperationalDataAndCurves,
            MotorSolution motorSolution,
            OptimizedFor optimizedFor);

        /// <summary>
        /// Returns the current map for the motor
        /// </summary>
        List<CurrentPointInCurrentMap> GetCurrentMap4Motor(string orderNumber, string? shortOptions, Connection connection, int frequency, int? fcSeriesId);

        /// <summary>
        /// Returns a list of available cooling methods for the specified motor configuration and motorSeries
        /// </summary>
        /// <returns></returns>
        IReadOnlyList<CoolingMethod> GetAvailableCoolingMethods(IReadOnlyList<int> motorSeriesIds);

        /// <summary>
        /// Returns a list of default cooling methods for the specified motor configuration and motorSeries.
        /// </summary>
        /// <returns></returns>
        IReadOnlyList<CoolingMethod> GetDefaultCoolingMethods(IReadOnlyList<int> motorSeriesIds);

        /// <summary>
        /// Returns a list of available pole speed frequencies for the specified motor configuration and motorSeries
        /// </summary>
        /// <returns></returns>
        IReadOnlyList<PoleSpeedFrequencySelection> GetAvailablePoleSpeedFrequencies(IReadOnlyList<int> motorSeriesIds, StandardSupplySystem supplySystem);

        /// <summary>
        /// Returns a list of default pole speed frequencies for the specified motor configuration and motorSeries.
        /// </summary>
        /// <returns></returns>
        IReadOnlyList<PoleSpeedFrequencySelection> GetDefaultPoleSpeedFrequencies(IReadOnlyList<int> motorSeriesIds, StandardSupplySystem supplySystem);

        /// <summary>
        /// Returns a list of available windings for the specified motor configuration and motorSeries.
        /// </summary>
        /// <returns></returns>
        IReadOnlyList<WindingsSelection> GetAvailableWindings(IReadOnlyList<int> motorSeriesIds, StandardSupplySystem supplySystem, int motorFrequency);

        /// <summary>
        /// Returns a list of default windings for the specified motor configuration and motorSeries.
        /// </summary>
        /// <returns></returns>
        IReadOnlyList<WindingsSelection> GetDefaultWindings(IReadOnlyList<int> motorSeriesIds, StandardSupplySystem supplySystem, int motorFrequency);

        /// <summary>
        /// Returns a list of available efficiency classes for the specified motorSeries.
        /// </summary>
        /// <returns></returns>
        IReadOnlyList<EfficiencyClass> GetAvailableEfficiencyClasses(IReadOnlyList<int> motorSeriesIds);

        /// <summary>
        /// Returns a list of default efficiency classes for the specified motorSeries.
        /// </summary>
        /// <returns></returns>
        IReadOnlyList<EfficiencyClass> GetDefaultEfficiencyClasses(IReadOnlyList<int> motorSeriesIds);

        /// <summary>
        /// Returns a list of available lubricants for the specified gearboxSeries.
        /// </summary>
        /// <returns></returns>
        IReadOnlyList<GearLubricant> GetAvailableGearLubricants(IReadOnlyList<int> gearBoxSeriesIds);

        /// <summary>
        /// Returns a list of default lubricants for the specified gearboxSeries.
        /// </summary>
        /// <returns></returns>
        IReadOnlyList<GearLubricant> GetDefaultGearLubricants(IReadOnlyList<int> gearBoxSeriesIds);

        /// <summary>
        /// Get information of matched DriveSystemComponent
        /// </summary>
        DriveSystemComponentsInfo? GetDriveSystemComponentsInfo(string orderNoSystem);

        /// <summary>
        /// Returns the thermal parameters for a motor
        /// </summary>
        /// <returns>MotorThermalParameterData</returns>
        MotorThermalParameterData? GetThermalParameter4Motor(ProductId productId);

        /// <summary>
        /// Returns a motor gearbox combination data based on motor and gearbox order number
        /// </summary>
        SystemicDataAtGearboxOutput? GetMotorGearBoxCombinationData(string orderNumber, string shortOptions, string gearBoxId, int? fcSeriesId, double referenceVoltage, GearLubricant? gearLubricant);

        /// <summary>
        /// Returns a list of GearBoxProductData
        /// </summary>
        /// <param name="productFilterSettings"></param>
        /// <param name="dimensioningSpecifications"></param>
        /// <param name="portfolioSettings"></param>
        /// <param name="minRatio"></param>
        /// <param name="maxRatio"></param>
        /// <param name="minOutputTorque"></param>
        /// <param name="maxOutputTorque"></param>
        /// <returns></returns>
        List<GearBoxProductData> GetRelevantGearboxes(
            ProductFilterSettings productFilterSettings,
            GearedDimensioningSpecifications dimensioningSpecifications,
            MotorPortfolioSelectionSettings portfolioSettings,
            double minRatio,
            double maxRatio,
            double? minOutputTorque,
            double? maxOutputTorque);

        /// <summary>
        /// Returns a list of GearBoxProductData
        /// </summary>
        /// <returns></returns>
        List<GearBoxProductWithReducedData> GetRelevantGearboxesWithReducedData(ProductFilterSettings productFilterSettings,
            GearedDimensioningSpecifications dimensioningSpecifications,
            MotorPortfolioSelectionSettings portfolioSettings);

        /// <summary>
        /// Returns GearBoxProductData based on the full order no
        /// </summary>
        /// <param name="fullOrderNo"></param>
        /// <param name="mountingPosition"></param>
        /// <param name="gearLubricant"></param>
        /// <returns></returns>
        GearBoxProductData? GetGearBoxByFullOrderNo(string? fullOrderNo, MountingPositions mountingPosition, GearLubricant? gearLubricant);

        /// <summary>
        /// Get <see cref="GearBoxGeneralData"/> based on the full order no
        /// </summary>
        GearBoxGeneralData? GetGearBoxGeneralData(string? fullOrderNo, GearLubricant? gearLubricant);

        /// <summary>
        /// Get <see cref="GearBoxGeneralData"/> and <see cref="GearBoxMechanicalData"/> based on the full order no
        /// </summary>
        (GearBoxGeneralData GearBoxGeneralData, GearBoxMechanicalData GearBoxMechanicalData) GetGearBoxGeneralAndMechanicalData(string? fullOrderNo, GearLubricant? gearLubricant);

        /// <summary>
        /// Retrieve gearboxes using the matched order number
        /// </summary>

        List<GearBoxProductData> GetGearBoxesWithMatchingOrderNumber(string orderNumber, MotorPortfolioSelectionSettings motorPortfolioSelectionSettings, MountingPositions mountingPosition, GearLubricant? gearLubricant, CancellationToken cancelToken);

        /// <summary>
        /// Retrieve gearboxes using the matched order number with short options having possibility for adapters
        /// </summary>
        List<GearBoxProductData> GetGearBoxesWithMatchingOrderNumber4AdapterGeared(string orderNumber, MotorPortfolioSelectionSettings motorPortfolioSelectionSettings,
            MountingPositions mountingPosition, GearLubricant? gearLubricant, CancellationToken cancelToken);

        /// <summary>
        /// Retrieve the order number and short options of the "to be matched" gearbox
        /// </summary>
        (string matchedOrderNumber, string matchedShortOptions) GetGearboxMatchingOrderNumberAndShortOptions(string matchOrderNumber, List<string> matchShortOptions);

        /// <summary>
        /// returns a dictionary, where the gearbox IDs are the keys, and the gearbox related adapters are corresponding values 
        /// </summary>
        /// <param name="gearboxIDs">list of gearbox IDs</param>
        /// <param name="cancelToken">cancellation token for DB access</param>
        Dictionary<string, List<GearBoxAdapterProductData>> GetGearboxAdaptersMatchingToGearboxIDs(List<string> gearboxIDs, CancellationToken cancelToken);

        /// <summary>
        /// returns <see cref="GearBoxAdapterProductData"/> corresponding to the provided order number
        /// </summary>
        GearBoxAdapterProductData? GetGearBoxAdapterByFullOrderNo(string adapterFullOrderNumber, string gearboxFullOrderNumber);

        /// <summary>
        /// returns <see cref="GearBoxAdapterProductData"/> corresponding to the provided adapter Id
        /// </summary>
        GearBoxAdapterProductData? GetGearBoxAdapterByAdapterId(string adapterId);

        /// <summary>
        /// Returns a list of all mechanicalBrakes
        /// </summary>
        /// <returns></returns>
        List<MechanicalBrakeProductData> GetAllMechanicalBrakes();

        /// <summary>
        /// Returns a list of mechanicalBrakes matching the motor
        /// </summary>
        /// <returns></returns>
        List<MechanicalBrakeProductData> GetMatchingBrakesForMotor(string motorOrderNumber, string? motorShortOptions);

        /// <summary>
        /// Returns a the mechanicalBrake matching the brake Id
        /// </summary>
        /// <returns></returns>
        MechanicalBrakeProductData? GetMechanicalBrakeById(string? brakeId);

        /// <summary>
        /// Returns a list with the MotorBaseTypeIds for a specified order number
        /// </summary>
        /// <returns></returns>
        List<MotorBaseTypeId> GetMotorBaseTypeIdsForMatchingOrderNumber(string matchOrderNumber);

        /// <summary>
        /// Gets the encoder data for a given Order Number and ShortOptions.
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <param name="shortOptions"></param>
        /// <returns></returns>
        MotorEncoderData? GetMotorEncoderData(string? orderNumber, string? shortOptions);
    }
}
