/*
 * Builds the ISelectedMotorInfo for one axis and picks one of three variants: linear-motor axes
 * first, then axes with an alien motor, and everything else as rotary. That last group includes an
 * axis id the project cannot resolve. When the motor is missing, each branch returns an info
 * object filled with nulls, defaults and false instead of failing. Otherwise it gathers the order
 * number, product-data id, dimensioning specifications and a converter data provider from the axis
 * and its portfolio settings. Converter providers come from the injected factory by axis id,
 * except for rotary drive-system axes with series id -1.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.Infrastructure.Factories.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainServices;
using Shared.Motor.DomainServices.AlienMotor;
using Shared.Motor.DomainServices.AlienMotor.MotorCalculations;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.Enums.AlienMotor;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;

namespace Desktop.Motor.Infrastructure.Factories
{
    public class SelectedMotorInfoFactory : ISelectedMotorInfoFactory
    {
        /// <summary>
        /// Axes are looked up here by id in GetSelectedMotorInfo.
        /// </summary>
        public IReadOnlyProject Project { get; }

        public IDBAdapterForMotors DbAdapterForMotors { get; }

        public IDBAdapterForLinearMotors DbAdapterForLinearMotors { get; }

        public IDBAdapterForOtherMotors DbAdapterForOtherMotors { get; }

        public IDBAdapterForFreqConv DbAdapterForFreqConv { get; }

        public ISizerGlobalization Globalization { get; }
        public System.EventHandler EventHandler { get; set; }

        /// <summary>
        /// Supplies the converter data provider by axis id in every case except the drive-system
        /// path in GetConverterDataProvider.
        /// </summary>
        private IConverterDataProviderFactory ConverterDataProviderFactory { get; }

        /// <summary>
        /// Builds the safety encoder checks that feed the alien-motor completeness calculation.
        /// </summary>
        public IAlienMotorSafetyEncoderChecksFactory AlienMotorSafetyEncoderChecksFactory { get; }

        /// <summary>
        /// Handed to every rotary info object, including the empty one returned when the axis has
        /// no motor.
        /// </summary>
        public IMotorVoltageDeterminator MotorVoltageDeterminator { get; }

        public IMotorVoltageDeterminator4Linear MotorVoltageDeterminator4Linear { get; }

        public SelectedMotorInfoFactory(IReadOnlyProject project,
            IDBAdapterForMotors dbAdapterForMotors,
            IDBAdapterForLinearMotors dbAdapterForLinearMotors,
            IDBAdapterForOtherMotors dbAdapterForOtherMotors,
            IDBAdapterForFreqConv dbAdapterForFreqConv,
            ISizerGlobalization globalization,
            IConverterDataProviderFactory converterDataProviderFactory,
            IMotorVoltageDeterminator motorVoltageDeterminator,
            IMotorVoltageDeterminator4Linear motorVoltageDeterminator4Linear,
            IAlienMotorSafetyEncoderChecksFactory alienMotorSafetyEncoderChecksFactory)
        {
            Project = project;
            DbAdapterForMotors = dbAdapterForMotors;
            DbAdapterForLinearMotors = dbAdapterForLinearMotors;
            DbAdapterForOtherMotors = dbAdapterForOtherMotors;
            DbAdapterForFreqConv = dbAdapterForFreqConv;
            Globalization = globalization;
            ConverterDataProviderFactory = converterDataProviderFactory;
            MotorVoltageDeterminator = motorVoltageDeterminator;
            MotorVoltageDeterminator4Linear = motorVoltageDeterminator4Linear;
            AlienMotorSafetyEncoderChecksFactory = alienMotorSafetyEncoderChecksFactory;
        }

        /// <summary>
        /// The order of the checks matters: an axis that passed both the linear and the alien test
        /// would be treated as linear.
        /// </summary>
        public ISelectedMotorInfo GetSelectedMotorInfo(string axisId)
        {
            // A null axis fails both type checks below and ends in CreateForRotaryMotor, whose
            // null-conditional motor lookup turns it into an empty rotary info.
            IReadOnlyAxis axis = Project.GetAxis(axisId);

            if (axis != null && axis.IsAxis4LinearMotor())
            {
                return CreateForLinearMotor(axis);
            }

            if (axis != null && axis.IsAxisWithAlienMotor())
            {
                return CreateForAlienMotor(axis);
            }

            return CreateForRotaryMotor(axis);
        }

        private ISelectedMotorInfo CreateForLinearMotor(IReadOnlyAxis axis)
        {
            IReadOnlyMotor motor = axis?.GetMotor();
            // With no motor the info still gets the linear database adapter, but the order number,
            // base type, dimensioning specs and converter provider are all null.
            if (motor == null)
            {
                return new Shared.Motor.DomainServices.IMotorDomainServicesImplementation.SelectedLinearMotorInfo(
                    DbAdapterForLinearMotors, null, null, null, null);
            }

            // FirstOrDefault returns null when no primary-product article exists, and reading OrderNumber
            // then throws; the motor container is expected to hold a device article.
            string orderNumber = GetArticles(axis, motor).FirstOrDefault(x => x.Type == ArticleType.PrimaryProduct).OrderNumber;
            LinearMotorProductDataId baseTypeDataId = motor.GetSelectedLinearBaseTypeDataId();
            LinearMotorDimSpecs dimSpecs = motor.GetLinearMotorDimSpecs();
            // Passing false means linear axes always take their converter provider from
            // ConverterDataProviderFactory; the inverter mounting parameter keeps its Unknown
            // default and plays no part on that path.
            IConverterDataProvider converterDataProvider = GetConverterDataProvider(axis, false);

            return new Shared.Motor.DomainServices.IMotorDomainServicesImplementation.SelectedLinearMotorInfo(
                DbAdapterForLinearMotors, orderNumber, baseTypeDataId, dimSpecs, converterDataProvider);
        }

        private ISelectedMotorInfo CreateForAlienMotor(IReadOnlyAxis axis)
        {
            IReadOnlyAlienMotor alienMotor = axis?.GetAlienMotor();
            // Without alien motor data the info is marked incomplete (false) and carries no order
            // number, feature info or connection data.
            if (alienMotor == null)
            {
                return new Shared.Motor.DomainServices.IMotorDomainServicesImplementation.SelectedAlienMotorInfo(
                    DbAdapterForMotors, DbAdapterForOtherMotors, null, false, null, null);
            }

            // Unlike the linear and rotary branches, a missing article does not throw here; the
            // order number falls back to an empty string.
            string orderNumber = alienMotor.GetArticle()?.OrderNumber ?? string.Empty;
            AlienMotorProductData productData = AlienServiceInputFactory.GetProductData(alienMotor);
            ActiveFeatureInfo activeFeatureInfo = AlienServiceInputFactory.GetActiveFeatureInfo(alienMotor);
            // The axis portfolio's three safety settings are bundled so the checks factory can
            // weigh them against the motor's active features and product data.
            SelectedSafetyPortfolioSettings selectedSafetyPortfolioSettings = new SelectedSafetyPortfolioSettings(
                axis.GetPortfolioSettings().GetSafetyFunctions(),
                axis.GetPortfolioSettings().GetSafetyActualValueSensing(),
                axis.GetPortfolioSettings().GetSafetyIntegrityLevel());

            IMotorEncoderSafetyChecks safetyChecks = AlienMotorSafetyEncoderChecksFactory.Create(
                selectedSafetyPortfolioSettings, activeFeatureInfo, productData);
            // A technology-specific calculator decides completeness. RotarySynchronous is assumed
            // when there is no active feature info, and a null calculator from the factory makes
            // the data count as incomplete.
            bool motorDataComplete = AlienMotorResultsCalculatorFactory
                .Create(activeFeatureInfo?.Technology ?? Technology.RotarySynchronous, productData, safetyChecks)
                ?.IsMotorDataComplete(activeFeatureInfo) ?? false;

            return new Shared.Motor.DomainServices.IMotorDomainServicesImplementation.SelectedAlienMotorInfo(
                DbAdapterForMotors, DbAdapterForOtherMotors, orderNumber, motorDataComplete, activeFeatureInfo, productData?.ConnectionData);
        }

        private ISelectedMotorInfo CreateForRotaryMotor(IReadOnlyAxis axis)
        {
            IReadOnlyMotor motor = axis?.GetMotor();
            if (motor == null)
            {
                // Empty rotary info: nulls for order number, base type, dimensioning specs and
                // converter provider, default motor solution and supply system, and twoMotors
                // false.
                return new Shared.Motor.DomainServices.IMotorDomainServicesImplementation.SelectedRotaryMotorInfo(DbAdapterForMotors,
                    MotorVoltageDeterminator, null, null, null, null, default, default, false);
            }

            // Any count above one counts as the two-motor case: 2 or 3 motors give true, 1 gives
            // false.
            bool twoMotors = axis.GetLoadDistributionSettings().GetNumberOfMotors() > 1;
            // Same precondition as the linear case: a primary-product article must be present or this line
            // throws.
            string orderNumber = GetArticles(axis, motor).FirstOrDefault(x => x.Type == ArticleType.PrimaryProduct).OrderNumber;

            // The dimensioning specifications are read through a ServiceInputReaderFromAdapter
            // over this axis and its motor. Their inverter mounting later feeds the drive-system
            // converter provider.
            var serviceInputFactory = new ServiceInputReaderFromAdapter(axis, axis.GetMotor());
            MotorProductDataId baseTypeDataId = motor.GetSelectedBaseTypeDataId();
            MotorDimensioningSpecifications dimSpecs = serviceInputFactory.ReadDimensioningSpecifications();
            MotorSolution motorSolution = axis.GetPortfolioSettings().GetMotorSolution();

            // Nullable series id; only the exact value -1 can select the drive-system provider
            // below.
            int? converterSeriesId = axis.GetSelectedFreqConvSeriesId();
            IConverterDataProvider converterDataProvider = GetConverterDataProviderRotary(axis, dimSpecs, converterSeriesId);

            StandardSupplySystem standardSupplySystem = axis.GetPortfolioSettings().GetStandardSupplySystem();

            return new Shared.Motor.DomainServices.IMotorDomainServicesImplementation.SelectedRotaryMotorInfo(
                DbAdapterForMotors, MotorVoltageDeterminator, orderNumber, baseTypeDataId, dimSpecs, converterDataProvider,
                motorSolution, standardSupplySystem, twoMotors);
        }

        private IConverterDataProvider GetConverterDataProviderRotary(IReadOnlyAxis axis,
            MotorDimensioningSpecifications dimensioningSpecifications, int? converterSeriesId)
        {
            // An unset mounting becomes the enum's default value rather than throwing.
            InverterMounting inverterMounting = dimensioningSpecifications.InverterMounting.GetValueOrDefault();
            // Example: series id -1 on a drive-system axis gives true. The value -1 on another
            // axis, a null id or any other id gives false, and the provider then comes from the
            // factory.
            bool driveSystemVoltageProviderRequired = converterSeriesId == -1 && axis.IsAxis4DriveSystem();

            return GetConverterDataProvider(axis, driveSystemVoltageProviderRequired, inverterMounting);
        }

        private IConverterDataProvider GetConverterDataProvider(IReadOnlyAxis axis,
            bool driveSystemVoltageProviderRequired,
            InverterMounting inverterMounting = InverterMounting.Unknown)
        {
            // The supply voltage and fluctuation settings are read before the branch, even though
            // only the drive-system provider uses them.
            double supplyVoltage = axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value;
            bool shortTermFluctationsGiven = axis.GetPortfolioSettings().GetShortTermFluctuationsEnabled();
            int shortTermFluctations = 0;

            // Example: with short-term fluctuations disabled, the percent is never read and 0 is
            // passed on.
            if (shortTermFluctationsGiven)
            {
                shortTermFluctations = axis.GetPortfolioSettings().GetShortTermFluctationPercent();
            }

            if (!driveSystemVoltageProviderRequired)
            {
                return ConverterDataProviderFactory.GetConverterDataProvider(axis.Id);
            }

            // The drive-system provider works from the frequency-converter database and the axis
            // supply settings. Its order number comes from the primary-product article in the
            // motor's drive-system converter container, without short options. It is null when
            // there is no motor or no such article.
            IConverterDataProvider converterDataProvider = new Shared.Motor.DomainServices.IMotorDomainServicesImplementation.ConverterDataProviderForDriveSystem(
                DbAdapterForFreqConv, supplyVoltage, shortTermFluctationsGiven, shortTermFluctations, inverterMounting,
                axis.GetMotor()?.GetArticlesFromConverterContainer4DriveSystem().FirstOrDefault(a => a.Type == ArticleType.PrimaryProduct)?.OrderNumberWithoutShortOptions);

            return converterDataProvider;
        }

        /// <summary>
        /// Articles from motor container
        /// </summary>
        internal List<ArticleWithQuantity> GetArticles(IReadOnlyAxis axis, IReadOnlyMotor motor)
        {
           return motor.GetArticlesFromMotorContainer().ToList();
        }
    }
}
