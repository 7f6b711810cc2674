using System;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Common.UI.Backend.Controller;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;

/// <summary>
/// The extra low voltage ambient conditions controller.
/// </summary>
public interface IExtraLowVoltageAmbientConditionsController : IController
{
    /// <summary>
    /// Raised if the Ambient Conditions Information changed.
    /// </summary>
    event EventHandler DataChanged;

    /// <summary>
    /// Gets the ambient conditions information.
    /// </summary>
    AmbientConditionsInformations AmbientConditionsInformation { get; }

    /// <summary>
    /// Sets the installation altitude 4 motor.
    /// </summary>
    /// <param name="value">The value.</param>
    void SetInstallationAltitude4Motor(int value);

    /// <summary>
    /// Sets the ambient temperature 4 motor.
    /// </summary>
    /// <param name="value">The value.</param>
    void SetAmbientTemperature4Motor(int value);
}
