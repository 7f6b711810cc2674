namespace Siemens.Dalrilin.CPD.Common;

using System;
using System.Windows.Input;

using Cyravex.Plugin;

using Siemens.Dalrilin.CPD.Common.Models;

/// <summary>
/// This interface contains the definition of the functionality for the CPD Assistant.
/// </summary>
public interface ICpdAssistant
{
    /// <summary>
    /// Gets or sets a value indicating whether gets or sets a boolean signalling if IEC is selected.
    /// </summary>
    bool IsIecSelected { get; set; }

    /// <summary>
    /// Gets or sets the service container containing the ICpdService instance.
    /// </summary>
    ICpdServiceContainer ServiceContainer { get; set; }

    /// <summary>
    /// Gets the graph.
    /// </summary>
    IReadOnlyGraph Graph { get; }

    /// <summary>
    /// Gets or sets the infeed for the project.
    /// </summary>
    InfeedBaseModel Infeed { get; set; }

    /// <summary>
    /// Gets the infeed helper for the IEC certification.
    /// </summary>
    IInfeedIecHelper InfeedIecHelper { get; }

    /// <summary>
    /// Gets the infeed helper for the UL certification.
    /// </summary>
    IInfeedUlHelper InfeedUlHelper { get; }

    /// <summary>
    /// Gets or sets the infeed tile for the Assistant view.
    /// </summary>
    ICpdAssistantTile CreateInfeedTile { get; set; }

    /// <summary>
    /// Gets or sets the load feeder tile for the Assistant view.
    /// </summary>
    ICpdAssistantTile ConfigureLoadFeederTile { get; set; }

    /// <summary>
    /// Gets or sets the tile for the PLC addresses.
    /// </summary>
    ICpdAssistantTile ConfigurePlcTile { get; set; }

    /// <summary>
    /// Gets or sets the tile for the Report creation.
    /// </summary>
    ICpdAssistantTile GenerateReportTile { get; set; }

    /// <summary>
    /// Gets or sets the tile for Order list check.
    /// </summary>
    ICpdAssistantTile CheckOrderListTile { get; set; }

    /// <summary>
    /// Updates the IEC load feeder status.
    /// </summary>
    void UpdateIecLoadFeederStatus(
        object sender,
        EventArgs e);

    /// <summary>
    /// Updates the UL load feeder, form Iec.
    /// </summary>
    void UpdateUlLoadFeederStatus(object sender, EventArgs e);

    /// <summary>
    /// Gets the command for navigating to the main circuit view.
    /// </summary>
    ICommand NavigateToMainCircuitViewCommand { get; }

    /// <summary>
    /// Updates the feeder status.
    /// </summary>
    void UpdateLoadFeederStatus();

    /// <summary>
    /// Enables the assistant to be interacted with.
    /// </summary>
    /// <param name="enable">boolean the enable or disable the assistant.</param>
    void EnableCpdAssistant(bool enable);
}
