/*
 * Builds power-connection cable controllers. The cable lookup services, image-id service, motor
 * and converter data sources and globalization come in through the primary constructor. All of
 * them are handed, together with the per-call settings provider and axis, to a new
 * PowerConnectionSelectionCableController. The shared services are captured once and reused by
 * every Create call, while the settings provider and axis can differ for each controller.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.ApplicationServices.SS_GetAddPowerCables;
using Shared.Cable.ApplicationServices.SS_GetBasicPowerCables;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.Infrastructure.Globalization;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Backend.ConnectionSelection.Power.SettingsProvider;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Power;

public class PowerConnectionSelectionCableControllerFactory(
    ISS_GetBasicPowerCables getBasicPowerCables,
    ISS_GetAddPowerCables getAddPowerCables,
    ISS_GetImageId getImageId,
    IMotorDataForPowerCablesFactory motorDataForPowerCablesFactory,
    ISelectedMotorInfoFactory selectedMotorInfoFactory,
    IConverterDataForPowerCablesInterfaceProvider converterDataForPowerCablesInterfaceProvider,
    ISizerGlobalization globalization) : IPowerConnectionSelectionCableControllerFactory
{
    /// <summary>
    /// Each property stores one primary-constructor parameter as given, without a null check, so a
    /// null dependency only shows up once the created controller uses it.
    /// </summary>
    private ISS_GetImageId GetImageId { get; } = getImageId;
    private ISS_GetBasicPowerCables GetBasicPowerCables { get; } = getBasicPowerCables;
    private ISS_GetAddPowerCables GetAddPowerCables { get; } = getAddPowerCables;
    private IMotorDataForPowerCablesFactory MotorDataForPowerCablesFactory { get; } = motorDataForPowerCablesFactory;
    private ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; } = selectedMotorInfoFactory;
    private IConverterDataForPowerCablesInterfaceProvider ConverterDataForPowerCablesInterfaceProvider { get; } = converterDataForPowerCablesInterfaceProvider;
    /// <summary>
    /// Unlike the other dependencies, globalization is exposed publicly; it is passed on as the
    /// controller's last constructor argument.
    /// </summary>
    public ISizerGlobalization Globalization { get; } = globalization;

    /// <summary>
    /// Each call returns a new controller; nothing from an earlier call is cached or shared apart
    /// from the injected services.
    /// </summary>
    public IPowerConnectionSelectionCableController Create(
        IPowerConnectionSettingsProvider powerConnectionSettingsProvider,    
        IReadOnlyAxis axis)
    {
        return new PowerConnectionSelectionCableController(
            GetBasicPowerCables,
            GetAddPowerCables,
            GetImageId,
            MotorDataForPowerCablesFactory,
            SelectedMotorInfoFactory,
            ConverterDataForPowerCablesInterfaceProvider,
            powerConnectionSettingsProvider,
            axis,
            Globalization);
    }
}
