using System;
using System.Threading;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces.Database;
using System.Collections.Generic;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainModel.VoltageData;

namespace Shared.Motor.DomainServices.MotorVoltage;

/// <summary>
/// Implements the interface for the determination of the motor voltages.
/// </summary>
public class MotorVoltageDeterminator : MotorVoltageDeterminatorBase, IMotorVoltageDeterminator
{
    private IDBAdapterForMotors DbAdapterForMotor { get; }

    /// <summary>
    /// Initializes the class.
    /// </summary>
    /// <param name="dbAdapterForMotor">The adapter for the motor db.</param>
    /// <param name="dbAdapterForSysConstr">The adapter for the system constraints db.</param>
    public MotorVoltageDeterminator(IDBAdapterForMotors dbAdapterForMotor, IDBAdapterForSysConstr dbAdapterForSysConstr) : base(dbAdapterForSysConstr)
    {
        // The exception reports the property name plus a note instead of the constructor parameter
        // name.
        DbAdapterForMotor = dbAdapterForMotor ?? throw new ArgumentNullException(nameof(DbAdapterForMotor) + " must not be null");
    }
    
    /// <summary>
    /// Returns the relevant motor voltage data based on the motor type
    /// and the given converterSeriesId for which the terminal voltage is to be determined.
    /// This method is used to determine the motor voltage data without using the selected converter id from the snapshot.
    /// </summary>
    /// <param name="motorBaseTypeId">The motor type for which the data is to be returned.</param>
    /// <param name="converterSeriesId2Use">The converter series id to be used for the determination of the terminal voltage.</param>
    /// <param name="converterDataProvider">The converter data provider to obtain terminal voltages for specific converter series ids.</param>
    /// <param name="cancelToken">Cancellation token.</param>
    /// <returns>
    /// The set of relevant motor voltage data, if there is an entry for the given motor base type in the db; otherwise an empty collection.
    /// </returns>
    public MotorVoltageData? GetRelevantMotorVoltageData(MotorBaseTypeId motorBaseTypeId, int converterSeriesId2Use, IConverterDataProvider converterDataProvider, CancellationToken cancelToken)
    {
        // Both checks run before the database query, so invalid arguments fail without a database
        // access.
        ArgumentNullException.ThrowIfNull(motorBaseTypeId);
        ArgumentNullException.ThrowIfNull(converterDataProvider);

        MotorBasicData? motorData = DbAdapterForMotor.GetMotorBasicData(motorBaseTypeId, cancelToken);
        if (motorData == null)
        {
            // An unknown motor type gives null, not an empty result.
            return null;
        }

        // Uses the given converter series instead of the one selected in the provider.
        return this.CalculateMotorVoltageDataUsingFreqConv(motorData.SeriesId, converterSeriesId2Use, converterDataProvider);
    }

    /// <summary>
    /// Returns the relevant motor voltage data based on the motor type and the converter id in the session.
    /// </summary>
    /// <param name="motorBaseTypeId">The motor type for which the data is to be returned.</param>
    /// <param name="converterDataProvider">The snapshot from which the converter information is to be set.</param>
    /// <param name="cancelToken">Cancellation token.</param>
    /// <returns>
    /// The set of relevant motor voltage data, if there is an entry for the motor base type in the db; otherwise an empty collection.
    /// </returns>
    public MotorVoltageData? GetRelevantMotorVoltageData(MotorBaseTypeId motorBaseTypeId, IConverterDataProvider converterDataProvider, CancellationToken cancelToken)
    {
        ArgumentNullException.ThrowIfNull(motorBaseTypeId);
        ArgumentNullException.ThrowIfNull(converterDataProvider);

        MotorBasicData? motorData = DbAdapterForMotor.GetMotorBasicData(motorBaseTypeId, cancelToken);
        if (motorData == null)
        {
            return null;
        }

        // −1 means no converter is selected; the base calculation receives this value when no
        // series is selected.
        int converterSeriesId = converterDataProvider.GetSelectedConverterSeriesId() ?? -1;
        return this.CalculateMotorVoltageDataUsingFreqConv(motorData.SeriesId, converterSeriesId, converterDataProvider);
    }



