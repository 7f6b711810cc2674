#region

using Cyravex.Base.Ui.Controls;

#endregion

namespace Desktop.Common.Infrastructure.Commons.Printing;

/// <summary>
/// Builds printable motor charts. Each method expects a particular type of data object.
/// </summary>
public interface IMotorCurveCreator
{
    /// <summary>
    ///     Creates characteristic curveCreator for linear motors
    /// </summary>
    /// <param name="data">A list of <see cref="Siemens.Sizer.ConfigurationEngineInterface.IConfiguration" /></param>
    Chart CreateLinearMotorChart(object data);

    /// <summary>
    ///     Creates characteristic curveCreator for a motor
    /// </summary>
    /// <param name="data">A list of <see cref="Siemens.Sizer.ConfigurationEngineInterface.IConfiguration" /></param>
    Chart CreateMotorChart(object data);

    /// <summary>
    ///     Creates characteristic curveCreator for a geared motor
    /// </summary>
    /// <param name="data">A list of <see cref="Geared" /></param>
    Chart CreateGearedMotorChart(object data);

    /// <summary>
    ///     Creates characteristic curveCreator for a drive system geared motor
    /// </summary>
    /// <param name="data">A list of <see cref="Geared" /></param>
    Chart CreateDriveSystemGearedMotorChart(object data);

    /// <summary>
    ///     Creates characteristic curveCreator for an adapter geared motor
    /// </summary>
    /// <param name="data">An <see cref="AdapterGeared" /></param>
    Chart CreateAdapterGearedMotorChart(object data);
}
