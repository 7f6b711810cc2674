/*
 * Coordinates the power-connection selection for one axis. It asks a service which power
 * connection variants fit the axis's selected motor and converter, writes that answer into a
 * settings provider, and then refreshes a pre-selection sub-controller and a cable sub-controller.
 * Both sub-controllers are built once in the constructor from their factories and receive the same
 * settings provider instance, which is the state shared between them and this class. The variants
 * result stays null until UpdateContent has run once.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.ApplicationServices.SS_GetPossiblePowerConnectionVariants;
using Shared.Cable.DomainModel;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Power;

/// <summary>
/// The PowerConnectionSelectionController coordinates the 2 partial powerConnectionSelectionControllers
/// </summary>
public class PowerConnectionSelectionController : IPowerConnectionSelectionController<PowerConnectionSelection>
{
    /// <summary>
    /// A null in any of the six service and factory dependencies throws ArgumentNullException
    /// before either sub-controller is created; axis and settings provider are stored as given.
    /// </summary>
    public PowerConnectionSelectionController(
        ISS_GetPossiblePowerConnectionVariants getPossiblePowerConnectionVariants,
        ISelectedMotorInfoFactory selectedMotorInfoFactory,
        ISelectedConverterInfoFactory selectedConverterInfoFactory,
        ISelectedConverterInfoFactory4DriveSystem selectedConverterInfoFactory4DriveSystem,
        IPowerConnectionSelectionPreSelectionControllerFactory powerConnectionSelectionPreSelectionControllerFactory,
        IPowerConnectionSelectionCableControllerFactory powerConnectionSelectionCableControllerFactory,
        IReadOnlyAxis axis,
        IPowerConnectionSettingsProvider powerConnectionSettingsProvider)
    {
        ArgumentNullException.ThrowIfNull(getPossiblePowerConnectionVariants, nameof(getPossiblePowerConnectionVariants));
        ArgumentNullException.ThrowIfNull(selectedMotorInfoFactory, nameof(selectedMotorInfoFactory));
        ArgumentNullException.ThrowIfNull(selectedConverterInfoFactory, nameof(selectedConverterInfoFactory));
        ArgumentNullException.ThrowIfNull(selectedConverterInfoFactory4DriveSystem, nameof(selectedConverterInfoFactory4DriveSystem));
        ArgumentNullException.ThrowIfNull(powerConnectionSelectionPreSelectionControllerFactory, nameof(powerConnectionSelectionPreSelectionControllerFactory));
        ArgumentNullException.ThrowIfNull(powerConnectionSelectionCableControllerFactory, nameof(powerConnectionSelectionCableControllerFactory));

        GetPossiblePowerConnectionVariants = getPossiblePowerConnectionVariants;
        SelectedMotorInfoFactory = selectedMotorInfoFactory;
        SelectedConverterInfoFactory = selectedConverterInfoFactory;
        SelectedConverterInfoFactory4DriveSystem = selectedConverterInfoFactory4DriveSystem;
        // The pre-selection controller receives only the settings provider, while the cable
        // controller also receives the axis; both get the provider passed in here.
        PowerConnectionSelectionPreSelectionController = powerConnectionSelectionPreSelectionControllerFactory.Create(powerConnectionSettingsProvider);
        PowerConnectionSelectionCableController = powerConnectionSelectionCableControllerFactory.Create(powerConnectionSettingsProvider, axis);
        Axis = axis;
        PowerConnectionSettingsProvider = powerConnectionSettingsProvider;
    }

    private IPowerConnectionSelectionPreSelectionController PowerConnectionSelectionPreSelectionController { get; }
    private IPowerConnectionSelectionCableController PowerConnectionSelectionCableController { get; }
    /// <summary>
    /// Holds the latest service result; null until UpdateContent has fetched it.
    /// </summary>
    private GetPossiblePowerConnectionVariantsResult _getPossiblePowerConnectionVariantsResult;
    private ISS_GetPossiblePowerConnectionVariants GetPossiblePowerConnectionVariants { get; }
    private ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }
    private ISelectedConverterInfoFactory SelectedConverterInfoFactory { get; }
    private ISelectedConverterInfoFactory4DriveSystem SelectedConverterInfoFactory4DriveSystem { get; }


    private IReadOnlyAxis Axis { get; }
    public IPowerConnectionSettingsProvider PowerConnectionSettingsProvider { get; }


    public GetPossiblePowerConnectionVariantsResult GetPossiblePowerConnectionVariantsResult
    {
        get => _getPossiblePowerConnectionVariantsResult;
        set
        {
            // Assignment happens only when the default equality comparer reports a different
            // value, so an equal result leaves the stored instance in place.
            if (!EqualityComparer<GetPossiblePowerConnectionVariantsResult>.Default.Equals(_getPossiblePowerConnectionVariantsResult, value))
            {
                _getPossiblePowerConnectionVariantsResult = value;
            }
        }
    }

    /// <summary>
    /// Reads the current selection from the settings provider rather than from any state kept in
    /// this class.
    /// </summary>
    public PowerConnectionSelection GetActualConnectionSelection()
    {
        return PowerConnectionSettingsProvider.GetActualPowerConnectionSelection();
    }

    public IPowerConnectionSelectionPreSelectionController GetPowerConnectionSelectionPreSelectionController()
    {
        return PowerConnectionSelectionPreSelectionController;
    }

    public IPowerConnectionSelectionCableController GetPowerConnectionSelectionCableController()
    {
        return PowerConnectionSelectionCableController;
    }

    /// <summary>
    /// Called from UpdateContent only after the result has been set; it reads the result's variant
    /// list and connector flag directly.
    /// </summary>
    private void UpdatePossiblePowerConnectionVariants()
    {
        PowerConnectionSettingsProvider.SetPowerConnectionVariantInfos(
            GetPossiblePowerConnectionVariantsResult.PowerConnectionVariantInfos,
            GetPossiblePowerConnectionVariantsResult.NeedsPowerConnector);

        // With no fitting variants the cable article list is reset to an empty collection. For
        // example, a result with zero variant infos and NeedsPowerConnector false clears both the
        // cable articles and, below, the connector.
        if (!GetPossiblePowerConnectionVariantsResult.PowerConnectionVariantInfos.Any())
        {
            PowerConnectionSettingsProvider.SetCableArticles([]);
        }

        // When no connector is needed, any connector type chosen earlier is reset to Undefined.
        if (!GetPossiblePowerConnectionVariantsResult.NeedsPowerConnector)
        {
            PowerConnectionSettingsProvider.SetPowerConnector(S120MoMoPowerConnectorType.Undefined);
        }
    }

    /// <summary>
    /// The order matters: the service result is fetched and written to the shared settings provider
    /// before either sub-controller refreshes, and the pre-selection controller refreshes before
    /// the cable controller.
    /// </summary>
    public void UpdateContent()
    {
        GetPossiblePowerConnectionVariantsResult = CallServicePowerConnectionVariantsResult();
        UpdatePossiblePowerConnectionVariants();

        GetPowerConnectionSelectionPreSelectionController().UpdateContent();

        GetPowerConnectionSelectionCableController().UpdateContent();
    }

    private GetPossiblePowerConnectionVariantsInput GetPossiblePowerConnectionVariantsInputData()
    {
        var motorInfo = SelectedMotorInfoFactory.GetSelectedMotorInfo(Axis.Id);
        // Axes that belong to a drive system take their converter info from the dedicated
        // 4DriveSystem factory; all other axes use the general converter factory. Both lookups,
        // like the motor lookup, are keyed by the axis id.
        var converterInfo = Axis.IsAxis4DriveSystem()
            ? SelectedConverterInfoFactory4DriveSystem.GetSelectedConverterInfo(Axis.Id)
            : SelectedConverterInfoFactory.GetSelectedConverterInfo(Axis.Id);

        return new GetPossiblePowerConnectionVariantsInput(
            new SelectedProductInfoAtCableEnds(
                motorInfo,
                converterInfo));
    }

    /// <summary>
    /// Builds the input from the current motor and converter selection and calls the service
    /// synchronously, so UpdateContent waits until the result is available.
    /// </summary>
    private GetPossiblePowerConnectionVariantsResult CallServicePowerConnectionVariantsResult()
    {
        var serviceInput = GetPossiblePowerConnectionVariantsInputData();
        return GetPossiblePowerConnectionVariants.RequestSync(serviceInput);
    }
}
