/*
 * Creates PowerConnectionSelectionController instances, one for each axis and settings provider
 * passed to Create, from services held for the factory's lifetime. Every listed dependency is
 * null-checked as the primary-constructor parameters are assigned to properties, so a missing
 * service fails when the factory is constructed rather than at Create. Each created controller in
 * turn builds its own pre-selection and cable sub-controllers from the two sub-factories handed
 * over here.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.SS_GetPossiblePowerConnectionVariants;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;
using System.Globalization;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Power;

public class PowerConnectionSelectionControllerFactory(
    ISS_GetPossiblePowerConnectionVariants getPossiblePowerConnectionVariants,
    ISelectedMotorInfoFactory selectedMotorInfoFactory,
    ISelectedConverterInfoFactory selectedConverterInfoFactory,
    ISelectedConverterInfoFactory4DriveSystem selectedConverterInfoFactory4DriveSystem,
    IPowerConnectionSelectionPreSelectionControllerFactory powerConnectionSelectionPreSelectionControllerFactory,
    IPowerConnectionSelectionCableControllerFactory powerConnectionSelectionCableControllerFactory,
    ISizerGlobalization globalization) : IPowerConnectionSelectionControllerFactory
{
    /// <summary>
    /// Each property initializer throws ArgumentNullException for a null parameter; initializers
    /// run in declaration order, so the first null in that order is the one reported.
    /// </summary>
    private ISS_GetPossiblePowerConnectionVariants GetPossiblePowerConnectionVariants { get; } 
        = getPossiblePowerConnectionVariants ?? throw new ArgumentNullException(nameof(getPossiblePowerConnectionVariants));

    private ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; } 
        = selectedMotorInfoFactory ?? throw new ArgumentNullException(nameof(selectedMotorInfoFactory));

    private ISelectedConverterInfoFactory SelectedConverterInfoFactory { get; } 
        = selectedConverterInfoFactory ?? throw new ArgumentNullException(nameof(selectedConverterInfoFactory));
    private ISelectedConverterInfoFactory4DriveSystem SelectedConverterInfoFactory4DriveSystem { get; } 
        = selectedConverterInfoFactory4DriveSystem ?? throw new ArgumentNullException(nameof(selectedConverterInfoFactory4DriveSystem));

    private ISizerGlobalization Globalization { get; } = globalization ?? throw new ArgumentNullException(nameof(globalization));

    private IPowerConnectionSelectionPreSelectionControllerFactory PowerConnectionSelectionPreSelectionControllerFactory { get; } 
        = powerConnectionSelectionPreSelectionControllerFactory ?? throw new ArgumentNullException(nameof(powerConnectionSelectionPreSelectionControllerFactory));

    private IPowerConnectionSelectionCableControllerFactory PowerConnectionSelectionCableControllerFactory { get; } 
        = powerConnectionSelectionCableControllerFactory ?? throw new ArgumentNullException(nameof(powerConnectionSelectionCableControllerFactory));

    /// <summary>
    /// Returns a new controller on each call; the axis and settings provider given here are used by
    /// that controller and passed on to its sub-controllers.
    /// </summary>
    public IPowerConnectionSelectionController<PowerConnectionSelection> Create(IReadOnlyAxis axis, IPowerConnectionSettingsProvider powerConnectionSettingsProvider, CultureInfo cultureInfo)
    {
        // The controller constructor calls both sub-factories right away, so creating it also
        // creates the pre-selection and cable sub-controllers; the variants service is not called
        // until UpdateContent runs.
        return new PowerConnectionSelectionController(
            GetPossiblePowerConnectionVariants,
            SelectedMotorInfoFactory,
            SelectedConverterInfoFactory,
            SelectedConverterInfoFactory4DriveSystem, 
            PowerConnectionSelectionPreSelectionControllerFactory,
            PowerConnectionSelectionCableControllerFactory,
            axis,
            powerConnectionSettingsProvider);
    }
}
