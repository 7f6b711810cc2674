/*
 * Creates current check controllers. The three data sources are kept for the factory's whole
 * lifetime and are given to every controller it makes, while each Create call supplies the axis
 * and settings provider for one controller.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Shared.Cable.ApplicationServices.SS_GetCurrentCheckDetails;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Axis.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Power
{
    public class PowerConnectionDetailsCurrentCheckControllerFactory : IPowerConnectionDetailsCurrentCheckControllerFactory
    {
        private ISS_GetCurrentCheckDetails GetCurrentCheckDetails { get; }
        
        private IMotorDataForPowerCablesFactory MotorDataForPowerCablesFactory { get; }

        private IConverterDataForPowerCablesInterfaceProvider ConverterDataForPowerCablesInterfaceProvider { get; }

        /// <summary>
        /// Each shared source is checked for null here once. The per-axis arguments are checked
        /// later, by the controller's constructor, on each Create call.
        /// </summary>
        public PowerConnectionDetailsCurrentCheckControllerFactory(
            ISS_GetCurrentCheckDetails getCurrentCheckDetails,
            IMotorDataForPowerCablesFactory motorDataForPowerCablesFactory,
            IConverterDataForPowerCablesInterfaceProvider converterDataForPowerCablesInterfaceProvider)
        {
            Precondition.IsNotNull(getCurrentCheckDetails, nameof(getCurrentCheckDetails));
            Precondition.IsNotNull(motorDataForPowerCablesFactory, nameof(motorDataForPowerCablesFactory));
            Precondition.IsNotNull(converterDataForPowerCablesInterfaceProvider, nameof(converterDataForPowerCablesInterfaceProvider));
            MotorDataForPowerCablesFactory = motorDataForPowerCablesFactory;
            ConverterDataForPowerCablesInterfaceProvider = converterDataForPowerCablesInterfaceProvider;
            GetCurrentCheckDetails = getCurrentCheckDetails;
        }

        /// <summary>
        /// Returns a new controller on every call; nothing is cached or reused between axes.
        /// </summary>
        public IPowerConnectionDetailsCurrentCheckController Create(IReadOnlyAxis axis,
            IPowerConnectionSettingsProvider settingsProvider)
        {
            return new PowerConnectionDetailsCurrentCheckController(GetCurrentCheckDetails,
                MotorDataForPowerCablesFactory,
                ConverterDataForPowerCablesInterfaceProvider,
                axis,
                settingsProvider);
        }
    }
}
