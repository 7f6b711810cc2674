/*
 * Contract of an axis's ramp-up controller. Callers pass in motor and converter input, read the
 * pending, error and hint flags and the results through RampUpDataProvider, and read or replace
 * the UI settings. ResultChanged and UiSettingsChanged announce updates.
 */
using System;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;

namespace Desktop.Common.UI.Backend.Controller.RampUp;

/// <summary>
/// Ramp-up time calculation of an axis for the ramp-up views (see <see cref="RampUpController"/>).
/// </summary>
public interface IRampUpController : IController
{
    event EventHandler ResultChanged;

    event EventHandler UiSettingsChanged;

    IRampUpDataProvider RampUpDataProvider { get; }

    IRampUpControllerStrategy ControllerStrategy { get; }

    bool IsPending { get; }

    bool ErrorOccurred { get; }

    bool IsNonGearedMotor { get; }

    bool ShowHintLowOutputFrequency { get; }

    bool ShowHintNoLoadTakenIntoAccount { get; }

    void SetMotorInputData(RampUpMotorInputData motorInputData);

    void SetConverterInputData(RampUpConverterInputData converterInputData);

    /// <summary>
    /// Returns the controller of the editable ramp-up input items.
    /// </summary>
    IRampUpUserInputController GetUpUserInputController();

    RampUpUiSettings GetUiSettings();

    void SetRampUpUiSettings(RampUpUiSettings uiSettings);
}
