using System;
using System.Collections.Generic;
using Desktop.DQ.UI.Backend.Models;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig;
using Shared.DQ.DomainModel;
using Shared.DQ.DomainModel.Enums;

namespace Desktop.DQ.UI.Backend.Interfaces;

/// <summary>
/// Controller for configuring an additional article.
/// </summary>
public interface IAdditionalArticleConfiguratorController : IController, IDisposable
{
    /// <summary>
    /// Gets the result of an additional product configuration of the controller.
    /// </summary>
    IReadOnlyList<DriveCliqConfiguratorResult> AccessoryResults { get; }

    /// <summary>
    /// Gets the result of an additional cable configuration of the controller.
    /// </summary>
    IReadOnlyList<DriveCliqConfiguratorCableResult> CableResults { get; }

    /// <summary>
    /// Gets or sets the article type of the article to configure.
    /// </summary>
    DriveCliqArticleType ArticleType { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the additional article is trailable.
    /// </summary>
    bool IsTrailable { get; set; }

    /// <summary>
    /// Gets or sets the length of an additional cable.
    /// </summary>
    double Length { get; set; }

    /// <summary>
    /// Gets or sets the module end of an additional connection.
    /// </summary>
    DriveCliqConnector ModuleEnd { get; set; }

    /// <summary>
    /// Gets or sets the motor end of an additional connection.
    /// </summary>
    DriveCliqConnector MotorEnd { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the 24V cores are to be considered in an additional connection.
    /// </summary>
    bool Option24VCores { get; set; }

    /// <summary>
    /// Gets or sets the product type of an additional article.
    /// </summary>
    DriveCliqAccessoryType Product { get; set; }

    /// <summary>
    /// Event raised when a new DriveCliqAccessory result was received.
    /// </summary>
    event EventHandler AccessoryResultChanged;

    /// <summary>
    /// Event raised when a new DriveCliqCable result was received.
    /// </summary>
    event EventHandler CableResultChanged;

    /// <summary>
    /// Event raised when the input parameter for the <see cref="GetDriveCliqCableByConfigInput"/> has been updated.
    /// </summary>
    event EventHandler ConfigurationHasBeenUpdated;

    /// <summary>
    /// Raises the ConfigurationHasBeenUpdated event.
    /// </summary>
    void RaiseConfigurationHasChanged();

    /// <summary>
    /// Sets the default Configuration.
    /// </summary>
    /// <param name="selectedCableOrderNumber">order number of cable.</param>
    void SetDefaultConfiguration(string selectedCableOrderNumber);
}
