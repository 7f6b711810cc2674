using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductDataLinear;
using System.Threading;

namespace Shared.Motor.DomainServices.Interfaces.Database
{
    /// <summary>
    /// Database adapter for Linear Motors that contains a single method to fetch motor data. It encapsulate implementation for fetching data from db.
    /// </summary>
    public interface IDBAdapterForLinearMotors
    {
        /// <summary>
        /// Retrieve distinct motor series information from database
        /// </summary>
        /// <returns></returns>
        List<SeriesInformation> GetDistinctMotorSeriesInformation();

        /// <summary>
        /// Retrieve linear motors from product database
        /// </summary>
        /// <param name="terminalVoltage">The input voltage of the motor</param>
        /// <param name="filterSettings">Motorfilter to filter motors</param>
        /// <param name="dimSpecs"></param>
        /// <param name="portfolioSettings"></param>
        /// <param name="cancelToken">cancellation token for DB access</param>
        /// <returns></returns>
        IReadOnlyList<LinearMotorProductData> GetRelevantMotors(double terminalVoltage,
            ProductFilterSettings filterSettings,
            LinearMotorDimSpecs dimSpecs,
            MotorPortfolioSelectionSettings portfolioSettings,
            CancellationToken cancelToken);

        /// <summary>
        /// Retrieve linear motors for determining operation data
        /// </summary>
        /// <param name="dataId"></param>
        /// <param name="terminalVoltage">The input voltage of the motor</param>
        /// <param name="dimSpecs"></param>
        /// <returns></returns>
        LinearMotorProductData? GetMotorByConditions(
            LinearMotorProductDataId dataId,
            double terminalVoltage,
            LinearMotorDimSpecs dimSpecs);

        /// <summary>
        /// Retrieve motors from the database using the order number
        /// </summary>
        /// <param name="matchOrderNumber">The order number to be matched</param>
        /// <param name="motorPortfolioSelectionSettings">The portfolio selection settings related with the order number</param>
        /// <param name="cancelToken">cancellation token for DB access</param>
        /// <returns></returns>
        List<LinearMotorProductData> GetMotorsWithMatchingOrderNumber(string? matchOrderNumber, MotorPortfolioSelectionSettings motorPortfolioSelectionSettings, CancellationToken cancelToken);

        /// <summary>
        /// Retrieve primary section(s) from database
        /// </summary>
        /// <returns></returns>
        LinearMotorPrimaryBasicData GetPrimarySectionsBasicData(string orderNumber);

        /// <summary>
        /// Retrieve secondary sections(standard/extension) from the database
        /// </summary>
        /// <returns></returns>
        (LinearMotorSecondaryData standard, LinearMotorSecondaryData? extension) GetSecondarySections(
            string orderNumberStandard,
            string orderNumberExtension);

        /// <summary>
        /// Returns the series ID for a specific order number
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <returns></returns>
        int? GetSeriesIdForMotor(string orderNumber);

        /// <summary>
        /// Returns the secondary part for a specific order number
        /// </summary>
        /// <param name="orderNumber"></param>
        /// <returns></returns>
        LinearMotorSecondaryData? GetSecondaryPartByOrderNumber(string orderNumber);
    }
}
