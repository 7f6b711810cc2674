using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.Interfaces;
using System.Collections.Generic;
using System.Threading;

namespace Shared.Motor.DomainServices.MotorVoltage;

/// <summary>
/// Calculator for motor voltages
/// </summary>
public interface IMotorVoltageDeterminator
{
    /// <summary>
    /// Calculates all the relevant motor voltage datasets from the given series
    /// </summary>
    /// <param name="motorSeries">list of motor series </param>
    /// <param name="converterDataProvider">converter data provider</param>
    /// <returns>IReadOnlyList of MotorVoltageData</returns>
    IReadOnlyList<MotorVoltageData> CalculateAllRelevantMotorVoltageDataSets(
        IReadOnlyList<int> motorSeries,
        IConverterDataProvider converterDataProvider);

    /// <summary>
    /// Gets the relevant motor voltage data.
    /// </summary>
    /// <param name="motorBaseTypeId">The motor base type</param>
    /// <param name="converterSeriesId2Use">The converter series id</param>
    /// <param name="converterDataProvider">converter data provider</param>
    /// <param name="cancelToken">The cancellation token</param>
    /// <returns>RelevantMotorVoltageData</returns>
    MotorVoltageData? GetRelevantMotorVoltageData(
        MotorBaseTypeId motorBaseTypeId,
        int converterSeriesId2Use,
        IConverterDataProvider converterDataProvider,
        CancellationToken cancelToken);

    /// <summary>
    /// Gets the relevant motor voltage data.
    /// </summary>
    /// <param name="motorBaseTypeId">The motor base type</param>
    /// <param name="converterDataProvider">converter data provider</param>
    /// <param name="cancelToken">The cancellation token</param>
    /// <returns>RelevantMotorVoltageData</returns>
    MotorVoltageData? GetRelevantMotorVoltageData(
        MotorBaseTypeId motorBaseTypeId,
        IConverterDataProvider converterDataProvider,
        CancellationToken cancelToken = default);

    /// <summary>
    /// Gets the relevant motor voltage information.
    /// </summary>
    /// <param name="motorBaseTypeId">The motor base type</param>
    /// <param name="converterDataProvider">The converter data provider</param>
    /// <param name="cancelToken">The cancellation token</param>
    /// <returns>The relevant motor voltage information</returns>
    IMotorOrDriveSystemVoltageInformation? GetRelevantMotorVoltageInformation(
        MotorBaseTypeId motorBaseTypeId,
        IConverterDataProvider converterDataProvider,
        CancellationToken cancelToken = default);

    /// <summary>
    /// Gets the relevant motor voltage information.
    /// </summary>
    /// <param name="motorBaseTypeId">The motor base type</param>
    /// <param name="converterSeriesId2Use">The converter series id</param>
    /// <param name="converterDataProvider">The converter data provider</param>
    /// <param name="cancelToken">The cancellation token</param>
    /// <returns>The relevant motor voltage information</returns>
    IMotorOrDriveSystemVoltageInformation? GetRelevantMotorVoltageInformation(
        MotorBaseTypeId motorBaseTypeId,
        int converterSeriesId2Use,
        IConverterDataProvider converterDataProvider,
        CancellationToken cancelToken);

    /// <summary>
    /// Calculates all the relevant motor voltage datasets
    /// </summary>
    /// <param name="motorSeries">List of motor series</param>
    /// <param name="converterDataProvider">converter data provider</param>
    /// <returns>MotorVoltageData4SearchServices</returns>
    MotorVoltageData4SearchServices CalculateMotorVoltageData4SearchService(
        IReadOnlyList<int> motorSeries,
        IConverterDataProvider converterDataProvider);

    /// <summary>
    /// Gets the motor voltage information from a supply voltage
    /// </summary>
    /// <param name="motorSeriesId">The motor series id</param>
    /// <param name="converterDataProvider">converter data provider</param>
    /// <returns>The motor voltage information</returns>
    IMotorOrDriveSystemVoltageInformation? GetMotorVoltageInformationFromSupplyVoltage(
        int motorSeriesId,
        IConverterDataProvider converterDataProvider);

    /// <summary>
    /// Calculates the motor voltage dataset from the supply voltage
    /// </summary>
    /// <param name="motorSeries">list of motor series</param>
    /// <param name="converterDataProvider">converter data provider</param>
    /// <returns>IReadOnlyList of MotorVoltageData</returns>
    IReadOnlyList<MotorVoltageData> CalculateMotorVoltageDataSetFromSupplyVoltage(
        IReadOnlyList<int> motorSeries,
        IConverterDataProvider converterDataProvider);
}
