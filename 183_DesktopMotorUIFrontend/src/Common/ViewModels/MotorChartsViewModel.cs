/*
 * Holds the four chart view models for a motor: torque over speed, power over speed, and two time
 * charts that plot speed with torque and speed with power. The axis label ids depend on whether
 * the motor is linear or rotary. Initialize builds and initializes the child charts. It must run
 * before UpdateCurves or Deinitialize, because both call into the children without null checks.
 * UpdateCurves hands the speed curves straight to their charts. For each time chart it reads that
 * chart's current curves, passes them with the new time-curve data through MotorTimeCurveCreator,
 * and shows the result.
 */
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.UI.Printing;
using Cyravex.Base.Ui.Controls;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Motor.DomainModel;

namespace Desktop.Motor.UI.Frontend.Common.ViewModels;

public class MotorChartsViewModel : BindableBase, IViewModel
{
    /// <summary>
    /// Set once in the constructor. It switches every chart between velocity and force labels
    /// (linear) and rotation speed and torque labels (rotary).
    /// </summary>
    private readonly bool _isLinearMotor;
    private bool _timeCurvesAvailable;

    public MotorChartsViewModel(bool considerOptions, bool is4LinearMotor)
    {
        _isLinearMotor = is4LinearMotor;
        // The property has a getter only, so this stays true for the object's whole lifetime.
        InitialTabItemIsTorqueOverSpeed = true;
        ConsiderOptions = considerOptions;
    }

    public bool InitialTabItemIsTorqueOverSpeed { get; }

    public bool ConsiderOptions { get; }
    public MotorSpeedCurvesChartViewModel TorqueOverSpeedCurvesChartViewModel { get; private set; }
    public MotorSpeedCurvesChartViewModel PowerOverSpeedCurvesChartViewModel { get; private set; }

    /// <summary>
    /// True exactly when the latest UpdateCurves call got non-null timeCurveInfos. SetProperty
    /// raises a change notification only when the value actually changes.
    /// </summary>
    public bool TimeCurvesAvailable
    {
        get => _timeCurvesAvailable;
        set => SetProperty(ref _timeCurvesAvailable, value);
    }

    public MotorTimeCurvesChartViewModel TorqueSpeedOverTimeCurvesChartViewModel { get; private set; }
    public MotorTimeCurvesChartViewModel PowerSpeedOverTimeCurvesChartViewModel { get; private set; }

    /// <summary>
    /// One tooltip id is shared by all four charts and is chosen by ConsiderOptions.
    /// </summary>
    private string MotorSpeedCurvesTooltipId => ConsiderOptions ? "ID_MotorCurvesTooltip_WithOptions" : "ID_MotorCurvesTooltip";

    /// <summary>
    /// Each child's Initialize creates the empty curve collection that its UpdateCurves later
    /// clears and fills. For example, a linear motor gets a torque chart with
    /// ID_Velocity/ID_UnitVelocityAxis on x and ID_Force/ID_UnitForceAxis on y.
    /// </summary>
    public void Initialize()
    {
        TorqueOverSpeedCurvesChartViewModel = new MotorSpeedCurvesChartViewModel(
            MotorSpeedCurvesTooltipId,
            _isLinearMotor ? "ID_Velocity" : "ID_RotationSpeed",
            _isLinearMotor ? "ID_UnitVelocityAxis" : "ID_rpm",
            _isLinearMotor ? "ID_Force" : "ID_Torque",
            _isLinearMotor ? "ID_UnitForceAxis" : "ID_Nm"
        );
        TorqueOverSpeedCurvesChartViewModel.Initialize();

        // Shares the speed x axis with the torque chart, but its y axis is power in kW whatever
        // the motor kind.
        PowerOverSpeedCurvesChartViewModel = new MotorSpeedCurvesChartViewModel(
            MotorSpeedCurvesTooltipId,
            _isLinearMotor ? "ID_Velocity" : "ID_RotationSpeed",
            _isLinearMotor ? "ID_UnitVelocityAxis" : "ID_rpm",
            "ID_Power",
            "ID_kW"
        );
        PowerOverSpeedCurvesChartViewModel.Initialize();

        // Time charts put time in seconds on x, speed on the first y axis, and torque or force on
        // the second.
        TorqueSpeedOverTimeCurvesChartViewModel = new MotorTimeCurvesChartViewModel(
            MotorSpeedCurvesTooltipId,
            "ID_Chart_Time",
            "ID_Chart_Unit_s",
            _isLinearMotor ? "ID_Velocity" : "ID_RotationSpeed",
            _isLinearMotor ? "ID_UnitVelocityAxis" : "ID_rpm",
            _isLinearMotor ? "ID_Force" : "ID_Torque",
            _isLinearMotor ? "ID_UnitForceAxis" : "ID_Nm"
        );
        TorqueSpeedOverTimeCurvesChartViewModel.Initialize();

        PowerSpeedOverTimeCurvesChartViewModel = new MotorTimeCurvesChartViewModel(
            MotorSpeedCurvesTooltipId,
            "ID_Chart_Time",
            "ID_Chart_Unit_s",
            _isLinearMotor ? "ID_Velocity" : "ID_RotationSpeed",
            _isLinearMotor ? "ID_UnitVelocityAxis" : "ID_rpm",
            "ID_Power",
            "ID_kW"
        );
        PowerSpeedOverTimeCurvesChartViewModel.Initialize();
    }

    /// <summary>
    /// Each child is deinitialized before its reference is dropped. After this, UpdateCurves needs
    /// a fresh Initialize call.
    /// </summary>
    public void Deinitialize()
    {
        TorqueOverSpeedCurvesChartViewModel.Deinitialize();
        TorqueOverSpeedCurvesChartViewModel = null;

        PowerOverSpeedCurvesChartViewModel.Deinitialize();
        PowerOverSpeedCurvesChartViewModel = null;

        TorqueSpeedOverTimeCurvesChartViewModel.Deinitialize();
        TorqueSpeedOverTimeCurvesChartViewModel = null;

        PowerSpeedOverTimeCurvesChartViewModel.Deinitialize();
        PowerSpeedOverTimeCurvesChartViewModel = null;
    }

    public void UpdateCurves(List<PointSeries> newTorqueOverSpeedCurves, List<PointSeries> newPowerOverSpeedCurves, TimeCurveInfos timeCurveInfos)
    {
        // Set before any chart is touched, so the availability flag reflects this update even if a
        // later step throws.
        TimeCurvesAvailable = timeCurveInfos != null;

        TorqueOverSpeedCurvesChartViewModel.UpdateCurves(newTorqueOverSpeedCurves);
        PowerOverSpeedCurvesChartViewModel.UpdateCurves(newPowerOverSpeedCurves);

        // ToList makes a separate list of the curves currently shown. The Clear inside the chart's
        // UpdateCurves therefore does not empty what the creator was given.
        var torqueSeries = TorqueSpeedOverTimeCurvesChartViewModel.TimeCurves.ToList();
        var workloadSeries = MotorTimeCurveCreator.CreateWorkloadSeries(timeCurveInfos, torqueSeries, _isLinearMotor);
        TorqueSpeedOverTimeCurvesChartViewModel.UpdateCurves(workloadSeries);

        var powerSeries = PowerSpeedOverTimeCurvesChartViewModel.TimeCurves.ToList();
        var speedAndPowerSeries = MotorTimeCurveCreator.CreatePowerSeries(timeCurveInfos, powerSeries, _isLinearMotor);
        PowerSpeedOverTimeCurvesChartViewModel.UpdateCurves(speedAndPowerSeries);
    }
}
