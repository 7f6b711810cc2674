/*
 * Controller contract for one axis's properties. Control mode, pulse frequency, performance and
 * axis type each come with their available values, a selection and a supported flag. Only control
 * mode and pulse frequency can be set through this interface. Changes are saved through three
 * separate methods: axis type, axis properties and pulse frequency.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.UI.Backend.Controller;
using Shared.CE.DomainModel;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.CE.UI.Backend.ControlUnitControllers.ControllerInterfaces;

public interface IAxisPropertiesController : IController
{
    event EventHandler? DevicePropertiesChanged;

    AxisPropertyContainer AxisProperties { get; }

    IEnumerable<ControlMode> AvailableControlModes { get; }

    ControlMode SelectedControlMode { get; set; }

    bool IsControlModeSupported { get; }

    IEnumerable<int?> AvailablePulseFrequencies { get; }

    int? SelectedPulseFrequency { get; set; }

    bool IsPulseFrequencySupported { get; }

    SafetyFunctions SafetyFunctions { get; }

    string[] AvailablePerformances { get; }

    string? SelectedPerformance { get; }

    bool IsPerformanceSupported { get; }

    AxisTypeModel? SelectedAxisType { get; }

    AxisTypeModel[] AvailableAxisTypes { get; }

    bool IsAxisTypeSupported { get; }

    void SaveAxisType();

    void SaveAxisProperties();

    void SaveSelectedPulseFrequency();
}
