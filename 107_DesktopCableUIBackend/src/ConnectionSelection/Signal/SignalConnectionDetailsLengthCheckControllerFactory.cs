/*
 * Creates length-check controllers for individual axes and connection types. The four
 * service-level dependencies are validated once in the constructor and shared by every controller
 * it creates, while axis, settings provider and connection type are supplied per call to Create.
 * Each created controller starts with an empty result cache, so callers still need to run its
 * UpdateContent before reading details.
 */
using System;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;

using Shared.Cable.ApplicationServices.SS_GetSignalConnLengthCheckDetails;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Signal;

public class SignalConnectionDetailsLengthCheckControllerFactory : ISignalConnectionDetailsLengthCheckControllerFactory
{
    /// <summary>
    /// Initializes a new instance of the <see cref="SignalConnectionDetailsLengthCheckControllerFactory"/> class.
    /// </summary>
    /// <param name="getSignalConnLengthCheckDetails">Get the cable length check details for the cable service.</param>
    /// <param name="selectedMotorInfoFactory">Get the selected motor info for the cable service.</param>
    /// <param name="selectedConverterInfoFactory">Get the selected converter info for the cable service.</param>
    /// <param name="permissibleCableLengthProviderFactory">Get the permissible cable length provider for the cable service.</param>
    public SignalConnectionDetailsLengthCheckControllerFactory(
        ISS_GetSignalConnLengthCheckDetails             getSignalConnLengthCheckDetails,
        ISelectedMotorInfoFactory                       selectedMotorInfoFactory,
        ISelectedConverterInfoFactory                   selectedConverterInfoFactory,
        IPermissibleSignalCableLengthProviderFactory    permissibleCableLengthProviderFactory)
    {
        // Null checks at construction make a missing dependency fail when the factory is built;
        // the controller constructor checks the same values again.
        GetSignalConnLengthCheckDetails        = getSignalConnLengthCheckDetails ?? throw new ArgumentNullException(nameof(getSignalConnLengthCheckDetails));
        SelectedMotorInfoFactory               = selectedMotorInfoFactory        ?? throw new ArgumentNullException(nameof(selectedMotorInfoFactory));
        SelectedConverterInfoFactory           = selectedConverterInfoFactory    ?? throw new ArgumentNullException(nameof(selectedConverterInfoFactory));
        PermissibleCableLengthProviderFactory  = permissibleCableLengthProviderFactory ?? throw new ArgumentNullException(nameof(permissibleCableLengthProviderFactory));
    }

    private ISS_GetSignalConnLengthCheckDetails             GetSignalConnLengthCheckDetails { get; }
    private ISelectedMotorInfoFactory                        SelectedMotorInfoFactory        { get; }
    private ISelectedConverterInfoFactory                    SelectedConverterInfoFactory    { get; }
    private IPermissibleSignalCableLengthProviderFactory     PermissibleCableLengthProviderFactory { get; }

    /// <summary>
    /// Returns a new controller on every call, never a cached one. Nothing is checked here; a null
    /// axis or settings provider throws ArgumentNullException from the controller constructor.
    /// </summary>
    public ISignalConnectionDetailsLengthCheckController Create(Shared.Axis.Infrastructure.Adapter.Interfaces.IReadOnlyAxis axis,
                                                               ISignalConnectionSettingsProvider        settingsProvider,
                                                               CableConnectionType                      connectionType)
    {
        return new SignalConnectionDetailsLengthCheckController(GetSignalConnLengthCheckDetails, SelectedMotorInfoFactory, SelectedConverterInfoFactory, PermissibleCableLengthProviderFactory,
                                                               axis, settingsProvider, connectionType);
    }
}
