/*
 * Creates length check controllers. The service and the four motor, converter and permissible
 * length factories are kept for the factory's whole lifetime and given to every controller it
 * makes. Each Create call adds the per-axis parts: the axis, its settings provider and the
 * culture. The controller's constructor uses the drive-system check to choose between the two
 * converter factories and the two length factories. Because the factory keeps every one of them,
 * any axis can be served.
 */
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Shared.Cable.ApplicationServices.SS_GetPowerConnectionLengthCheckDetails;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using System.Globalization;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Power
{
    public class PowerConnectionDetailsLengthCheckControllerFactory : IPowerConnectionDetailsLengthCheckControllerFactory
    {
        private ISS_GetPowerConnectionLengthCheckDetails GetPowerConnectionLengthCheckDetails { get; }

        public ISelectedMotorInfoFactory SelectedMotorInfoFactory { get; }
        public ISelectedConverterInfoFactory SelectedConverterInfoFactory { get; }

        public ISelectedConverterInfoFactory4DriveSystem SelectedConverterInfoFactory4DriveSystem { get;  }

        private IPermissibleCableLengthProviderFactory PermissibleCableLengthProviderFactory { get; }

        private IPermissibleCableLengthProvider4DriveSystemFactory PermissibleCableLengthProvider4DriveSystemFactory { get; }

        /// <summary>
        /// The arguments are stored without null checks here. A null one only shows up when Create
        /// builds a controller, whose constructor checks each dependency and rejects it.
        /// </summary>
        public PowerConnectionDetailsLengthCheckControllerFactory(ISS_GetPowerConnectionLengthCheckDetails getPowerConnectionLengthCheckDetails,
            ISelectedMotorInfoFactory selectedMotorInfoFactory,
            ISelectedConverterInfoFactory selectedConverterInfoFactory,
            ISelectedConverterInfoFactory4DriveSystem selectedConverterInfoFactory4DriveSystem,
            IPermissibleCableLengthProviderFactory permissibleCableLengthProviderFactory,
            IPermissibleCableLengthProvider4DriveSystemFactory permissibleCableLengthProvider4DriveSystemFactory)
        {
           GetPowerConnectionLengthCheckDetails = getPowerConnectionLengthCheckDetails;
            SelectedMotorInfoFactory = selectedMotorInfoFactory;
            SelectedConverterInfoFactory = selectedConverterInfoFactory;
            SelectedConverterInfoFactory4DriveSystem = selectedConverterInfoFactory4DriveSystem;
            PermissibleCableLengthProviderFactory = permissibleCableLengthProviderFactory;
            PermissibleCableLengthProvider4DriveSystemFactory = permissibleCableLengthProvider4DriveSystemFactory;
        }

        /// <summary>
        /// Returns a new controller on every call, so each axis and culture gets its own instance
        /// and stored result.
        /// </summary>
        public IPowerConnectionDetailsLengthCheckController Create(IReadOnlyAxis axis,
            IPowerConnectionSettingsProvider settingsProvider, CultureInfo cultureInfo)
        {
            return new PowerConnectionDetailsLengthCheckController(GetPowerConnectionLengthCheckDetails,
                SelectedMotorInfoFactory,
                SelectedConverterInfoFactory,
                SelectedConverterInfoFactory4DriveSystem,
                PermissibleCableLengthProviderFactory,
                PermissibleCableLengthProvider4DriveSystemFactory,
                axis,
                settingsProvider,
                cultureInfo);
        }
    }
}
