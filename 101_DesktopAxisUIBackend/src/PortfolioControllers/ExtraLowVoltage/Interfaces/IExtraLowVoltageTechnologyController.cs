using System;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;

/// <summary>
/// The extra low voltage technology controller.
/// </summary>
public interface IExtraLowVoltageTechnologyController : IController
{
    /// <summary>
    /// Raised if the Technology Options changed.
    /// </summary>
    event EventHandler TechnologyChanged;

    /// <summary>
    /// Gets the possible values for UI.
    /// </summary>
    TechnologyPossibleValues PossibleValues { get; }

    /// <summary>
    /// Gets the fieldbus.
    /// </summary>
    TechnologyFieldbus FieldBus { get; }

    /// <summary>
    /// Gets the regenerative brake.
    /// </summary>
    TechnologyRegenerativeBrake RegenerativeBrake { get; }

    /// <summary>
    /// Gets the safety options.
    /// </summary>
    string SafetyOptionsString { get; }

    /// <summary>
    /// Saves the field bus.
    /// </summary>
    /// <param name="value">The new value.</param>
    void SaveFieldBus(TechnologyFieldbus value);

    /// <summary>
    /// Saves the regenerative brake.
    /// </summary>
    /// <param name="value">The new value.</param>
    void SaveRegenerativeBrake(TechnologyRegenerativeBrake value);
}