    /// <summary>
    /// Returns the relevant motor voltage data based on the motor type and the converter id in the session.
    /// </summary>
    /// <param name="motorBaseTypeId">The motor type for which the data is to be returned.</param>
    /// <param name="converterDataProvider">The converter information is to be set.</param>
    /// <param name="cancelToken">Cancellation token.</param>
    /// <returns>
    /// The set of relevant motor voltage data, if there is an entry for the motor base type in the db; otherwise an empty collection.
    /// </returns>
    public IMotorOrDriveSystemVoltageInformation? GetRelevantMotorVoltageInformation(MotorBaseTypeId motorBaseTypeId, IConverterDataProvider converterDataProvider,
        CancellationToken cancelToken)
    {
        ArgumentNullException.ThrowIfNull(motorBaseTypeId);
        ArgumentNullException.ThrowIfNull(converterDataProvider);

        MotorBasicData? motorData = DbAdapterForMotor.GetMotorBasicData(motorBaseTypeId, cancelToken);
        if (motorData == null)
        {
            return null;
        }

        // A voltage and a series id are only reported when a converter is selected; otherwise both
        // stay null and only the possible voltages are filled.
        int? convSeriesId = converterDataProvider.GetSelectedConverterSeriesId();
        
        double? motorVoltage = null;
        int? freqConvSeriesId = null;
        if (convSeriesId.HasValue)
        {
            // Only the terminal voltage of the converter voltages is used.
            motorVoltage = converterDataProvider.GetVoltagesForConverterSeriesId(convSeriesId.Value).TerminalVoltage;
            freqConvSeriesId = convSeriesId.Value;
        }

        // Possible voltages are calculated in both cases, with −1 when no converter is selected.
        List<MotorVoltageData> voltageData = this.CalculateMotorVoltageDataForMotorSeriesId(motorData.SeriesId, convSeriesId ?? -1, converterDataProvider);
        return new MotorVoltageInformation(motorVoltage, freqConvSeriesId, voltageData);
    }

    /// <summary>
    /// Returns the relevant motor voltage data based on the motor type
    /// and the given converterSeriesId for which the terminal voltage is to be determined.
    /// This method is used to determine the motor voltage data without using the selected converter id from the snapshot.
    /// </summary>
    /// <param name="motorBaseTypeId">The motor type for which the data is to be returned.</param>
    /// <param name="converterSeriesId2Use">The converter series id to be used for the determination of the terminal voltage.</param>
    /// <param name="converterDataProvider">The converter data provider to obtain terminal voltages for specific converter series ids.</param>
    /// <param name="cancelToken">Cancellation token.</param>
    /// <returns>
    /// The set of relevant motor voltage data, if there is an entry for the given motor base type in the db; otherwise an empty collection.
    /// </returns>
    public IMotorOrDriveSystemVoltageInformation? GetRelevantMotorVoltageInformation(MotorBaseTypeId motorBaseTypeId,
        int converterSeriesId2Use, IConverterDataProvider converterDataProvider, CancellationToken cancelToken)
    {
        ArgumentNullException.ThrowIfNull(motorBaseTypeId);
        ArgumentNullException.ThrowIfNull(converterDataProvider);
        
        MotorBasicData? motorData = DbAdapterForMotor.GetMotorBasicData(motorBaseTypeId, cancelToken);
        if (motorData == null)
        {
            return null;
        }

        // Unlike the overload that reads the selected converter, the voltage is always looked up
        // for the given series id, with no check that a converter is selected.
        double motorVoltage = converterDataProvider.GetVoltagesForConverterSeriesId(converterSeriesId2Use).TerminalVoltage;

        List<MotorVoltageData> voltageData = this.CalculateMotorVoltageDataForMotorSeriesId(motorData.SeriesId, converterSeriesId2Use, converterDataProvider);
        return new MotorVoltageInformation(motorVoltage, converterSeriesId2Use, voltageData);
    }


    /// <summary>
    /// The class holds no state relevant for comparison, so any two instances count as equal.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj == null)
        {
            return false;
        }

        if (obj is not MotorVoltageDeterminator otherObj)
        {
            return false;
        }

        // always true, as there are currently no relevant properties.
        return true;
    }

    /// <summary>
    /// Constant hash code, consistent with Equals treating all instances as equal.
    /// </summary>
    public override int GetHashCode() => 0;
}
