/*
 * Creates a third-party motor device under an axis and gives it starting values. It registers the
 * device and a "Motor" article container through the object manager, then wraps the returned
 * object id in a SizerMotor. Default values are written through the version writer and the
 * alien-motor persistence. Last, MotorDeviceFactoryHelper adapts the axis's selected control mode,
 * using motor and converter control-mode providers built for that axis. The providers are kept in
 * settable properties, so each CreateDevice call replaces the pair from the previous call. A null
 * axis returns null before any provider, device or property is created.
 */
using Shared.Axis.Infrastructure.Interfaces.Axis.Persistence;
using Shared.Axis.Infrastructure.Interfaces.Factories;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor;
using Shared.Motor.Infrastructure.Persistence.AlienMotor;
using Siemens.Sizer.Significance;

namespace Shared.Motor.Infrastructure.Factories.AlienMotor
{
    public class AlienMotorDeviceFactory
    {
        /// <summary>
        /// Each dependency is stored as given and none is checked here, so a null one only surfaces
        /// when CreateDeviceStructure or SetDefaultPropertiesForDevice first uses it.
        /// </summary>
        public AlienMotorDeviceFactory(
            ISizerObjectManager sizerObjectManager,
            IWriteVersionInfo versionWriter,
            IAlienMotorPersistence alienMotorPersistence,
            IReadOnlyPortfolioPersistence portfolioPersistence,
            IAxisPersistence axisPersistence,
            ISupportedControlModesProviderFactory<IMotorSupportedControlModesProvider> motorSupportedControlModesProviderFactory,
            ISupportedControlModesProviderFactory<IConverterSupportedControlModesProvider> converterSupportedControlModesProviderFactory)
        {
            SizerObjectManager = sizerObjectManager;
            VersionWriter = versionWriter;
            AlienMotorPersistence = alienMotorPersistence;
            PortfolioPersistence = portfolioPersistence;
            AxisPersistence = axisPersistence;
            MotorSupportedControlModesProviderFactory = motorSupportedControlModesProviderFactory;
            ConverterSupportedControlModesProviderFactory = converterSupportedControlModesProviderFactory;
        }

        public ISizerObjectManager SizerObjectManager { get; }

        /// <summary>
        /// Version persistence for the device.
        /// </summary>
        public IWriteVersionInfo VersionWriter { get; }

        /// <summary>
        /// Third-party motor data persistence.
        /// </summary>
        public IAlienMotorPersistence AlienMotorPersistence { get; }

        /// <summary>
        /// Selection data (portfolio) persistence.
        /// </summary>
        private IReadOnlyPortfolioPersistence PortfolioPersistence { get; }

        private IAxisPersistence AxisPersistence { get; }

        private ISupportedControlModesProviderFactory<IMotorSupportedControlModesProvider> MotorSupportedControlModesProviderFactory { get; }

        private ISupportedControlModesProviderFactory<IConverterSupportedControlModesProvider> ConverterSupportedControlModesProviderFactory { get; }

        /// <summary>
        /// Null until the first CreateDevice call, then holding the provider for the axis of the
        /// most recently created device.
        /// </summary>
        private ISupportedControlModesProvider? MotorSupportedControlModesProvider { get; set; }

        private ISupportedControlModesProvider? ConverterSupportedControlModesProvider { get; set; }

        /// <summary>
        /// The parameter is declared non-nullable, but the structure method still guards against a
        /// null axis and returns null for it.
        /// </summary>
        public SizerMotor? CreateDevice(SizerAxis axis, string name)
        {
            return CreateDeviceStructure(axis, name);
        }

        private SizerMotor? CreateDeviceStructure(SizerAxis? axis, string name)
        {
            if (axis is null)
            {
                return null;
            }

            // Both providers are built from the axis before the device exists; they are only
            // consumed by the control-mode adaptation at the end.
            MotorSupportedControlModesProvider = MotorSupportedControlModesProviderFactory.Create(axis);
            ConverterSupportedControlModesProvider = ConverterSupportedControlModesProviderFactory.Create(axis);

            SizerDevice sizerMotor = SizerObjectManager.CreateSizerDevice(axis, Guids4Plugin.AlienMotorDeviceTypeId.ToString(), name);
            // The SizerMotor shares the device's object id, which is how the persistence setters
            // below address this device.
            SizerMotor motor = new SizerMotor(sizerMotor.ObjectId);
            SizerObjectManager.CreateArticleContainer(sizerMotor, "Motor");

            // Defaults are written before the control mode is adapted, and the adaptation works on
            // the axis and portfolio rather than on the motor.
            SetDefaultPropertiesForDevice(motor);

            MotorDeviceFactoryHelper.AdaptSelectedControlMode(axis, AxisPersistence, PortfolioPersistence, MotorSupportedControlModesProvider, ConverterSupportedControlModesProvider);

            return motor;
        }

        /// <summary>
        /// Returns without writing anything for a null motor; from CreateDeviceStructure it always
        /// receives a freshly constructed motor.
        /// </summary>
        private void SetDefaultPropertiesForDevice(SizerMotor? motor)
        {
            if (motor is null)
            {
                return;
            }

            VersionWriter.SetCurrentSizerVersion(motor);
            AlienMotorPersistence.SetMotorSolution(motor, MotorSolution.Alien);
            // The technology is passed through AlienMotorPersistenceMapper to its persisted form
            // instead of being stored as the domain enum.
            AlienMotorPersistence.SetMotorTechnology(motor, AlienMotorPersistenceMapper.ToPersisted(Technology.RotarySynchronous));
            // These four selection flags all start as selected on a new device.
            AlienMotorPersistence.SetOutputPulseFrequencyIsSelected(motor, true);
            AlienMotorPersistence.SetPowerConnIsSelected(motor, true);
            AlienMotorPersistence.SetSignalConnIsSelected(motor, true);
            AlienMotorPersistence.SetSpeedLimitMaxInducedVoltageIsSelected(motor, true);
        }
    }
}
