/*
 * Turns one selected gearbox and the motor's dimensioning data into a GearedMotorOrDriveSystemData
 * record. BuildGearedMotorData first derives output speeds and torques from the gearbox ratio and
 * mechanical limits, together with the motor's catalog and adjusted values. It then picks the
 * dimensioning statuses from either the standard or the planetary result set and packs the gearbox
 * figures into GearBoxData. Finally it wraps everything with the order numbers and validation
 * results. The helpers share no state: each reads the gearbox's ProductData directly and treats
 * missing motor values as 0 or null, and only MaxDynOutputTorque depends on an earlier helper's
 * result.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;

namespace Shared.Motor.DomainServices.GearBoxCalculations
{
    public static class GearedMotorDataFactory
    {
        /// <summary>
        /// relevantGearBox is declared nullable, but every helper reads its ProductData directly,
        /// so a gearbox must be supplied. serviceFactor is passed through unchanged, while the
        /// adjusted service factor is recomputed from the motor's adjusted data.
        /// </summary>
        public static GearedMotorOrDriveSystemData BuildGearedMotorData(GearBox? relevantGearBox, string orderNumberWithShortOptions, double? serviceFactor, Motor.DomainModel.MotorCompleteDimensioningData? motorCompleteDimensioningData,
            ValidationResult gearboxFitsMotor, ValidationResult okServiceFactor, GearboxCategory gearboxCategory, SimogearGearboxResults? simogearGearboxResults,
            PlanetaryGearboxResults? planetaryGearboxDetailsResults, ConverterSeriesInfo assumedFcSeriesInfo, ManufacturerInfo manufacturerInfo)
        {
            // Three speed candidates are produced: motor max speed over ratio, gearbox input speed
            // limit over ratio, and adjusted rated motor speed converted through the ratio. For
            // example, max 4000, limit 3000 and ratio 10 give 400 and 300.
            var (outputSpeed, outputSpeedFromGearbox, outputSpeedFromMotor) = OutputSpeed(relevantGearBox, motorCompleteDimensioningData);
            var stallOutputTorque = StallOutputTorque(relevantGearBox, motorCompleteDimensioningData);
            var maxOutputTorque = MaxOutputTorque(relevantGearBox, motorCompleteDimensioningData);
            // Needs maxOutputTorque from the previous step, so these two calls must keep this
            // order.
            var maxDynOutputTorque = MaxDynOutputTorque(relevantGearBox, maxOutputTorque);
            var (outputTorque, outputTorqueAdjusted) = OutputTorque(relevantGearBox, motorCompleteDimensioningData);
            var serviceFactorAdjusted = ServiceFactorAdjusted(relevantGearBox, motorCompleteDimensioningData);
            var (statusDimSpecs, statusPortfolioSettings, statusEnvironment) = GearboxDimensioningStatus(gearboxCategory, simogearGearboxResults, planetaryGearboxDetailsResults);
            // Arguments are positional: outputSpeed (motor max speed over ratio) lands in the
            // parameter named outputSpeedFromMotor, and outputSpeedFromMotor (adjusted rated
            // speed) lands in outputSpeedAdjustedFromMotor.
            var gearBoxData = BuildGearBoxData(relevantGearBox, serviceFactor, motorCompleteDimensioningData, outputTorque, outputSpeedFromGearbox, outputSpeed,
                stallOutputTorque, maxDynOutputTorque, outputTorqueAdjusted, outputSpeedFromMotor, serviceFactorAdjusted);
            return BuildGearedMotorOrDriveSystemData(relevantGearBox, orderNumberWithShortOptions, motorCompleteDimensioningData, gearboxFitsMotor, okServiceFactor, gearboxCategory, simogearGearboxResults,
                planetaryGearboxDetailsResults, assumedFcSeriesInfo, gearBoxData, statusDimSpecs, statusPortfolioSettings, statusEnvironment, manufacturerInfo);
        }

        private static GearedMotorOrDriveSystemData BuildGearedMotorOrDriveSystemData(GearBox relevantGearBox, string orderNumberWithShortOptions, Motor.DomainModel.MotorCompleteDimensioningData? motorCompleteDimensioningData,
            ValidationResult gearboxFitsMotor, ValidationResult okServiceFactor, GearboxCategory gearboxCategory, SimogearGearboxResults? simogearGearboxResults, PlanetaryGearboxResults?
                planetaryGearboxDetailsResults,
            ConverterSeriesInfo assumedFcSeriesInfo, GearBoxData gearBoxData, GearboxDimensioningStatusDimSpecs statusDimSpecs, GearBoxDimensioningStatusPortfolioSettings statusPortfolioSettings,
            MotorOrGearboxDimensioningStatusEnvironment statusEnvironment, ManufacturerInfo manufacturerInfo)
        {
            // The gearbox's own short options string is split and re-joined with its order number.
            // The motor's order number with short options comes in separately and is passed
            // through as given.
            var shortOptionsFromGb = relevantGearBox?.ProductData?.GeneralData?.ShortOptions;
            var orderNumberGearBoxWithShortOptions = new OrderNumberOperations(relevantGearBox?.ProductData?.GeneralData?.OrderNumber, OrderNumberOperations.SplitShortOptions(shortOptionsFromGb)).GetOrderNumberWithShortOptionsAsString();
            // MotorBaseTypeId is null when the motor data or its product data is missing. The
            // gearbox status combines the mechanical dimensioning status with the
            // category-specific spec, portfolio and environment statuses.
            return new GearedMotorOrDriveSystemData(
                motorCompleteDimensioningData?.ProductData?.DataId.MotorBaseTypeId, orderNumberGearBoxWithShortOptions,
                orderNumberWithShortOptions,
                gearboxFitsMotor, okServiceFactor, motorCompleteDimensioningData,
                gearBoxData,
                new GearBoxDimensioningStatus(relevantGearBox.MechDimensioningStatus, new GearboxDimSpecsAndPortfolioStatus(statusDimSpecs, statusPortfolioSettings, statusEnvironment)),
                relevantGearBox.DimensioningResults, simogearGearboxResults?.DimensioningDetailResults,
                gearboxCategory, planetaryGearboxDetailsResults, assumedFcSeriesInfo, manufacturerInfo);
        }

        /// <summary>
        /// Selects the status triple by category: Standard reads the simogear results, and every
        /// other category reads the planetary results. A null result set on the chosen branch
        /// yields three nulls, and the other set is ignored even if present.
        /// </summary>
        private static (GearboxDimensioningStatusDimSpecs? DimensioningStatusDimSpecs, GearBoxDimensioningStatusPortfolioSettings? DimensioningStatusPortfolioSettings,
            MotorOrGearboxDimensioningStatusEnvironment? DimensioningStatusEnvironment) GearboxDimensioningStatus(GearboxCategory gearboxCategory,
                SimogearGearboxResults? simogearGearboxResults, PlanetaryGearboxResults? planetaryGearboxDetailsResults)
        {
            GearboxDimensioningStatusDimSpecs? statusDimSpecs;
            GearBoxDimensioningStatusPortfolioSettings? statusPortfolioSettings;
            MotorOrGearboxDimensioningStatusEnvironment? statusEnvironment;
            if (gearboxCategory == GearboxCategory.Standard)
            {
                statusDimSpecs = simogearGearboxResults?.DimensioningStatusDimSpecs;
                statusPortfolioSettings = simogearGearboxResults?.DimensioningStatusPortfolioSettings;
                statusEnvironment = simogearGearboxResults?.DimensioningStatusEnvironment;
            }
            else
            {
                statusDimSpecs = planetaryGearboxDetailsResults?.DimensioningStatusDimSpecs;
                statusPortfolioSettings = planetaryGearboxDetailsResults?.DimensioningStatusPortfolioSettings;
                statusEnvironment = planetaryGearboxDetailsResults?.DimensioningStatusEnvironment;
            }
            return (statusDimSpecs, statusPortfolioSettings, statusEnvironment);
        }

        private static GearBoxData BuildGearBoxData(GearBox relevantGearBox, double? serviceFactor, Motor.DomainModel.MotorCompleteDimensioningData? motorCompleteDimensioningData, double? outputTorque,
            double outputSpeedFromGearbox, double outputSpeedFromMotor, double? stallOutputTorque, double maxDynOutputTorque, double? outputTorqueAdjusted, double outputSpeedAdjustedFromMotor,
            double? serviceFactorAdjusted)
        {
            string? id = relevantGearBox.ProductData.GeneralData.Id;
            string? orderNumber = relevantGearBox.ProductData.GeneralData.OrderNumber;
            Motor.DomainModel.Enums.GearboxType typeId = relevantGearBox.ProductData.GeneralData.TypeId;
            string? type = relevantGearBox.ProductData.GeneralData.Type;
            string? typeShort = relevantGearBox.ProductData.GeneralData.TypeShort;
            double ratio = relevantGearBox.ProductData.MechanicalData.Ratio;
            // A missing output torque is stored as 0 rather than null.
            double outputTorque1 = outputTorque ?? 0;
            double? serviceFactor1 = serviceFactor;
            // Rated-speed output speed: rated 1450 and ratio 10 give 145; a missing motor rated
            // speed gives 0.
            double outputSpeedFromMotorNodeGearbox = (motorCompleteDimensioningData?.ProductData?.OperationalData?.RatedSpeed.Value ?? 0) / relevantGearBox.ProductData.MechanicalData.Ratio;
            // The usable output speed is capped by the lower of the gearbox input limit and the
            // motor max speed, each divided by the ratio; for example, 300 and 400 give 300.
            double outputSpeed = Math.Min(outputSpeedFromGearbox, outputSpeedFromMotor);
            var outputTorqueContinuous = relevantGearBox.ProductData.MechanicalData.OutputTorqueContinuous;
            var outputTorqueEmergencyStop = relevantGearBox.ProductData.MechanicalData.OutputTorqueEmergencyStop;
            double? outputTorqueAtStall = stallOutputTorque;
            double? outputTorqueMax = relevantGearBox.ProductData.MechanicalData.OutputTorqueMax.Value;
            double outputTorqueMaxDynamic = maxDynOutputTorque;
            var sizeIndex = relevantGearBox.ProductData.GeneralData.SizeIndex;
            var absoluteInputSpeedMax = relevantGearBox.ProductData.MechanicalData.InputSpeedMax;
            var numberOfStages = relevantGearBox.ProductData.MechanicalData.Stages;
            // Shaft dimensions stay null when absent; otherwise the wrapped Value is unpacked.
            double? shaftLength = relevantGearBox.ProductData.GeneralData.ShaftLength == null ? null : relevantGearBox.ProductData.GeneralData.ShaftLength.GetValueOrDefault().Value;
            double? shaftDiameter = relevantGearBox.ProductData.GeneralData.ShaftDiameter == null ? null : relevantGearBox.ProductData.GeneralData.ShaftDiameter.GetValueOrDefault().Value;
            var outputType = relevantGearBox.ProductData.GeneralData.OutputType;
            var timeConstant = relevantGearBox.ProductData.MechanicalData.InputSpeedMaxThermalTimeConstant;
            // The adjusted entries mirror the catalog ones: adjusted torque defaults to 0, and the
            // adjusted speed is again capped by the gearbox input limit. Altitude and temperature
            // limits come straight from the gearbox.
            return new GearBoxData(id, orderNumber, typeId, type, typeShort, ratio, outputTorque1, serviceFactor1, outputSpeedFromMotorNodeGearbox, outputSpeed, outputTorqueContinuous, outputTorqueEmergencyStop,
                outputTorqueAtStall, outputTorqueMax, outputTorqueMaxDynamic, sizeIndex, absoluteInputSpeedMax, numberOfStages, shaftLength, shaftDiameter, outputType,
                timeConstant, outputTorqueAdjusted ?? 0, Math.Min(outputSpeedFromGearbox, outputSpeedAdjustedFromMotor), serviceFactorAdjusted, relevantGearBox.ProductData.GeneralData.MaxAltitude, relevantGearBox.ProductData.GeneralData.MaxTemperature);
        }

        /// <summary>
        /// Recomputes the service factor from the motor's adjusted rated speed and derated catalog
        /// torque instead of its catalog ratings. Either missing value is passed as 0 wrapped in
        /// SZDouble, and the gearbox type, ratio, continuous torque and worm efficiency data are
        /// handed on unchanged.
        /// </summary>
        private static double? ServiceFactorAdjusted(GearBox relevantGearBox, Motor.DomainModel.MotorCompleteDimensioningData? motorCompleteDimensioningData)
        {
            var gearboxTypeId = relevantGearBox.ProductData.GeneralData.TypeId;
            double gearRatio = relevantGearBox.ProductData.MechanicalData.Ratio;
            var outputTorqueContinuous = relevantGearBox.ProductData.MechanicalData.OutputTorqueContinuous;
            var wormEtaData = relevantGearBox.ProductData.WormEtaData;
            var ratedSpeedFromAdjusted = new Siemens.Sizer.Significance.SZDouble(motorCompleteDimensioningData?.AdjustedData?.RatedSpeedAdjusted ?? 0);
            var ratedTorqueFromCatalogDerated = new Siemens.Sizer.Significance.SZDouble(motorCompleteDimensioningData?.AdjustedData?.RatedTorqueFromCatalogDerated ?? 0);

            var serviceFactorAdjusted = GearedMotorChecks.CalculateServiceFactor(gearboxTypeId, gearRatio, outputTorqueContinuous, wormEtaData,
                ratedSpeedFromAdjusted, ratedTorqueFromCatalogDerated);
            return serviceFactorAdjusted;
        }

        private static double OutputSpeedAdjustedFromMotor(GearBox relevantGearBox, Motor.DomainModel.MotorCompleteDimensioningData? motorCompleteDimensioningData)
        {
            var ratedSpeedFromAdjusted = motorCompleteDimensioningData?.AdjustedData?.RatedSpeedAdjusted;
            return GearboxCalculator.CalculateOutputSpeed(ratedSpeedFromAdjusted ?? 0, relevantGearBox.ProductData.MechanicalData.Ratio);
        }

        /// <summary>
        /// Runs CalculateM2 twice with the same gearbox and a factor of 1: once with catalog rated
        /// speed and torque, and once with adjusted rated speed and derated catalog torque. Missing
        /// speeds become 0, while missing torques are passed as null, and the result type allows
        /// null.
        /// </summary>
        private static (double? OutputTorque, double? OutputTorqueAdjusted) OutputTorque(GearBox relevantGearBox, Motor.DomainModel.MotorCompleteDimensioningData? motorCompleteDimensioningData)
        {
            var gearBoxProductData = relevantGearBox.ProductData;
            var outputTorque = GearboxCalculator.CalculateM2(gearBoxProductData, motorCompleteDimensioningData?.ProductData?.OperationalData?.RatedSpeed.Value ?? 0, motorCompleteDimensioningData?.ProductData?.OperationalData?.RatedTorque.Value,
                1);

            var outputTorqueAdjusted = GearboxCalculator.CalculateM2(relevantGearBox.ProductData, motorCompleteDimensioningData?.AdjustedData?.RatedSpeedAdjusted ?? 0, motorCompleteDimensioningData?.AdjustedData?.RatedTorqueFromCatalogDerated, 1);
            return (OutputTorque: outputTorque, OutputTorqueAdjusted: outputTorqueAdjusted);
        }


        /// <summary>
        /// Caps the maximum output torque at the gearbox's continuous output torque. A null maximum
        /// falls back to double.MaxValue, so the continuous rating wins: null and 400 give 400, 500
        /// and 400 give 400, and 350 and 400 give 350.
        /// </summary>
        private static double MaxDynOutputTorque(GearBox relevantGearBox, double? maxOutputTorque)
        {
            return Math.Min(maxOutputTorque ?? double.MaxValue, relevantGearBox.ProductData.MechanicalData.OutputTorqueContinuous.Value);
        }



        /// <summary>
        /// Feeds the motor's stall torque into CalculateM20 for this gearbox; the torque is null
        /// when any link of the motor data chain is missing.
        /// </summary>
        private static double? StallOutputTorque(GearBox relevantGearBox, Motor.DomainModel.MotorCompleteDimensioningData? motorCompleteDimensioningData)
        {
            var gearBoxProductData = relevantGearBox.ProductData;
            Siemens.Sizer.Significance.SZDouble? value = motorCompleteDimensioningData?.ProductData?.OperationalData?.StallTorque;
            double? stallOutputTorque = GearboxCalculator.CalculateM20(gearBoxProductData, value == null ? null : value.GetValueOrDefault().Value);
            return stallOutputTorque;
        }

        /// <summary>
        /// Combines the motor's adjusted maximum torque with its catalog rated speed (0 if missing)
        /// through CalculateM2 with a factor of 1.
        /// </summary>
        private static double? MaxOutputTorque(GearBox relevantGearBox, Motor.DomainModel.MotorCompleteDimensioningData? motorCompleteDimensioningData)
        {
            var gearBoxProductData = relevantGearBox.ProductData;
            var baseSpeed = motorCompleteDimensioningData?.ProductData?.OperationalData?.RatedSpeed.Value ?? 0;
            Siemens.Sizer.Significance.SZDouble? value = motorCompleteDimensioningData?.AdjustedData?.MaxTorque;
            var outputTorque = GearboxCalculator.CalculateM2(gearBoxProductData, baseSpeed, value == null ? null : value.GetValueOrDefault().Value, 1);
            return outputTorque;
        }


        /// <summary>
        /// Returns the three speed candidates without mixing them; their minimum is taken later in
        /// BuildGearBoxData. The first two divide directly by the gearbox ratio, so a zero ratio
        /// gives non-finite doubles, while the third goes through CalculateOutputSpeed.
        /// </summary>
        private static (double OutputSpeed, double OutputSpeedFromGearbox, double OutputSpeedFromMotor) OutputSpeed(GearBox relevantGearBox, Motor.DomainModel.MotorCompleteDimensioningData? motorCompleteDimensioningData)
        {
            var outputSpeed = (motorCompleteDimensioningData?.ProductData?.OperationalData?.MaxSpeed.Value ?? 0) / relevantGearBox.ProductData.MechanicalData.Ratio;

            var gbOutputSpeedFromInputLimit = relevantGearBox.ProductData.MechanicalData.InputSpeedMax.Value / relevantGearBox.ProductData.MechanicalData.Ratio;

            var gbOutputSpeedFromMotorRatedSpeedAdjusted =
                GearboxCalculator.CalculateOutputSpeed(motorCompleteDimensioningData?.AdjustedData?.RatedSpeedAdjusted ?? 0, relevantGearBox.ProductData.MechanicalData.Ratio);

            return (OutputSpeed: outputSpeed, OutputSpeedFromGearbox: gbOutputSpeedFromInputLimit, OutputSpeedFromMotor: gbOutputSpeedFromMotorRatedSpeedAdjusted);
        }
    }
}
