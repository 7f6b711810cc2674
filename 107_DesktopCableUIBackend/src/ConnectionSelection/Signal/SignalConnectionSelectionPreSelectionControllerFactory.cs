/*
 * Holds the services a SignalConnectionSelectionPreSelectionController needs and passes them to
 * each new controller. These are the DMS encoder-type lookup, the signal-connection-variant
 * lookup, the image-id lookup, the motor and converter info factories, the encoder evaluation
 * interface provider, and globalization. Each controller also receives the axis, cable connection
 * type and settings provider given to that Create call. All controllers built by one factory share
 * the same service instances, while the per-call values differ between them.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.SS_GetPossibleDmsEncoderTypes;
using Shared.Cable.ApplicationServices.SS_GetPossibleSignalConnectionVariants;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Signal;

public class SignalConnectionSelectionPreSelectionControllerFactory : ISignalConnectionSelectionPreSelectionControllerFactory
{
    private ISS_GetPossibleDmsEncoderTypes GetPossibleDmsEncoderTypes { get; }
    public ISS_GetPossibleSignalConnectionVariants GetPossibleSignalConnections { get; }
    private ISS_GetImageId GetImageId { get; }
    public ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }
    public ISelectedConverterInfoFactory SelectedConverterInfoFactory { get; }
    public IEncoderEvaluationInterfaceProvider EncoderEvaluationInterfaceProvider { get; }
    public ISizerGlobalization Globalization
    {
        get;
    }

    /// <summary>
    /// The arguments are stored without null checks, so a null service is only noticed once a
    /// created controller uses it.
    /// </summary>
    public SignalConnectionSelectionPreSelectionControllerFactory(ISS_GetPossibleDmsEncoderTypes getPossibleDmsEncoderTypes,
        ISS_GetPossibleSignalConnectionVariants getPossibleSignalConnections,
        ISS_GetImageId getImageId, 
        ISelectedMotorInfoFactory selectedMotorInfoFactory,
        ISelectedConverterInfoFactory selectedConverterInfoFactory,
        IEncoderEvaluationInterfaceProvider encoderEvaluationInterfaceProvider,
        ISizerGlobalization globalization)
    {
        GetPossibleDmsEncoderTypes = getPossibleDmsEncoderTypes;
        GetPossibleSignalConnections = getPossibleSignalConnections;
        GetImageId = getImageId;
        SelectedMotorInfoFactory = selectedMotorInfoFactory;
        SelectedConverterInfoFactory = selectedConverterInfoFactory;
        EncoderEvaluationInterfaceProvider = encoderEvaluationInterfaceProvider;
        Globalization = globalization;
    }

    /// <summary>
    /// Arguments go to the controller constructor in its parameter order: the six services, then
    /// axis, connection type and settings provider, with globalization last. The per-call values
    /// are not validated here, and every call returns a new controller.
    /// </summary>
    public ISignalConnectionSelectionPreSelectionController Create(IReadOnlyAxis axis, CableConnectionType cableConnectionType, 
        ISignalConnectionSettingsProvider settingsProvider)
    {
        return new SignalConnectionSelectionPreSelectionController(GetPossibleDmsEncoderTypes,
            GetPossibleSignalConnections,
            GetImageId,
            SelectedMotorInfoFactory,
            SelectedConverterInfoFactory,
            EncoderEvaluationInterfaceProvider,
            axis,
            cableConnectionType, 
            settingsProvider,
            Globalization);
    }
}
