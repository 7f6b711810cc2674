/*
 * Checks whether a power cable can carry the current of a motor and converter pair. CheckCurrent
 * first calls ReadData, which reads voltages, the converter series and the currents into private
 * fields. GetCurrentToCheck and GetMotorCurrentToCheck then reduce those fields to one current,
 * and GetDeratedCableCurrent scales the cable's maximum continuous current by an ambient
 * temperature factor. The two values are compared into a CurrentCheckResult. The internal helpers
 * read the cached fields, so they give meaningful values only after ReadData has run on the same
 * instance.
 */
using System;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using GuardClauses = Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Cable.DomainServices;

public class CurrentChecker : EqualityComparerBase<CurrentChecker>, ICurrentChecker, ICloneable<ICurrentChecker>
{
    public IMotorDataForPowerCables MotorData { get; }
    public IConverterDataForPowerCables ConverterData { get; }
    public int? AmbientTemperature { get; }

    /// <summary>
    /// Cache that ReadData fills and every CheckCurrent call overwrites; the helper methods read
    /// these fields instead of querying the data sources again.
    /// </summary>
    private double _terminalVoltage;
    private double _dcLinkVoltage;
    private int? _selectedConverterSeriesId;
    private SZDouble? _relevantCovConverterCurrent;
    private SZDouble? _motorCurrent;
    private double? _rmsLoadCurrent;

    public CurrentChecker(IMotorDataForPowerCables motorData, IConverterDataForPowerCables converterData, int? ambientTemperature)
    {
        GuardClauses.Precondition.IsNotNull(motorData, "motorData must not be null");
        GuardClauses.Precondition.IsNotNull(converterData, "converterData must not be null");

        MotorData = motorData;
        ConverterData = converterData;
        AmbientTemperature = ambientTemperature;
    }

    /// <summary>
    /// Worked example: motor current 20, RMS load current 25 and converter current 22 give a
    /// current to check of min(max(20, 25), 22) = 22. A cable rated 30 with a temperature factor of
    /// 0.8 allows 24, and 24 &gt;= 22 gives Ok.
    /// </summary>
    public (CurrentCheckResult, MotorTechnology) CheckCurrent(BasePowerCable? powerCable, System.Threading.CancellationToken cancelToken)
    {
        ReadData(cancelToken);

        var currentToCheck = GetCurrentToCheck();
        var deratedCableCurrent = GetDeratedCableCurrent(powerCable, AmbientTemperature);
        // With a cable but no check possible, the result stays Unknown. Without a cable it is
        // Irrelevant.
        var result = powerCable is null ? ValidationResult.Irrelevant : ValidationResult.Unknown;
        if (currentToCheck.HasValue && deratedCableCurrent.HasValue)
        {
            result = Compare.Double.IsGreaterOrEqual(deratedCableCurrent.Value, currentToCheck.Value) ? ValidationResult.Ok : ValidationResult.Error;
        }

        var checkResult = new CurrentCheckResult(_motorCurrent, _relevantCovConverterCurrent, _rmsLoadCurrent, powerCable?.MaxContinuousCurrent, deratedCableCurrent, result);

        return (checkResult, MotorData.GetMotorTechnology());
    }

    internal void ReadData(System.Threading.CancellationToken cancelToken)
    {
        // Terminal voltage, DC link voltage and converter series are read first because the two
        // motor current queries below take them as arguments.
        _terminalVoltage = ConverterData.GetTerminalVoltage();
        // Cancellation is checked after every read, so a cancelled call throws before the next
        // query, and fields already read in this call keep their new values.
        cancelToken.ThrowIfCancellationRequested();

        _dcLinkVoltage = ConverterData.GetDcLinkVoltage();
        cancelToken.ThrowIfCancellationRequested();

        _selectedConverterSeriesId = ConverterData.GetSelectedConverterSeriesId();
        cancelToken.ThrowIfCancellationRequested();

        _relevantCovConverterCurrent = ConverterData.GetRelevantConverterCurrent();
        cancelToken.ThrowIfCancellationRequested();

        _motorCurrent = MotorData.GetRelevantMotorCurrent(_terminalVoltage, _selectedConverterSeriesId);
        cancelToken.ThrowIfCancellationRequested();

        _rmsLoadCurrent = MotorData.GetRMSLoadCurrent(_terminalVoltage, _dcLinkVoltage, _selectedConverterSeriesId);

        cancelToken.ThrowIfCancellationRequested();
    }

    internal double? GetCurrentToCheck()
    {
        // Use min of motor current and converter current as current for checking, if one of it is unknown, there is no current for checking

        var motorCurrent = GetMotorCurrentToCheck();
        var converterCurrent = _relevantCovConverterCurrent;

        if (motorCurrent is null || converterCurrent is null)
        {
            return null;
        }

        return Math.Min(motorCurrent.Value, converterCurrent.Value.Value);
    }

    /// <summary>
    /// Examples: motor current 20 and RMS load 25 give 25. A null motor current with RMS load 25
    /// gives 25. Both null gives null.
    /// </summary>
    internal double? GetMotorCurrentToCheck()
    {
        // use MAX of motor current and RMS load current as current for checking, if one of it is unknown, use the other value as current for checking

        if (_motorCurrent is null && _rmsLoadCurrent is null)
        {
            return null;
        }

        if (_motorCurrent is null)
        {
            return _rmsLoadCurrent!.Value;
        }

        if (_rmsLoadCurrent is null)
        {
            return _motorCurrent!.Value.Value;
        }

        return Math.Max(_motorCurrent!.Value.Value, _rmsLoadCurrent!.Value);
    }

    internal double? GetDeratedCableCurrent(BasePowerCable? powerCable, int? ambientTemperature)
    {
        if (powerCable is null)
        {
            return null;
        }

        if (!ambientTemperature.HasValue)
        {
            return null;
        }

        // GetDerating4Temperature returns 0 when its curve lookup fails, so the derated current
        // becomes 0 and any positive current to check then gives Error.
        var deratingFactor = PowerCableCurrentDerater.GetDerating4Temperature(ambientTemperature.Value, powerCable.DeratingCurveTemperature);
        return powerCable.MaxContinuousCurrent.Value * deratingFactor;
    }

    public ICurrentChecker Clone()
    {
        return new CurrentChecker(MotorData.Clone(), ConverterData.Clone(), AmbientTemperature);
    }

    /// <summary>
    /// Equality and the hash code use only the motor data, converter data and ambient temperature;
    /// the cached readings are ignored.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is null)
        {
            return false;
        }

        if (this == obj)
        {
            return true;
        }

        if (obj is not CurrentChecker other)
        {
            return false;
        }

        if (!MotorData.Equals(other.MotorData))
        {
            return false;
        }

        if (!ConverterData.Equals(other.ConverterData))
        {
            return false;
        }

        if (!AmbientTemperature.Equals(other.AmbientTemperature))
        {
            return false;
        }

        return true;
    }

    public override int GetHashCode() => HashCode.Combine(MotorData, ConverterData, AmbientTemperature);
}
