/*
 * Computes the force factor of a linear motor for simple selection. After validating the input,
 * the job determines the relevant motor voltage and loads the matching product data. It then
 * builds curves and a derater from configuration and air gap, adjusts the motor data for ambient
 * conditions, and reads the force factor off the adjusted continuous curve. Execute runs these
 * steps in sequence, with GetRequiredProduct and GetMotorCurvesAndDerater as helpers, and the four
 * injected collaborators are held unchanged. Missing voltage or product data falls back to a
 * factor of 1, while missing ambient conditions or dimensioning specs throw.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;

using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.LoadFactorCalculations;
using Shared.Motor.DomainServices.MotorCalculationLinear;
using Shared.Motor.DomainServices.MotorVoltage;

#endregion Using Directives

namespace Shared.Motor.ApplicationServices.LinearMotor.SS_GetForceFactorForSimpleSelectionLinear
{
    public class GetForceFactorForSimpleSelectionLinearServiceJob : ServiceJobExBase<GetForceFactorForSimpleSelectionLinearInput, GetForceFactorForSimpleSelectionLinearResult>
    {
        /// <summary>
        /// Database access used to find the product by id, terminal voltage and dimensioning specs.
        /// </summary>
        private readonly IDBAdapterForLinearMotors _dbAdapterForMotor;

        private IDeraterFactoryProvider DeraterFactoryProvider { get; }

        private IMotorCurveDataProvider MotorCurveDataProvider { get; }

        private IMotorVoltageDeterminator4Linear MotorVoltageDeterminator { get; }

        public GetForceFactorForSimpleSelectionLinearServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForLinearMotors dbAdapterForMotor,
            IDeraterFactoryProvider deraterFactoryProvider, IMotorCurveDataProvider motorCurveDataProvider, IMotorVoltageDeterminator4Linear motorVoltageDeterminator)
            : base(serviceInfrastructure)
        {
            _dbAdapterForMotor = dbAdapterForMotor;

            DeraterFactoryProvider = deraterFactoryProvider;
            MotorCurveDataProvider = motorCurveDataProvider;
            MotorVoltageDeterminator = motorVoltageDeterminator;
        }

        /// <summary>
        /// Starts from a result of 1, so an input rejected by CheckInputParameters yields that
        /// neutral factor. Cancellation is checked after the product lookup and again before the
        /// final result is built.
        /// </summary>
        public override GetForceFactorForSimpleSelectionLinearResult Execute(GetForceFactorForSimpleSelectionLinearInput input, CancelableProgress<int> progress,
            CancellationToken cancelToken)
        {
            var ret = new GetForceFactorForSimpleSelectionLinearResult(1);

            if (CheckInputParameters(input))
            {
                // The voltage lookup is keyed on the order number only, with the other two product
                // id parts left empty.
                var motorVoltageData = MotorVoltageDeterminator.GetRelevantMotorVoltageData(new MotorBaseTypeId(new ProductId(input.DataId.OrderNumber, string.Empty, string.Empty)), input.ConverterDataProvider, cancelToken);
                if (motorVoltageData == null)
                {
                    return new GetForceFactorForSimpleSelectionLinearResult(1);
                }

                var motorProductData = GetRequiredProduct(motorVoltageData, input);
                cancelToken.ThrowIfCancellationRequested();

                if (motorProductData == null)
                {
                    return new GetForceFactorForSimpleSelectionLinearResult(1);
                }

                // The configuration consequences are returned alongside the curves and derater
                // because their cover type is needed again for the environmental adjustment below.
                var (motorCurves, linearMotorDerater, linearMotorConfigConsequences) = GetMotorCurvesAndDerater(input, motorProductData, cancelToken);

                var motorDataForEnvironmentalAdjustments = LinearMotorDataForEnvironmentalAdjustments.InitMotorDataForEnvironmentalAdjustments(motorProductData, motorCurves);
                var linearMotorEnvironmentalAdjustments = new LinearMotorEnvironmentalAdjustments(new CurveBuilderFactory(), linearMotorDerater);
                // LinearMotorEnvironmentalAdjustments receives the derater in its constructor.
                // DetermineAdjustedMotorData also gets the voltage data, dimensioning specs and
                // cover type, but only MotorCurvesAdjusted.ContinuousCurveAccessor is used
                // afterwards.
                var adjustedMotorData = linearMotorEnvironmentalAdjustments.DetermineAdjustedMotorData(motorDataForEnvironmentalAdjustments, motorCurves, null,
                    motorVoltageData, input.LinearMotorDimSpecs, linearMotorConfigConsequences.CoverType);

                //ForceFactor berechnen
                var defaultForceFactorProvider = new DefaultForceFactorProvider(adjustedMotorData.MotorCurvesAdjusted.ContinuousCurveAccessor, motorProductData.OpData.F_Rated, motorProductData.OpData.F_Max);
                // The force factor is read at the rated-force velocity scaled by VelocityFactor.
                // With V_at_FRated 2.0 and VelocityFactor 0.5, the curve is read at 1.0. The
                // provider also receives the rated and maximum force from the operating data.
                double defaultForceFactor = defaultForceFactorProvider.GetDefaultForceFactorForVelocity(motorProductData.OpData.V_at_FRated * input.VelocityFactor);

                cancelToken.ThrowIfCancellationRequested();
                ret = new GetForceFactorForSimpleSelectionLinearResult(defaultForceFactor);
            }

            return ret;
        }

        /// <summary>
        /// Returns false only for a null input, null DataId or empty order number, which Execute
        /// answers with factor 1. Missing ambient conditions or dimensioning specs are treated as
        /// caller errors and throw ArgumentNullException. NotNullWhen(true) tells the compiler that
        /// input is non-null after a true result.
        /// </summary>
        private static bool CheckInputParameters([NotNullWhen(true)] GetForceFactorForSimpleSelectionLinearInput input)
        {
            if (string.IsNullOrEmpty(input?.DataId?.OrderNumber))
            {
                return false;
            }
            if (input.MotorPortfolioSettings?.AmbientConditions == null)
            {
                throw new ArgumentNullException(nameof(input));
            }
            if (input.LinearMotorDimSpecs == null)
            {
                throw new ArgumentNullException(nameof(input));
            }
            return true;
        }

        /// <summary>
        /// Returns null when no product matches or when its operating data is not flagged
        /// available. Execute later needs OpData values: rated force, maximum force and velocity at
        /// rated force.
        /// </summary>
        private LinearMotorProductData GetRequiredProduct(MotorVoltageData motorVoltageData, GetForceFactorForSimpleSelectionLinearInput input)
        {
            var motorProductData = _dbAdapterForMotor.GetMotorByConditions(input.DataId, motorVoltageData.MotorTerminalVoltage, input.LinearMotorDimSpecs);

            if (motorProductData?.IsOpDataAvailable != true)
            {
                return null;
            }

            return motorProductData;
        }

        /// <summary>
        /// Order matters here: the cover type from the configuration consequences feeds the air-gap
        /// calculation, and that air gap together with the ambient conditions selects the derater.
        /// Curves are obtained through MotorCurveDataHelper from the injected curve provider and
        /// the product data.
        /// </summary>
        private (IMotorCurveDataContent motorCurves, IDerater linearMotorDerater, LinearMotorConfigConsequences linearMotorConfigConsequences)
            GetMotorCurvesAndDerater(GetForceFactorForSimpleSelectionLinearInput input, LinearMotorProductData motorProductData, CancellationToken cancelToken)
        {
            var motorCurves = MotorCurveDataHelper.GetMotorCurveDataProvider2UseForLinearMotor(MotorCurveDataProvider, motorProductData);

            var configurationResult = input.ConfigResultsProvider.GetConfigurationResult(cancelToken);
            var linearMotorConfigConsequences = ExtractMotorConfigurationConsequences.ExtractConsequencesLinear(configurationResult.PrimaryConsequenceDictionary);
            // The air gap is computed from the product's base air gap and cover offset, the air
            // gap in the dimensioning specs, and the configured cover type.
            var airGap = AirGapCalculator.CalculateAirGap(motorProductData.BasicData.AirGap, input.LinearMotorDimSpecs.AirGap, motorProductData.BasicData.AirGapOffsetCover, linearMotorConfigConsequences.CoverType);

            var linearMotorDerater = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider, motorProductData, input.MotorPortfolioSettings?.AmbientConditions, airGap);
            return (motorCurves, linearMotorDerater, linearMotorConfigConsequences);
        }
    }
}
