using Desktop.Common.UI.Backend.Controller;
using Shared.DQ.DomainModel;
using System.Collections.Generic;

namespace Desktop.DQ.UI.Backend.Interfaces;

/// <summary>
///     Controller for providing and selecting DQProviders and raising events.
/// </summary>
public interface IDriveCliqController : IController
{
    /// <summary>
    ///     Gets the DQ providers.
    /// </summary>
    IReadOnlyList<DQProviderInfo> DQProviders { get; }

    /// <summary>
    ///     Gets the selected device manual provider.
    /// </summary>
    DQProviderInfo? SelectedDQProvider { get; }

    /// <summary>
    ///     Gets a value indicating whether the device manual service is busy.
    /// </summary>
    bool IsServiceBusy { get; }

    /// <summary>
    ///     Emits after the device manual providers have changed.
    /// </summary>
    event EventHandler? DQProvidersChanged;

    /// <summary>
    ///     Emits after the selection of the device manual provider has changed.
    /// </summary>
    event EventHandler? SelectedDQProviderChanged;

    /// <summary>
    /// Emits after IsServiceBusy has changed. Read IsServiceBusy in the handler, because the event
    /// carries no value.
    /// </summary>
    event EventHandler? ServiceBusyChanged;

    /// <summary>
    ///     Assigns the value for the selected DQProvider according to the input parameter
    /// </summary>
    /// <param name="deviceId">Id of the selected device manual component</param>
    /// <param name="saveSelection">Indicates whether the user selection should be saved in the project</param>
    void SelectDQProvider(string deviceId, bool saveSelection);
}
