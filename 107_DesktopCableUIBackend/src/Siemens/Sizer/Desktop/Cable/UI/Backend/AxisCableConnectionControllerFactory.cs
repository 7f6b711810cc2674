/*
 * Builds AxisCableConnectionController instances. Services shared by all axes are injected once
 * into the constructor and checked there. For each axis, Create builds a new device controller
 * factory and a new possible-connections strategy factory from those services, then passes them to
 * the controller together with the shared connection controller factory, change observer and
 * globalization. Create does not call Initialize on the controller it returns.
 */
using Desktop.Cable.UI.Backend.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.SS_GetPossibleConnections;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Cable.UI.Backend;

public class AxisCableConnectionControllerFactory : IAxisCableConnectionControllerFactory
{
    #region Properties
    private ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }
    private ISelectedConverterInfoFactory SelectedConverterInfoFactory { get; }
    private ISelectedConverterInfoFactory4DriveSystem SelectedConverterInfoFactory4DriveSystem { get; }
    private IEncoderEvaluationInterfaceProvider EncoderEvaluationInterfaceProvider { get; }
    public ICableConnectionControllerFactory CableConnectionControllerFactory { get; }
    private ISS_GetPossibleConnections GetPossibleConnections { get; }
    private ISS_GetImageId GetImageId { get; }
    private ISizerGlobalization Globalization { get; }
    private IChangeObserver ChangeObserver { get; }
    private ISizerLogger Logger { get; }
    #endregion

    #region Constructor
    public AxisCableConnectionControllerFactory(ISelectedMotorInfoFactory selectedMotorInfoFactory,
                                                ISelectedConverterInfoFactory selectedConverterInfoFactory,
                                                ISelectedConverterInfoFactory4DriveSystem selectedConverterInfoFactory4DriveSystem,
                                                IEncoderEvaluationInterfaceProvider encoderEvaluationInterfaceProvider,
                                                ICableConnectionControllerFactory cableConnectionControllerFactory, 
                                                ISS_GetPossibleConnections getPossibleConnections,
                                                ISS_GetImageId getImageId, ISizerGlobalization globalization, 
                                                IChangeObserver changeObserver, ISizerLogging logging)
    {
        // A null argument stops construction here, before any service is stored; logging is
        // handled separately through the null-conditional call below.
        Precondition.IsNotNull(selectedMotorInfoFactory, nameof(selectedMotorInfoFactory));
        Precondition.IsNotNull(selectedConverterInfoFactory, nameof(selectedConverterInfoFactory));
        Precondition.IsNotNull(selectedConverterInfoFactory4DriveSystem, nameof(selectedConverterInfoFactory4DriveSystem));
        Precondition.IsNotNull(encoderEvaluationInterfaceProvider, nameof(encoderEvaluationInterfaceProvider));
        Precondition.IsNotNull(getPossibleConnections, nameof(getPossibleConnections));
        Precondition.IsNotNull(getImageId, nameof(getImageId));
        Precondition.IsNotNull(globalization, nameof(globalization));
        Precondition.IsNotNull(changeObserver, nameof(changeObserver));

        SelectedMotorInfoFactory = selectedMotorInfoFactory;
        SelectedConverterInfoFactory = selectedConverterInfoFactory;
        SelectedConverterInfoFactory4DriveSystem = selectedConverterInfoFactory4DriveSystem;
        EncoderEvaluationInterfaceProvider = encoderEvaluationInterfaceProvider;
        CableConnectionControllerFactory = cableConnectionControllerFactory;
        GetPossibleConnections = getPossibleConnections;
        GetImageId = getImageId;
        Globalization = globalization;
        ChangeObserver = changeObserver;
        // Logger is null when logging is null. When present, it is the logger named "Controller",
        // which is handed to every strategy factory that Create builds.
        Logger = logging?.GetLogger(@"Controller");
    }
    #endregion

    #region IAxisCableConnectionControllerFactory
    public IAxisCableConnectionController Create(IAxis axis)
    {
        // A new device controller factory and a new strategy factory are built on every call, so
        // separate axes do not share them. CableConnectionControllerFactory and ChangeObserver, by
        // contrast, are the same instances for every axis.
        ICableDeviceControllerFactory cableDeviceControllerFactory = new CableDeviceControllerFactory(GetImageId, Globalization);

        IPossibleConnectionsControllerStrategyFactory possibleConnectionsControllerStrategyFactory = new PossibleConnectionsControllerStrategyFactory(SelectedMotorInfoFactory, SelectedConverterInfoFactory, SelectedConverterInfoFactory4DriveSystem, EncoderEvaluationInterfaceProvider, GetPossibleConnections, ChangeObserver, Logger);

        // The axis is not checked here; the controller constructor throws ArgumentNullException
        // for a null axis. The caller must call Initialize on the result before using it.
        return new AxisCableConnectionController(axis, cableDeviceControllerFactory, CableConnectionControllerFactory, possibleConnectionsControllerStrategyFactory, ChangeObserver, Globalization);
    }
    #endregion
}
