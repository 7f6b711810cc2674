/*
 * Creates a drive-system motor device under an axis and fills in its defaults. It registers the
 * device with "Motor" and "Inverter" article containers, then writes a default property set. Which
 * set is chosen depends on whether the factory was built as ELV-integrated. Gearbox defaults are
 * added when the axis's gearbox portfolio is enabled, and neutral load factors are always set.
 * After that it stores a default product filter and adapts the axis's selected control mode
 * through MotorDeviceFactoryHelper. Several defaults come from the axis portfolio, such as motor
 * solution, gearbox category, coupling and selected series. Others come from DimSpecDataProvider
 * lookups keyed by those series. Control-mode providers are kept in properties and overwritten on
 * each call.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.Infrastructure.Interfaces.Axis.Persistence;
using Shared.Axis.Infrastructure.Interfaces.Factories;
using Shared.Axis.Infrastructure.Interfaces.Navigators;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;
using Shared.Axis.Infrastructure.Interfaces.Portfolio.Persistence;
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons.ObjectManager;
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.Infrastructure.Commons.Persistence.DataModels;
using Shared.Common.Infrastructure.Commons.ProjectNavigation;
using Shared.Common.Infrastructure.Commons.SizerVersionHelper;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.Infrastructure.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Persistence;
using Shared.Motor.Infrastructure.Persistence;
using Siemens.Sizer.Significance;

namespace Shared.Motor.Infrastructure.Factories.DriveSystem
{
    public class DriveSystemDeviceFactory
    {
        /// <summary>
        /// The ELV flag is fixed at construction, so every device made by one instance takes the
        /// same default-property branch.
        /// </summary>
        public DriveSystemDeviceFactory(
            IDimSpecDataProvider dimSpecDataProvider,
            bool isElvIntegrated,
            ISizerObjectManager sizerObjectManager,
            IWriteVersionInfo versionWriter,
            IReadOnlyPortfolioPersistence portfolioPersistence,
            IMotorPersistence motorPersistence,
            IFilterPersistence filterPersistence,
            IAxisPersistence axisPersistence,
            ISupportedControlModesProviderFactory<IMotorSupportedControlModesProvider> motorSupportedControlModesProviderFactory,
            ISupportedControlModesProviderFactory<IConverterSupportedControlModesProvider> converterSupportedControlModesProviderFactory)
        {
            this.DimSpecDataProvider = dimSpecDataProvider;
            this.IsElvIntegrated = isElvIntegrated;
            SizerObjectManager = sizerObjectManager;
            VersionWriter = versionWriter;
            PortfolioPersistence = portfolioPersistence;
            MotorPersistence = motorPersistence;
            FilterPersistence = filterPersistence;
            AxisPersistence = axisPersistence;
            MotorSupportedControlModesProviderFactory = motorSupportedControlModesProviderFactory;
            ConverterSupportedControlModesProviderFactory = converterSupportedControlModesProviderFactory;
        }

        /// <summary>
        /// Provider for the default motor and gearbox specification data.
        /// </summary>
        public IDimSpecDataProvider DimSpecDataProvider { get; }

        /// <summary>
        /// Indicates if the project is integrated into the ELV project.
        /// </summary>
        public bool IsElvIntegrated { get; }

        public ISizerObjectManager SizerObjectManager { get; }

        /// <summary>
        /// Version persistence for the device.
        /// </summary>
        public IWriteVersionInfo VersionWriter { get; }

        /// <summary>
        /// Selection data (portfolio) persistence.
        /// </summary>
        public IReadOnlyPortfolioPersistence PortfolioPersistence { get; }

        /// <summary>
        /// Motor data persistence.
        /// </summary>
        public IMotorPersistence MotorPersistence { get; }

        /// <summary>
        /// Filter persistence.
        /// </summary>
        public IFilterPersistence FilterPersistence { get; }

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
        /// The parameter is declared non-nullable, but the structure method still returns null for
        /// a null axis before touching any dependency.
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

            // Both providers are built from the axis up front and only used by the control-mode
            // adaptation after all defaults and the filter are stored.
            MotorSupportedControlModesProvider = MotorSupportedControlModesProviderFactory.Create(axis);
            ConverterSupportedControlModesProvider = ConverterSupportedControlModesProviderFactory.Create(axis);

            SizerDevice sizerMotor = SizerObjectManager.CreateSizerDevice(axis, Guids4Plugin.DriveSystemDeviceTypeId.ToString(), name);
            // The SizerMotor shares the device's object id; every persistence setter in this class
            // addresses the device through it.
            SizerMotor motor = new SizerMotor(sizerMotor.ObjectId);
            SizerObjectManager.CreateArticleContainer(sizerMotor, "Motor");
            // Unlike the third-party motor device, this device also gets an "Inverter" container.
            SizerObjectManager.CreateArticleContainer(sizerMotor, "Inverter");

            // Properties are written first, then the product filter, then the control mode is
            // adapted from axis and portfolio data.
            SetDefaultPropertiesForDevice(axis, motor);
            SetDefaultProductFilter(motor);

            MotorDeviceFactoryHelper.AdaptSelectedControlMode(axis, AxisPersistence, PortfolioPersistence, MotorSupportedControlModesProvider, ConverterSupportedControlModesProvider);

            return motor;
        }

        private void SetDefaultPropertiesForDevice(SizerAxis axis, SizerMotor? motor)
        {
            if (motor is null)
            {
                return;
            }

            // The version is written for both branches before any motor or gearbox defaults.
            VersionWriter.SetCurrentSizerVersion(motor);
            // The branches are exclusive. Only the drive-system branch sets daisy chain, pulse
            // frequency, speed range and inverter mounting. Only the ELV branch sets cooling
            // methods and the geared flag.
            if (IsElvIntegrated)
            {
                SetDefaultProperties4ElvMotor(axis, motor);
            }
            else
            {
                SetDefaultProperties4DriveSystem(axis, motor);
            }

            // The gearbox portfolio is mapped from persistence here and again inside both helper
            // methods; each call reads it afresh.
            if (PortfolioPersistenceMapper.ToDomain(PortfolioPersistence.GetGearBoxForPortfolio(axis)).IsEnabled)
            {
                SetDefaultProperties4Gearbox(axis, motor);
            }

            // Load factors and the overload flag are set whatever branch and gearbox state
            // applied.
            SetFactors4SimpleMotorSelection(motor);
        }

        private void SetDefaultProperties4DriveSystem(SizerAxis axis, SizerMotor motor)
        {
            // Motor selection data
            MotorSolution preferredMotorSolution = PortfolioPersistenceMapper.ToDomain(PortfolioPersistence.GetMotorSolution(axis));
            // The motor solution is copied from the axis portfolio rather than fixed, as in the
            // ELV branch.
            MotorPersistence.SetMotorSolution(motor, preferredMotorSolution);
            MotorPersistence.SetDaisyChainSupply(motor, MotorEnumPersistenceMapper.ToPersisted(DaisyChain.Yes));
            MotorPersistence.SetPulseFrequency(motor, MotorEnumPersistenceMapper.ToPersisted(PulseFrequency.Pulse_16kHz));
            MotorPersistence.SetRequiredSpeedRange(motor, MotorEnumPersistenceMapper.ToPersisted(SpeedRange.Any));
            MotorPersistence.SetInverterMounting(motor, MotorEnumPersistenceMapper.ToPersisted(InverterMounting.WallMounted));
            // Built with the same SZDouble arguments as the ELV branch, so both branches start
            // with an identical inertia ratio limit.
            SZDouble inertiaRatioLimit = new SZDouble(7, 3);
            MotorPersistence.SetInertiaRatioLimit(motor, inertiaRatioLimit);
            MotorPersistence.SetIsBrakeRequired(motor, false);
            MotorPersistence.SetDynamicBrakeCheckSelected(motor, true);
        }

        private void SetDefaultProperties4ElvMotor(SizerAxis axis, SizerMotor motor)
        {
            MotorSolution preferredMotorSolution = PortfolioPersistenceMapper.ToDomain(PortfolioPersistence.GetMotorSolution(axis));
            MotorPersistence.SetMotorSolution(motor, preferredMotorSolution);
            // Default cooling methods are looked up for the selected motor series, materialized
            // once, then each mapped to its persisted form. If the provider yields no methods, an
            // empty collection is stored.
            IReadOnlyList<int> pospSeries = MotorDeviceFactoryHelper.GetSelectedMotorSeries(axis, PortfolioPersistence);
            IReadOnlyList<CoolingMethod> defaultCoolingMethods = DimSpecDataProvider.GetDefaultCoolingMethods(pospSeries).ToList();
            MotorPersistence.SetCoolingMethods(motor, [.. defaultCoolingMethods.Select(x => MotorEnumPersistenceMapper.ToPersisted(x))]);
            MotorPersistence.SetIsBrakeRequired(motor, false);
            MotorPersistence.SetDynamicBrakeCheckSelected(motor, true);
            SZDouble inertiaRatioLimit = new SZDouble(7, 3);
            MotorPersistence.SetInertiaRatioLimit(motor, inertiaRatioLimit);
            // The geared flag mirrors the gearbox portfolio's enabled state. For example, an
            // enabled gearbox yields true here, and the same enabled state also triggers
            // SetDefaultProperties4Gearbox from the caller.
            GearboxPortfolio gearboxPortfolio = PortfolioPersistenceMapper.ToDomain(PortfolioPersistence.GetGearBoxForPortfolio(axis));
            MotorPersistence.SetIsGeared(motor, gearboxPortfolio.IsEnabled);
        }

        private void SetDefaultProperties4Gearbox(SizerAxis axis, SizerMotor motor)
        {
            // Gearbox selection data
            MotorPersistence.SetMountingPosition(motor, MotorEnumPersistenceMapper.ToPersisted(MountingPositions.M1));
            MotorPersistence.SetOutputSide(motor, MotorEnumPersistenceMapper.ToPersisted(OutputSide.B));
            MotorPersistence.SetDesignAccordingToVdi(motor, false);
            MotorPersistence.SetDailyOperatingTime(motor, 24);
            MotorPersistence.SetOperatingFrequencyOverride(motor, false);
            SZDouble operatingFrequencyValue = new SZDouble(1);
            MotorPersistence.SetOperatingFrequencyValue(motor, operatingFrequencyValue);
            MotorPersistence.SetBaseTypeListSortingCriteria(motor, MotorEnumPersistenceMapper.ToPersisted(SortingCriteria.GearboxSize));
            MotorPersistence.SetOptimalGearRatioOnly(motor, true);
            GearboxPortfolio gearboxPortfolio = PortfolioPersistenceMapper.ToDomain(PortfolioPersistence.GetGearBoxForPortfolio(axis));
            // Standard gearboxes get only a helical gearbox type. Planetary and worm get a
            // lubricant and a fatigue-strength rating, but no gearbox type. Any other category
            // sets none of these, though the coupling below is still stored.
            switch (gearboxPortfolio.GearboxCategory)
            {
                case GearboxCategory.Standard:
                    MotorPersistence.SetGearboxType(motor, MotorEnumPersistenceMapper.ToPersisted(GearboxType.Helical));
                    break;
                case GearboxCategory.Planetary:
                case GearboxCategory.Worm:
                    IReadOnlyList<int> pospSeries = MotorDeviceFactoryHelper.GetSelectedGearboxSeries(axis, PortfolioPersistence);
                    // The cast to nullable makes FirstOrDefault return null for an empty sequence
                    // instead of the enum's default value. The null-conditional turns a null
                    // provider result into null as well. For example, a result of [A, B] stores A,
                    // while an empty or null result stores no lubricant.
                    GearLubricant? defaultGearLubricant = DimSpecDataProvider.GetDefaultGearLubricants(pospSeries)?.Select(x => (GearLubricant?)x).FirstOrDefault();
                    if (defaultGearLubricant.HasValue)
                    {
                        MotorPersistence.SetRequiredGearLubricant(motor, MotorEnumPersistenceMapper.ToPersisted(defaultGearLubricant.Value));
                    }

                    MotorPersistence.SetGearBoxRating(motor, MotorEnumPersistenceMapper.ToPersisted(GearBoxRating.FatigueStrength));
                    break;
            }

            // The coupling is copied from the portfolio for every category, including ones the
            // switch ignores.
            MotorPersistence.SetGearboxCoupling(motor, gearboxPortfolio.Coupling);
        }

        private void SetFactors4SimpleMotorSelection(SizerMotor motor)
        {
            // All four simple-selection load factors start at 1.
            LoadFactorsForSimpleSelection loadFactorsForSimpleSelection = new LoadFactorsForSimpleSelection(
                new SZDouble(1),
                new SZDouble(1),
                new SZDouble(1),
                new SZDouble(1));
            MotorPersistence.SetLoadFactorsForSimpleSelection(motor, LoadFactorsPersistenceMapper.ToPersisted(loadFactorsForSimpleSelection));
            MotorPersistence.SetOverloadChangeable(motor, false);
        }

        #region Default product filter

        /// <summary>
        /// The filter holds one selection criterion and empty range and text criteria lists, mapped
        /// to persisted form before storing.
        /// </summary>
        private void SetDefaultProductFilter(SizerMotor motor)
        {
            ProductFilterSettings productFilterSettings = new ProductFilterSettings(
                GetSelectionFilterCriteria(), new List<RangeFilterCriteria>(), new List<PureTextFilterCriteria>());
            FilterPersistence.StoreFilters(motor, ProductFilterSettingsMapper.ToPersisted(productFilterSettings));
        }

        /// <summary>
        /// A new list is built on each call, with a single suitability criterion that has one
        /// selected id.
        /// </summary>
        private static List<SelectionFilterCriteria> GetSelectionFilterCriteria()
        {
            List<string> selectedIds = ["ID_suitable"];

            List<SelectionFilterCriteria> selectionFilterCriteria =
            [
                new SelectionFilterCriteria("ID_Suitability", selectedIds)
            ];

            return selectionFilterCriteria;
        }

        #endregion
    }
}
