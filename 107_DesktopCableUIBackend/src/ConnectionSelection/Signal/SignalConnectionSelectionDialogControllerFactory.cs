using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Signal.SettingsProvider;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Signal;

/// <summary>
/// Represents the factory for creating dialog controller for choosing connections for joints for digital signal pair cables in SIZER.
/// </summary>
public class SignalConnectionSelectionDialogControllerFactory : ISignalConnectionSelectionDialogControllerFactory
{
    /// <inheritdoc cref="ISignalConnectionSelectionDialogControllerFactory.ConnectionSelectionControllerFactory"/>
    public ISignalConnectionSelectionControllerFactory ConnectionSelectionControllerFactory { get; }

    /// <inheritdoc cref="ISignalConnectionSelectionDialogControllerFactory.ConnectionDetailsControllerFactory"/>
    public ISignalConnectionDetailsControllerFactory ConnectionDetailsControllerFactory { get; }

    /// <inheritdoc cref="ISignalConnectionSelectionDialogControllerFactory.ConnectionArticlesControllerFactory"/>
    public IConnectionArticlesControllerFactory ConnectionArticlesControllerFactory { get; }

    /// <inheritdoc cref="ISignalConnectionSelectionDialogControllerFactory.SignalConnectionSettingsProvider"/>
    public ISignalConnectionSettingsProvider SignalConnectionSettingsProvider { get; }

    /// <inheritdoc cref="ISignalConnectionSelectionDialogControllerFactory.DbAdapterForCables"/>
    public IDBAdapterForCables DbAdapterForCables { get; }

    /// <inheritdoc cref="ISignalConnectionSelectionDialogControllerFactory.Globalization"/>
    public ISizerGlobalization Globalization { get; }

    /// <summary>
    /// Initializes a new instance of the <see cref="SignalConnectionSelectionDialogControllerFactory"/> class.
    /// </summary>
    /// <param name="connectionSelectionControllerFactory">The connection selection controller.</param>
    /// <param name="connectionDetailsControllerFactory">The connection details controller factory.</param>
    /// <param name="connectionArticlesControllerFactory">The connection articles controller factory.</param>
    /// <param name="signalConnectionSettingsProvider">The signal connection settings provider.</param>
    /// <param name="dbAdapterForCables">The db adapter for cables.</param>
    /// <param name="globalization">The globalization.</param>
    public SignalConnectionSelectionDialogControllerFactory(ISignalConnectionSelectionControllerFactory connectionSelectionControllerFactory, ISignalConnectionDetailsControllerFactory connectionDetailsControllerFactory, IConnectionArticlesControllerFactory connectionArticlesControllerFactory, ISignalConnectionSettingsProvider signalConnectionSettingsProvider, IDBAdapterForCables dbAdapterForCables, ISizerGlobalization globalization)
    {
        // Dependencies are stored as given, without null checks. A missing dependency surfaces
        // only when a created controller uses it, not when this factory is built.
        ConnectionSelectionControllerFactory = connectionSelectionControllerFactory;
        ConnectionDetailsControllerFactory = connectionDetailsControllerFactory;
        ConnectionArticlesControllerFactory = connectionArticlesControllerFactory;
        // The settings provider is kept as a property so callers holding this factory can read the
        // same signal connection settings the created controllers receive.
        SignalConnectionSettingsProvider = signalConnectionSettingsProvider;
        DbAdapterForCables = dbAdapterForCables;
        Globalization = globalization;
    }

    /// <inheritdoc cref="ISignalConnectionSelectionDialogControllerFactory.Create"/>
    public IConnectionSelectionDialogController<Desktop.Cable.UI.Common.ConnectionSelection.Signal.SignalConnectionSelection> Create(IAxis axis, ICable cable, CableConnectionType cableConnectionType)
    {
        // Builds a new controller on every call, so each dialog gets its own state for the given
        // axis, cable and connection type. The shared factories, settings provider, database
        // adapter and globalization instance pass unchanged to every controller this factory
        // creates.
        return new SignalConnectionSelectionDialogController(ConnectionSelectionControllerFactory, ConnectionDetailsControllerFactory,
            ConnectionArticlesControllerFactory, axis, cable, cableConnectionType, SignalConnectionSettingsProvider,
            DbAdapterForCables, Globalization);
    }
}
