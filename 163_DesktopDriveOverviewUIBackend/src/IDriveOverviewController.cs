/*
 * Contract for the controller behind the drive overview. It exposes the current AxisData as
 * Results, a settable progress flag, and a ControllerDataChanged event that carries a string. Its
 * operations look up device ids by axis id, create devices in an axis, duplicate an axis into a
 * target group, and delete axes, devices, DC links and CPUs.
 */
namespace Desktop.DriveOverview.UI.Backend
{
    using System;

    using Common.UI.Backend.Controller;
    using DeviceModels;
    using Shared.Motor.Infrastructure.Adapter.Interfaces;
    using MechanicsState = DeviceModels.MechanicsState;
    using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;

    public interface IDriveOverviewController : IController
    {
        event EventHandler<string> ControllerDataChanged;

        bool IsInProgress { get; set; }

        AxisData Results { get; set; }

        void DeleteAxis(string axisId);

        void DeleteDevice(string deviceId);

        string GetMotorId(string axisId);

        string GetConverterId(string axisId);

        string GetMoMoId(string axisId);

        void DeleteDcLink(string deviceId);

        string GetLoadCycleId(string axisId);

        string GetSpindleWithLoadPointsId(string axisId);

        string GetMechanicsOnlyId(string axisId);

        string GetMotionProfileId(string axisId);

        void CreateFrequencyConverterOrMoMoInAxis(string axisId);

        void CreateMotorInAxis(string axisId);

        /// <summary>
        /// Unlike the other create methods, this one returns the created IMotor.
        /// </summary>
        IMotor CreateDriveSystemInAxis(string axisId);

        /// <summary>
        /// Receives the axis's current MechanicsState together with the axis id.
        /// </summary>
        void CreateMechanicsInAxis(string axisId, MechanicsState currentMechanicsState);

        bool ApplyFilter();

	    void DuplicateAxis(string axisId, string targetGroupId);

        string GetAxisName(string axisId);

        void DeleteCpu(string axisId);
    }
}
