/*
 * Works out default velocity and force factors for a simple selection of one linear motor. The
 * service passes requests to the job with high task priority and a request table size of 5. The
 * job first checks the input and returns neutral factors of 1.0 when no order number is given.
 * Otherwise it determines the motor voltage from the converter data, loads the product data for
 * that voltage and the dimensioning specs, and builds the original curves and a derater. It then
 * adjusts the motor data for ambient conditions and derives a velocity factor, and from it a force
 * factor. Both factors are rounded and returned as the base-load and the overload pair alike. When
 * no voltage data or no product with operating data is found, the job again falls back to 1.0
 * factors.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.LoadFactorCalculations;
using Shared.Motor.DomainServices.MotorCalculationLinear;
using Shared.Motor.DomainServices.MotorVoltage;
using Siemens.Sizer.Significance;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Shared.Motor.DomainModel.Curves;

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear
{
    //Motor
    public class GetDefaultFactorsForSimpleSelectionLinearInput : EqualityComparerBase<GetDefaultFactorsForSimpleSelectionLinearInput>, ICloneable<GetDefaultFactorsForSimpleSelectionLinearInput>
    {
        /// <summary>
        /// Every argument is stored unchanged. Execute relies on the order number in dataId, and
        /// CheckInputParameters rejects a missing ambient condition or dim spec.
        /// </summary>
        public GetDefaultFactorsForSimpleSelectionLinearInput(LinearMotorProductDataId dataId,
                                                              MotorPortfolioSelectionSettings motorPortfolioSettings,
                                                              LinearMotorDimSpecs linearMotorDimSpecs,
                                                              IConverterDataProvider converterDataProvider,
                                                              IMotorConfigurationResultsProvider configResultsProvider)
        {
            DataId = dataId;
            MotorPortfolioSettings = motorPortfolioSettings;
            LinearMotorDimSpecs = linearMotorDimSpecs;
            ConverterDataProvider = converterDataProvider;
            ConfigResultsProvider = configResultsProvider;
        }

        public LinearMotorProductDataId DataId { get; }

        public MotorPortfolioSelectionSettings MotorPortfolioSettings { get; }

        public LinearMotorDimSpecs LinearMotorDimSpecs { get; }

        public IConverterDataProvider ConverterDataProvider { get; }

        public IMotorConfigurationResultsProvider ConfigResultsProvider { get; }

        public GetDefaultFactorsForSimpleSelectionLinearInput Clone()
        {
            // The converter data provider reference is shared with the copy, while the other parts
            // are cloned. A null part stays null, because ?. skips the Clone call. The product
            // data id is cast back to its own type after cloning.
            return new GetDefaultFactorsForSimpleSelectionLinearInput((LinearMotorProductDataId)DataId?.Clone(),
                                                                      MotorPortfolioSettings?.Clone(),
                                                                      LinearMotorDimSpecs?.Clone(),
                                                                      ConverterDataProvider,
                                                                      ConfigResultsProvider?.Clone());
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is GetDefaultFactorsForSimpleSelectionLinearInput other))
            {
                return false;
            }

            // Each of the five parts must be equal under its type's default comparer. The first
            // mismatch ends the check with false.
            if (!EqualityComparer<LinearMotorProductDataId>.Default.Equals(DataId, other.DataId))
            {
                return false;
            }

            if (!EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(MotorPortfolioSettings, other.MotorPortfolioSettings))
            {
                return false;
            }

            if (!EqualityComparer<LinearMotorDimSpecs>.Default.Equals(LinearMotorDimSpecs, other.LinearMotorDimSpecs))
            {
                return false;
            }

            if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, other.ConverterDataProvider))
            {
                return false;
            }

            if (!EqualityComparer<IMotorConfigurationResultsProvider>.Default.Equals(ConfigResultsProvider, other.ConfigResultsProvider))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hashes the same five parts that Equals compares.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(DataId, MotorPortfolioSettings, LinearMotorDimSpecs, EqualityComparer<IConverterDataProvider>.Default.GetHashCode(ConverterDataProvider), ConfigResultsProvider);
    }
    //Motor
    public class GetDefaultFactorsForSimpleSelectionLinearResult : EqualityComparerBase<GetDefaultFactorsForSimpleSelectionLinearResult>, ICloneable<GetDefaultFactorsForSimpleSelectionLinearResult>
    {
        /// <summary>
        /// Holds the two factor pairs. Execute fills the base-load and overload pairs with the same
        /// values, and 1.0 in every field stands for no adjustment.
        /// </summary>
        public GetDefaultFactorsForSimpleSelectionLinearResult(double baseLoadVelocityFactor,
                                                               double baseLoadForceFactor,
                                                               double overloadVelocityFactor,
                                                               double overloadForceFactor)
        {
            BaseLoadVelocityFactor = baseLoadVelocityFactor;
            BaseLoadForceFactor = baseLoadForceFactor;
            OverloadVelocityFactor = overloadVelocityFactor;
            OverloadForceFactor = overloadForceFactor;
        }

        public double BaseLoadVelocityFactor { get; }

        public double BaseLoadForceFactor { get; }

        public double OverloadVelocityFactor { get; }

        public double OverloadForceFactor { get; }

        public GetDefaultFactorsForSimpleSelectionLinearResult Clone()
        {
            return new GetDefaultFactorsForSimpleSelectionLinearResult(BaseLoadVelocityFactor,
                                                                       BaseLoadForceFactor,
                                                                       OverloadVelocityFactor,
                                                                       OverloadForceFactor);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (!(obj is GetDefaultFactorsForSimpleSelectionLinearResult other))
            {
                return false;
            }

            // The factors are compared through the Significance library's Compare.Double.IsEqual
            // instead of the == operator.
            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(BaseLoadVelocityFactor, other.BaseLoadVelocityFactor))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(BaseLoadForceFactor, other.BaseLoadForceFactor))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(OverloadVelocityFactor, other.OverloadVelocityFactor))
            {
                return false;
            }

            if (!Siemens.Sizer.Significance.Compare.Double.IsEqual(OverloadForceFactor, other.OverloadForceFactor))
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode() => HashCode.Combine(BaseLoadVelocityFactor, BaseLoadForceFactor, OverloadVelocityFactor, OverloadForceFactor);
    }
    //Motor
    public class GetDefaultFactorsForSimpleSelectionLinearServiceJob : ServiceJobExBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult>
    {
        /// <summary>
        /// Stores the injected database adapter, derater factory provider, curve data provider and
        /// voltage determinator. Execute and its helpers use these on every run.
        /// </summary>
        public GetDefaultFactorsForSimpleSelectionLinearServiceJob(IServiceInfrastructure serviceInfrastructure,
                                                                   IDBAdapterForLinearMotors dbAdapterForMotor,
                                                                   IDeraterFactoryProvider deraterFactoryProvider,
                                                                   IMotorCurveDataProvider motorCurveDataProvider,
                                                                   IMotorVoltageDeterminator4Linear motorVoltageDeterminator)
        : base(serviceInfrastructure)
        {
            _dbAdapterForMotor = dbAdapterForMotor;
            DeraterFactoryProvider = deraterFactoryProvider;
            MotorCurveDataProvider = motorCurveDataProvider;
            MotorVoltageDeterminator = motorVoltageDeterminator;
        }

        public override GetDefaultFactorsForSimpleSelectionLinearResult Execute(GetDefaultFactorsForSimpleSelectionLinearInput input,
                                                                                CancelableProgress<int> progress,
                                                                                CancellationToken cancelToken)
        {
            // Starts from neutral factors of 1.0. These are returned unchanged when
            // CheckInputParameters reports a missing order number.
            GetDefaultFactorsForSimpleSelectionLinearResult result = new GetDefaultFactorsForSimpleSelectionLinearResult(1.0, 1.0, 1.0, 1.0);

            if (CheckInputParameters(input))
            {
                // The motor base type id is built from the order number alone. The voltage
                // determined for it, together with the converter data, decides which product
                // variant GetRequiredProduct loads.
                MotorVoltageData? voltageData = MotorVoltageDeterminator.GetRelevantMotorVoltageData(new MotorBaseTypeId(new ProductId(input.DataId.OrderNumber, string.Empty)),
                                                                                                     input.ConverterDataProvider,
                                                                                                     cancelToken);

                if (voltageData is null)
                {
                    return new GetDefaultFactorsForSimpleSelectionLinearResult(1.0, 1.0, 1.0, 1.0);
                }

                // A null here means either no motor matched the voltage and dim specs, or the
                // motor found lacks operating data. Operating data is needed below for rated
                // force, maximum force and the velocities.
                LinearMotorProductData? requiredMotor = GetRequiredProduct(voltageData, input);

                // Cancellation is checked between the expensive stages. A cancelled token throws
                // OperationCanceledException instead of returning partial factors.
                cancelToken.ThrowIfCancellationRequested();

                if (requiredMotor is null)
                {
                    return new GetDefaultFactorsForSimpleSelectionLinearResult(1.0, 1.0, 1.0, 1.0);
                }

                // Der ganze Unterbau muss angelegt werden, weil die Geschwindigkeitskurve auf einen
                // Faktor reagiert, der nur aus den Kurven berechnet werden kann.
                (IMotorCurveDataContent motorCurvesOrg, IDerater derater, LinearMotorConfigConsequences motorConfigConsequences) = GetMotorCurvesAndDerater(input, requiredMotor, cancelToken);

                // Combines the product data with the original curves into the input that the
                // environmental adjustment expects.
                var motorDataForEnvironmentalAdjustments = LinearMotorDataForEnvironmentalAdjustments.InitMotorDataForEnvironmentalAdjustments(requiredMotor, motorCurvesOrg);

                // The derater and the cover type both come from GetMotorCurvesAndDerater, so
                // ambient conditions, air gap and cover all affect the adjusted curves and the
                // adjusted velocity at rated force.
                LinearMotorDataAdjusted motorDataAdjusted = new LinearMotorEnvironmentalAdjustments(new CurveBuilderFactory(), derater).DetermineAdjustedMotorData(motorDataForEnvironmentalAdjustments,
                                                                                                                                                                     motorCurvesOrg,
                                                                                                                                                                     null,
                                                                                                                                                                     voltageData,
                                                                                                                                                                     input.LinearMotorDimSpecs,
                                                                                                                                                                     motorConfigConsequences.CoverType);

                cancelToken.ThrowIfCancellationRequested();

                // The force factor is read from the adjusted continuous curve, relative to the
                // motor's rated and maximum force.
                DefaultForceFactorProvider forceFactorProvider = new DefaultForceFactorProvider(motorDataAdjusted.MotorCurvesAdjusted.ContinuousCurveAccessor,
                                                                                                requiredMotor.OpData.F_Rated,
                                                                                                requiredMotor.OpData.F_Max);

                // The velocity factor is derived from the catalogue velocity at rated force, its
                // environmentally adjusted value and the maximum velocity.
                double velocityFactor = new DefaultSpeedFactorProviderLinear(requiredMotor.OpData.V_at_FRated,
                                                                             motorDataAdjusted.VelocityAtRatedForceAdjusted,
                                                                             requiredMotor.OpData.V_Max).GetDefaultSpeedFactor();

                // The force factor is evaluated at the scaled velocity, so the two factors stay
                // consistent. For example, with V_at_FRated = 2.0 and a velocity factor of 0.9,
                // the force factor is looked up at 1.8.
                double forceFactor = forceFactorProvider.GetDefaultForceFactorForVelocity(requiredMotor.OpData.V_at_FRated * velocityFactor);

                // Each factor goes through RoundToSigDigitsFloor with 3 significant digits, and
                // only the first element of the returned tuple is kept.
                double velocityFactorRounded = Siemens.Sizer.Significance.Significance.RoundToSigDigitsFloor(velocityFactor, 3).Item1;
                double forceFactorRounded = Siemens.Sizer.Significance.Significance.RoundToSigDigitsFloor(forceFactor, 3).Item1;

                cancelToken.ThrowIfCancellationRequested();

                // The same rounded pair fills both the base-load and the overload slots.
                result = new GetDefaultFactorsForSimpleSelectionLinearResult(velocityFactorRounded,
                                                                             forceFactorRounded,
                                                                             velocityFactorRounded,
                                                                             forceFactorRounded);
            }

            return result;
        }

        /// <summary>
        /// NotNullWhen(true) tells the compiler that input is not null once this returns true. A
        /// null input, a null DataId or an empty order number gives false, which leads to the
        /// neutral factors. Missing ambient conditions, including missing portfolio settings, or
        /// missing dim specs throw ArgumentNullException for input instead.
        /// </summary>
        private static bool CheckInputParameters([NotNullWhen(true)] GetDefaultFactorsForSimpleSelectionLinearInput? input)
        {
            if (string.IsNullOrEmpty(input?.DataId?.OrderNumber))
            {
                return false;
            }

            if (input.MotorPortfolioSettings?.AmbientConditions is null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            if (input.LinearMotorDimSpecs is null)
            {
                throw new ArgumentNullException(nameof(input));
            }

            return true;
        }

        private LinearMotorProductData? GetRequiredProduct(MotorVoltageData motorVoltageData,
                                                           GetDefaultFactorsForSimpleSelectionLinearInput input)
        {
            // Loads the motor that matches the data id, the motor terminal voltage and the dim
            // specs.
            LinearMotorProductData? requiredMotor = _dbAdapterForMotor.GetMotorByConditions(input.DataId, motorVoltageData.MotorTerminalVoltage, input.LinearMotorDimSpecs);

            // This also catches a null motor, since null compared with != true counts as a
            // mismatch.
            if (requiredMotor?.IsOpDataAvailable != true)
            {
                return null;
            }

            return requiredMotor;
        }

        /// <summary>
        /// Returns the original curves, the derater and the configuration consequences together.
        /// Execute needs all three, and the cover type from the consequences must match the one
        /// used for the air gap here.
        /// </summary>
        private (IMotorCurveDataContent motorCurvesOrg, IDerater derater, LinearMotorConfigConsequences motorConfigConsequences) GetMotorCurvesAndDerater(
            GetDefaultFactorsForSimpleSelectionLinearInput input,
            LinearMotorProductData motorProductData,
            CancellationToken cancelToken)
        {
            // The curve data provider to use is chosen for this particular product by the helper.
            var motor = MotorCurveDataHelper.GetMotorCurveDataProvider2UseForLinearMotor(MotorCurveDataProvider, motorProductData);

            // Without a configuration results provider, the result is null, and that null is
            // handed on to ExtractConsequencesLinear.
            ConfigurationEngineServiceResult? confEngRslt = input.ConfigResultsProvider?.GetConfigurationResult(cancelToken);

            LinearMotorConfigConsequences motorConfigConsequences = ExtractMotorConfigurationConsequences.ExtractConsequencesLinear(confEngRslt?.PrimaryConsequenceDictionary);

            // The effective air gap combines the product's own air gap, the air gap from the dim
            // specs, the cover offset and the configured cover type.
            var airGap = AirGapCalculator.CalculateAirGap(motorProductData.BasicData.AirGap,
                                                          input.LinearMotorDimSpecs.AirGap,
                                                          motorProductData.BasicData.AirGapOffsetCover,
                                                          motorConfigConsequences.CoverType);

            // The derater depends on both the ambient conditions and the air gap computed above,
            // so it must be built after the air gap.
            IDerater derater = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider,
                                                                   motorProductData,
                                                                   input.MotorPortfolioSettings?.AmbientConditions,
                                                                   airGap);

            return (motorCurvesOrg: motor, derater: derater, motorConfigConsequences: motorConfigConsequences);
        }

        private IDeraterFactoryProvider DeraterFactoryProvider { get; }

        private IMotorCurveDataProvider MotorCurveDataProvider { get; }

        private readonly IDBAdapterForLinearMotors _dbAdapterForMotor;

        private IMotorVoltageDeterminator4Linear MotorVoltageDeterminator { get; }
    }
    //Motor
    public class SS_GetDefaultFactorsForSimpleSelectionLinear : ServiceBaseEx<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult>
    {
        /// <summary>
        /// Registers the job with high task priority and a request table size of 5. The base class
        /// takes care of running the requests.
        /// </summary>
        public SS_GetDefaultFactorsForSimpleSelectionLinear(IServiceJobEx<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult> serviceJob,
                                                            IServiceInfrastructure serviceInfrastructure)
        : base(serviceJob, serviceInfrastructure, TaskPriority.High, MaxRequestTableSize)
        {
        }

        private const int MaxRequestTableSize = 5;
    }
}
