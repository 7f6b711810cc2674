using System;
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation;

/// <summary>
///     Provides control modes for motor.
/// </summary>
public class MotorControlModeProvider : EqualityComparerBase<MotorControlModeProvider>,
    IControlModeProviderForAxis
{
    /// <summary>
    ///     Provides density of data from db.
    /// </summary>
    private IDBAdapterForMotors DbAdapter { get; }

    /// <summary>
    ///     The base type id of the motor.
    /// </summary>
    private MotorBaseTypeId BaseTypeId { get; }

    /// <summary>
    ///     The axis data provider.
    /// </summary>
    private IAxisDataForMotors AxisData { get; }

    /// <summary>
    ///     The motor series id.
    /// </summary>
    private int? _motorSeriesId;

    /// <summary>
    ///     The control mode list.
    /// </summary>
    private List<ControlMode> _controlModes = null;

    /// <summary>
    ///     Initializes a new instance of the <see cref="MotorControlModeProvider" /> class.
    /// </summary>
    /// <param name="dbAdapter">DB adapter.</param>
    /// <param name="axisData">The axis data provider.</param>
    /// <param name="baseTypeId">Motor base type id.</param>
    public MotorControlModeProvider(IDBAdapterForMotors dbAdapter, MotorBaseTypeId baseTypeId,
        IAxisDataForMotors axisData)
    {
        // The series id and the control mode list start empty and are filled on first demand.
        DbAdapter = dbAdapter;
        BaseTypeId = baseTypeId;
        AxisData = axisData;
        _motorSeriesId = null;
        _controlModes = null;
    }

    /// <inheritdoc />
    public IEnumerable<ControlMode> GetSupportedControlModes()
    {
        // The list is computed once and cached; later calls return the same instance, so callers
        // that modify it change what every later call sees.
        if (_controlModes == null)
        {
            _controlModes = UpdateSupportedControlModes();
        }

        return _controlModes;
    }

    /// <summary>
    ///     Update the supported control modes.
    /// </summary>
    /// <returns>List of control modes.</returns>
    internal List<ControlMode> UpdateSupportedControlModes()
    {
        // The series id is looked up only while unknown; once found it is reused and the database
        // is not queried again.
        if (!_motorSeriesId.HasValue)
        {
            _motorSeriesId = DbAdapter.GetMotorSeriesIdByMotorBaseTypeId(BaseTypeId);
        }

        if (!_motorSeriesId.HasValue)
        {
            // When no series is found for the base type, every control mode is offered instead of
            // none.
            return CompleteListControlModes();
        }

        return AxisData.GetSupportedControlModesForMotorSeries(_motorSeriesId.Value).ToList();
    }

    /// <summary>
    ///     Create complete list of the available control modes.
    /// </summary>
    /// <returns>List of <see cref="ControlMode" />.</returns>
    private static List<ControlMode> CompleteListControlModes()
    {
        // Returns a new list on each call, so callers can change it without affecting other
        // results.
        return new List<ControlMode>
        {
            ControlMode.Servo,
            ControlMode.Vector,
            ControlMode.V_f,
            ControlMode.Vector_FW64
        };
    }

    /// <inheritdoc />
    public override bool Equals(object obj)
    {
        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is not MotorControlModeProvider other)
        {
            return false;
        }

        // The database adapter and the cached series id and modes are left out of equality, so
        // instances with different cache states compare equal.
        if (!Equals(BaseTypeId, other.BaseTypeId))
        {
            return false;
        }

        if (!Equals(AxisData, other.AxisData))
        {
            return false;
        }

        return true;
    }

    /// <inheritdoc />
    public override int GetHashCode()
    {
        return HashCode.Combine(BaseTypeId, AxisData);
    }

    /// <inheritdoc />
    public IControlModeProviderForAxis Clone()
    {
        // The clone starts with an empty cache and queries the series again on first use; a null
        // base type id stays null, but a null axis data provider throws here.
        return new MotorControlModeProvider(DbAdapter, BaseTypeId?.Clone(), AxisData.Clone());
    }
}
