using System;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;

/// <summary>
/// The extra low voltage install motor/gearbox controller.
/// </summary>
public interface IExtraLowVoltageInstallMotorGearboxController : IController
{
    /// <summary>
    /// Raised when the install motor/gearbox changed.
    /// </summary>
    event EventHandler DataChanged;

    /// <summary>
    /// Sets the axis drive type.
    /// </summary>
    /// <param name="value">The value.</param>
    void SetAxisDriveType(AxisDriveType value);

    /// <summary>
    /// Gets the axis drive type.
    /// </summary>
    AxisDriveType GetAxisDriveType();

    /// <summary>
    /// Sets the gearbox portfolio, which will be cloned.
    /// </summary>
    /// <param name="value">The value.</param>
    void SetGearboxPortfolio(GearboxPortfolio value);

    /// <summary>
    /// Gets the gearbox portfolio.
    /// </summary>
    GearboxPortfolio GetGearboxPortfolio();

    /// <summary>
    /// Is the integrated converter available
    /// </summary>
    bool IntegratedConverterIsAvailable();
}
