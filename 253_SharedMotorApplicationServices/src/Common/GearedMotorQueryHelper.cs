/*
 * Static helpers that find candidate geared motors, enrich them and build initial geared motor
 * data, with no shared state between calls. DeterminePossibleMotorProducts asks the database
 * adapter for motors matching the article numbers, voltage data, portfolio settings and a
 * series-based product filter. It can then narrow that list to a desired rated-speed range. Its
 * output type is the input of GetThermalParameterForMotors, whose output is in turn the input of
 * GetSystemCombinations4EachMotorSeries, which pairs each motor series with a converter series.
 * The two Create methods turn product data into result objects, filling not-yet-computed values
 * with Irrelevant statuses, nulls or NaN.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.GearedMotor;
using Shared.Motor.DomainModel.GearedMotor.Hydra;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using System.Threading;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Axis.DomainModel;
using Siemens.Sizer.Significance;

namespace Shared.Motor.ApplicationServices.Common
{
    /// <summary>
    /// Helper for querying geared motors and creating geared motor data.</summary>
    public static class GearedMotorQueryHelper
    {
        #region Methods

        /// <summary>
        /// Get the thermal parameters for each of the given motors
        /// </summary>
        public static IReadOnlyList<MotorProductDataWithThermalParameter> GetThermalParameterForMotors(IDBAdapterForMotors dbAdapterForMotor,
            IReadOnlyList<MotorProductData> motorProductData)
        {
            // The result list is created before the guard, so a null adapter or a null motor list
            // yields an empty list rather than null.
            var result = new List<MotorProductDataWithThermalParameter>();
            if (dbAdapterForMotor == null || motorProductData == null)
            {
                return result;
            }

            // There is one adapter lookup per motor, in input order, so the result has the same
            // count and order as the input; duplicate motors produce duplicate lookups and
            // entries.
            foreach (var motorProd in motorProductData)
            {
                // The lookup is keyed by the product id of the motor base type, so motors sharing
                // that id receive the same thermal data, fetched again for each of them.
                var thermalParameterData = dbAdapterForMotor.GetThermalParameter4Motor(motorProd.DataId.MotorBaseTypeId.ProductId);
                result.Add(new MotorProductDataWithThermalParameter(motorProd, thermalParameterData));
            }

            return result;
        }

        /// <summary>
        /// This method determines the relevant geared motors for the given article numbers and
        /// product filter settings.
        /// </summary>
        /// <returns>An <see cref="IReadOnlyList{T}"/> of possible motor products.</returns>
        public static IReadOnlyList<MotorProductData> DeterminePossibleMotorProducts(IDBAdapterForMotors dbAdapterForMotor,
                                                                                     IMotorOrDriveSystemVoltageInformation motorOrDriveSystemVoltageInformation,
                                                                                     ProductFilterSettings productFilterSettings,
                                                                                     GearedDimensioningSpecifications dimensioningSpecifications,
                                                                                     MotorPortfolioSelectionSettings motorPortfolioSelectionSettings,
                                                                                     StandardSupplySystem standardSuppySystem,
                                                                                     Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning.AllLoadsAtStage loadsOnGearboxOutput,
                                                                                     CancellationToken cancelToken,
                                                                                     IReadOnlyDictionary<string, List<string>> matchingArticleNumbers)
        {
            // A null adapter yields an empty list here, whereas
            // GetSystemCombinations4EachMotorSeries throws for a null adapter.
            if (dbAdapterForMotor == null)
            {
                return new List<MotorProductData>();
            }

            // check if there are any relevant article numbers
            if (matchingArticleNumbers == null ||
                matchingArticleNumbers.Count <= 0)
            {
                // With no article numbers the method returns before any database query, so an
                // empty dictionary costs no round trip.
                return new List<MotorProductData>();
            }

            // the distinct list of series ids are kept in this list, so that the listing can be done
            // only for these series.
            var distinctSeriesIds = dbAdapterForMotor.GetDistinctMotorSeriesInformation();
            // A cancellation check follows each database call, so cancellation between steps ends
            // the method with an OperationCanceledException instead of running the next query.
            cancelToken.ThrowIfCancellationRequested();

            // generate the motor filter
            ProductFilterSettings motorFilter = CommonFunctions.DetermineProductFilterSettings(productFilterSettings, distinctSeriesIds);

            // now get all the motors, which are relevant based on the given criteria
            var motorProductList = dbAdapterForMotor.GetRelevantGearedMotors(motorOrDriveSystemVoltageInformation,
                                                                             matchingArticleNumbers,
                                                                             motorFilter,
                                                                             dimensioningSpecifications?.MotorDimSpecs,
                                                                             motorPortfolioSelectionSettings,
                                                                             standardSuppySystem,
                                                                             cancelToken);
            // This second checkpoint sits after the main motor query and before the in-memory
            // speed filtering.
            cancelToken.ThrowIfCancellationRequested();

            // if there is no motor found, do immediately return.
            if (motorProductList == null ||
                motorProductList.Count <= 0)
            {
                // Null and empty results both become a new empty list; together with the ToList
                // below, this means the method never returns null.
                return new List<MotorProductData>();
            }

            // Only the first range filter with this criteria id is used; the value is null when
            // the settings, their range filters or a matching entry are missing.
            var motorDesiredSpeed = productFilterSettings?.RangeFilter?.FirstOrDefault(x => x.CriteriaId == "ID_MotorDesiredSpeed");
            
            // The value is null when no loads are given. The speed filter below depends only on
            // whether this value is null, not on its size.
            var loadMaxWorkSpeed = loadsOnGearboxOutput?.GetMaxWorkSpeed();
            
            //apply the desired motor speed range as rated speed filter if there is no max work speed
            if(motorDesiredSpeed is not null && loadMaxWorkSpeed is null)
            {
                // The rated-speed filter applies only when a desired speed range exists and no
                // maximum work speed is known. A missing minimum becomes 0 and a missing maximum
                // becomes double.MaxValue, so one-sided ranges work. Both bounds are inclusive.
                // For example, with min 1400 and no max, motors rated 1450 and 2900 stay and a
                // motor rated 1350 is dropped. An empty filtered list is returned as is.
                motorProductList = motorProductList.Where(x => Siemens.Sizer.Significance.Compare.Double.IsGreaterOrEqual(x.OperationalData.RatedSpeed, motorDesiredSpeed.MinValue ?? new SZDouble(0d)) &&
                        Siemens.Sizer.Significance.Compare.Double.IsLowerOrEqual(x.OperationalData.RatedSpeed, motorDesiredSpeed.MaxValue ?? new SZDouble(double.MaxValue))).ToList();
            }

            return motorProductList;
        }

        /// <summary>
        /// This method determines the system combinations between motor and frequency converter for
        /// each motor series.
        /// </summary>
        /// <param name="freqConverterSeriesId">The frequency converter series id.</param>
        /// <param name="motorProducts">The motor products.</param>
        /// <returns>
        /// Returns the dictionary containing the valid combinations for motor series id and frequency converter
        /// </returns>
        public static IReadOnlyDictionary<int, List<MotorFreqConvCombinationData>> GetSystemCombinations4EachMotorSeries(Shared.Common.DomainServices.Interfaces.Database.IDBAdapterForSysConstr dbAdapterForSysConstraints,
                                                                                                                          int freqConverterSeriesId,
                                                                                                                          IReadOnlyList<MotorProductDataWithThermalParameter> motorProducts)
        {
            // Unlike the two query methods above, a missing adapter here is treated as a caller
            // error and throws.
            if (dbAdapterForSysConstraints == null)
                throw new ArgumentNullException(nameof(dbAdapterForSysConstraints));

            // The keys are motor series ids and each value is the list the adapter returned for
            // that series and the given converter series.
            var motorToFreqConverterCombinations = new Dictionary<int, List<MotorFreqConvCombinationData>>();

            // A null motor list gives a null sequence and therefore an empty dictionary. Distinct
            // means each series is queried once, and Dictionary.Add never sees a duplicate key,
            // which would throw.
            IEnumerable<int> distinctSeriesIds = motorProducts?.Select(x => x.MotorProductData.BasicData.SeriesId).Distinct();
            if (distinctSeriesIds != null)
            {
                foreach (int seriesId in distinctSeriesIds)
                {
                    // All queries use the same converter series id, and each returned list is
                    // stored as received.
                    var validCombinations = dbAdapterForSysConstraints.GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(seriesId, freqConverterSeriesId);
                    motorToFreqConverterCombinations.Add(seriesId, validCombinations);
                }
            }

            return motorToFreqConverterCombinations;
        }

        /// <summary>
        /// Builds the starting geared motor data for a motor and gearbox pair before any
        /// dimensioning has run; a null motor returns null. All statuses start as Irrelevant,
        /// except the basic-data flag (Error when BasicData is null, otherwise Ok) and a fixed
        /// Error in the following position. The reflected inertia and the motor-only inertia are
        /// computed now. A worm gearbox gets Simogear results, and every other category gets
        /// planetary results. Both are handed with the gearbox to
        /// GearedMotorDataFactory.BuildGearedMotorData.
        /// </summary>
        public static GearedMotorOrDriveSystemData CreateGearedMotorOrDriveSystemDataFromProductData(MotorProductData motorProductData,
                                                                                                      GearBoxProductData gearboxProductData,
                                                                                                      GearboxCategory gearboxCategory,
                                                                                               ConverterSeriesInfo freqConvSeriesInfo,
                                                                                               ManufacturerInfo manufacturerInfo)
        {
            if (motorProductData == null)
            {
                return null;
            }
            // The order number is built from the base-type order number plus its split short
            // options and then rendered as one string.
            OrderNumberOperations motorOrderNumberOperations = new Shared.Common.DomainModel.Commons.OrderNumberOperations(motorProductData.DataId.GetBaseTypeOrderNumber(),
                                                                                                                       Shared.Common.DomainModel.Commons.OrderNumberOperations.SplitShortOptions(motorProductData.DataId.GetBaseTypeShortOptions()));
            string motororderNmbrWithShortOptionsAndExtensionText = motorOrderNumberOperations.GetOrderNumberWithShortOptionsAsString();
            // Extension texts are appended after a single space only when present, so a motor
            // without them gets no trailing space.
            if (!string.IsNullOrEmpty(motorProductData.OrderNumberAndShortOptionsMerged.ExtensionTexts))
            {
                motororderNmbrWithShortOptionsAndExtensionText += " " + motorProductData.OrderNumberAndShortOptionsMerged.ExtensionTexts;
            }

            MotorCompleteDimensioningData motorDimensioningData = null;
            // The constructor is positional: environment, mains and the other sub-statuses first,
            // then the basic-data flag, then a fixed Error, then a fixed Irrelevant. Reordering
            // these arguments changes their meaning.
            var status = new MotorDimensioningStatus(new MotorOrGearboxDimensioningStatusEnvironment(ValidationResult.Irrelevant,
                                                                                                                 ValidationResult.Irrelevant),
                                                     new MotorDimensioningStatusMains(ValidationResult.Irrelevant,
                                                                                                   ValidationResult.Irrelevant,
                                                                                                   ValidationResult.Irrelevant),
                                                     new MotorDimensioningStatusConstraints(ValidationResult.Irrelevant),
                                                     new MotorDimensioningStatusLoadMotor(ValidationResult.Irrelevant),
                                                     new MotorDimensioningStatusPortfolioSettings(ValidationResult.Irrelevant),
                                                     new MotorDimensioningStatusDimensioningSpecs(ValidationResult.Irrelevant),
                                                     motorProductData.BasicData == null
                                                                            ? ValidationResult.Error
                                                                            : ValidationResult.Ok,
                                                     ValidationResult.Error,
                                                     ValidationResult.Irrelevant);

            // A missing BasicData gives an inertia of 0 here instead of failing, which matches the
            // Error basic-data flag set above.
            double motorInertia = motorProductData.BasicData?.MotorInertia.Value ?? 0;

            // Accumulated inertia = e.g.motor inertia + gearbox inertia
            double accumulatedInertia = motorInertia + (gearboxProductData?.MechanicalData?.Inertia.Value ?? 0);

            // Inertia from Sizer perspective for better motor control
            double inertiaMultipliedByRatioPow2 = accumulatedInertia * SZMath.Pow2(gearboxProductData?.MechanicalData?.Ratio ?? 1);
            // The summed inertia is multiplied by the square of the gearbox ratio. Without a
            // gearbox, the added inertia is 0 and the ratio is 1. Example: motor 0.002 plus
            // gearbox 0.0005 is 0.0025; with ratio 10 this gives 0.0025 × 100 = 0.25.
            SZDouble accumulatedInertiaFromMotorSide = new SZDouble(inertiaMultipliedByRatioPow2);

            var rotaryMotorProductData = motorProductData;
            // Results start empty because no dimensioning has been done yet.
            var rotaryMotorDimensioningResults = new RotaryMotorDimensioningResults() { };


            var rotaryMotorDimensioningStatus = status;
            var accummulatedInertiaOfMotorAndGearBox = accumulatedInertiaFromMotorSide;
            // Motor-only inertia is kept apart from the reflected value, without the gearbox share
            // and without the ratio factor.
            var intertiaOfJustMotor = new SZDouble(motorInertia);
            // The PM-type checks and the maximum torque have no value until dimensioning runs, so
            // they start as null.
            var pmTypeMotorStatus = default(SZDouble?);
            var pmTypeMotorTorqueAndGearStatus = default(SZDouble?);
            var pmTypeMotorSpeedCheck = default(double?);
            var pmTypeMotorAvgTorqueCheck = default(double?);
            var pmTypeMotorRmsTorqueCheck = default(double?);
            double? motorMaxTorque = null;

            // The arguments are positional. The nulls mark results that this method does not
            // compute, and the order must match the constructor exactly.
            motorDimensioningData = new MotorCompleteDimensioningData(rotaryMotorProductData,
                                                                      null,  // During the motor dimensioning further details about the operating conditions will be determined. This field will be set with this information
                                                                      rotaryMotorDimensioningResults,
                                                                      rotaryMotorDimensioningStatus,
                                                                      null,
                                                                      null,
                                                                      accummulatedInertiaOfMotorAndGearBox,
                                                                      intertiaOfJustMotor,
                                                                      pmTypeMotorStatus,
                                                                      pmTypeMotorTorqueAndGearStatus,
                                                                      pmTypeMotorSpeedCheck,
                                                                      pmTypeMotorAvgTorqueCheck,
                                                                      pmTypeMotorRmsTorqueCheck,
                                                                      motorMaxTorque,
                                                                      null,
                                                                      null,
                                                                      null,
                                                                      null,
                                                                      null,
                                                                      null);

            // These gearbox status objects are created once and shared by whichever branch below
            // runs, so worm and planetary results start from identical Irrelevant statuses.
            GearboxDimensioningStatusDimSpecs gearDimensioningStatusDimSpecs = new(ValidationResult.Irrelevant);
            GearBoxDimensioningStatusPortfolioSettings gearDimensioningStatusPortfolioSettings = GearBoxDimensioningStatusPortfolioSettings.CreateWith(ValidationResult.Irrelevant);
            MotorOrGearboxDimensioningStatusEnvironment gearDimensioningStatusEnvironment = new(ValidationResult.Irrelevant);
            BasicGearBoxLoadCheckStatusAndResult basicGearBoxLoadCheckStatusAndResult = new(ValidationResult.Irrelevant,
                                                                                           ValidationResult.Irrelevant,
                                                                                           ValidationResult.Irrelevant,
                                                                                           null,
                                                                                           null);

            // The planetary catalog values are read for every category but used only in the
            // non-worm branch.
            var planetaryGearboxCatalogValues = gearboxProductData.PlanetaryCatalogData;
            PlanetaryGearboxResults planetaryGearBoxResult = null;
            SimogearGearboxResults simogearGearboxResults = null;
            // Only one of simogearGearboxResults and planetaryGearBoxResult is non-null after this
            // branch: Worm fills the first and any other category fills the second.
            if (gearboxCategory == GearboxCategory.Worm)
            {
                GearBoxMechDimensioningStatus gearBoxMechDimensioningStatus = new(ValidationResult.Irrelevant);
                GearBoxDimensioningResults gearBoxDimensioningResults = new();
                GearBoxDimensioningDetailResults gearBoxDimensioningDetailResults = new(null);
                simogearGearboxResults = new SimogearGearboxResults(gearDimensioningStatusDimSpecs,
                                  gearDimensioningStatusPortfolioSettings,
                                  gearDimensioningStatusEnvironment,
                                  gearBoxMechDimensioningStatus,
                                  gearBoxDimensioningResults,
                                  HydraMotorVentilation.Ventilated,
                                  basicGearBoxLoadCheckStatusAndResult,
                                  gearBoxDimensioningDetailResults);
            }
            else
            {
                // The nine range-limit results are all Irrelevant and are passed to
                // PlanetaryGearboxDetailsResults by position, so their order is fixed by that
                // constructor.
                var detailedRangeLimitResult1 = DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant);
                var detailedRangeLimitResult2 = DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant);
                var detailedRangeLimitResult3 = DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant);
                var detailedRangeLimitResult4 = DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant);
                var detailedRangeLimitResult5 = DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant);
                var detailedRangeLimitResult6 = DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant);
                var detailedRangeLimitResult7 = DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant);
                var detailedRangeLimitResult8 = DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant);
                var detailedRangeLimitResult9 = DetailedRangeLimitResult.CreateWithValidationOnly(ValidationResult.Irrelevant);
                // The lifetime check, like the range limits, starts as not validated (Irrelevant).
                var lifeTimeStatus = ValidationResult.Irrelevant;
                var lifeTimeMinimumRating = default(SZDouble?);
                var lifeTimeL10LifeTime = default(SZDouble?);
                var lifeTimeRequiredLifeTimeCheck = default(ValidationResult?);
                var lifeTimeMinimumRatingCheck = default(double?);
                // This lifetime check starts as an explicit Irrelevant, while the other lifetime
                // values and checks start as null.
                var lifeTimeL10LifeTimeCheck = new ValidationResult?(ValidationResult.Irrelevant);
                var lifeTimeSBminCheck = default(double?);
                var lifeTimeLh10CheckResult = default(ValidationResult?);
                var detailedResults = new PlanetaryGearboxDetailsResults(
                   detailedRangeLimitResult1,
                   detailedRangeLimitResult2,
                   detailedRangeLimitResult3,
                   detailedRangeLimitResult4,
                   detailedRangeLimitResult5,
                   detailedRangeLimitResult6,
                   detailedRangeLimitResult7,
                   detailedRangeLimitResult8,
                   detailedRangeLimitResult9,
                   new GearboxLifetimeResults(lifeTimeStatus,
                       lifeTimeMinimumRating,
                       lifeTimeL10LifeTime,
                       lifeTimeRequiredLifeTimeCheck,
                       lifeTimeMinimumRatingCheck,
                       lifeTimeL10LifeTimeCheck,
                       lifeTimeSBminCheck,
                       lifeTimeLh10CheckResult,
                       null));

                // The fourth argument, passed as null here, is the position that the worm branch
                // fills with a mechanical dimensioning status.
                planetaryGearBoxResult = new PlanetaryGearboxResults(gearDimensioningStatusDimSpecs,
                                  gearDimensioningStatusPortfolioSettings,
                                  gearDimensioningStatusEnvironment,
                                  null,
                                  planetaryGearboxCatalogValues,
                                  detailedResults,
                                  basicGearBoxLoadCheckStatusAndResult);
            }

            // For non-worm categories the Simogear results are null, so the gearbox gets null
            // status and results and the ventilation falls back to Ventilated. The worm branch
            // also sets Ventilated, so the ventilation is Ventilated in every case.
            GearBox gearBox = new GearBox(gearboxProductData,
                                          simogearGearboxResults?.DimensioningStatus,
                                          simogearGearboxResults?.DimensioningResults,
                                          simogearGearboxResults?.MotorVentilation ?? HydraMotorVentilation.Ventilated);

            // The factory receives the extended order number, a null in the third position, the
            // motor data, two Irrelevant validations, and both gearbox result slots, one of which
            // is always null.
            return GearedMotorDataFactory.BuildGearedMotorData(gearBox,
                                                               motororderNmbrWithShortOptionsAndExtensionText,
                                                               null,
                                                               motorDimensioningData,
                                                               ValidationResult.Irrelevant,
                                                               ValidationResult.Irrelevant,
                                                               gearboxCategory,
                                                               simogearGearboxResults,
                                                               planetaryGearBoxResult,
                                                               freqConvSeriesInfo,
                                                               manufacturerInfo);
        }

        /// <summary>
        /// Builds catalog data for a geared motor. Values not filled in stay NaN, or null or
        /// default, so a missing value can be told apart from a real zero. Full filling happens
        /// only when the product data exists, reports operational data and adjusted data is given.
        /// Otherwise only motor technology and inertia are taken from basic data, when it exists.
        /// </summary>
        public static GearedMotorCatalogData CreateGearedMotorCatalogDataFromProductAndAdjustedData(MotorProductData motorProductData, MotorDataAdjusted motorDataAdjusted)
        {
            // Peak torque stays null, not NaN, when the full branch does not run.
            SZDouble? peakTorque = null;
            SZDouble maxSpeed = new SZDouble(double.NaN);
            SZDouble ratedPower = new SZDouble(double.NaN);
            SZDouble ratedSpeed = new SZDouble(double.NaN);
            SZDouble ratedTorque = new SZDouble(double.NaN);
            SZDouble ratedCurrent = new SZDouble(double.NaN);
            SZDouble frequency = new SZDouble(double.NaN);
            // Connection and motor technology fall back to their enum default values when no data
            // is available.
            Connection connection = default;
            MotorTechnology motorTechnology = motorProductData?.BasicData?.MotorTechnology ?? default;
            SZDouble minVoltage = new SZDouble(double.NaN);
            SZDouble maxVoltage = new SZDouble(double.NaN);
            SZDouble maxArmatureCurrent = new SZDouble(double.NaN);
            SZDouble maxDCLinkVoltage = new SZDouble(double.NaN);
            SZDouble motorInertia = motorProductData?.BasicData?.MotorInertia ?? new SZDouble(double.NaN);
            SZDouble excitationCurrent = new SZDouble(double.NaN);
            OptimizedFor? optimizedFor = null;
            EfficiencyClass? efficiencyClassEu = null;
            EfficiencyClass? efficiencyClassUs = null;
            EfficiencyClass? efficiencyClassChina = null;
            SZDouble maximumAmbientAltitude = new SZDouble(double.NaN);
            SZDouble maximumAmbientTemperature = new SZDouble(double.NaN);
            // A pole count of 0 marks that no data was available.
            long numPole = 0;

            // All three conditions are required, because the branch reads OperationalData,
            // BasicData and the adjusted motor curves and current.
            if (motorProductData != null && motorProductData.IsOperationalDataAvailable && motorDataAdjusted != null)
            {
                // When the product data has no maximum torque, the peak torque is taken as the
                // highest Y value of the adjusted maximum curve.
                peakTorque = motorProductData.OperationalData.MaxTorque ?? new SZDouble(motorDataAdjusted.MotorCurvesAdjusted.MaxCurveAccessor.GetMaxY());
                maxSpeed = motorProductData.OperationalData.MaxSpeed;
                ratedPower = motorProductData.OperationalData.RatedPower;
                ratedSpeed = motorProductData.OperationalData.RatedSpeed;
                ratedTorque = motorProductData.OperationalData.RatedTorque;
                ratedCurrent = motorProductData.OperationalData.RatedCurrent;
                frequency = motorProductData.OperationalData.Frequency;
                connection = motorProductData.OperationalData.Connection;
                motorTechnology = motorProductData.BasicData.MotorTechnology;
                minVoltage = motorProductData.OperationalData.MinVoltage;
                maxVoltage = motorProductData.OperationalData.MaxVoltage;
                // Maximum armature current comes from the adjusted data, not from the catalog
                // product data.
                maxArmatureCurrent = new SZDouble(motorDataAdjusted.MaxCurrentAdjusted);
                maxDCLinkVoltage = motorProductData.OperationalData.MaxDcLinkVoltage;
                motorInertia = motorProductData.BasicData.MotorInertia;
                excitationCurrent = motorProductData.OperationalData.Frequency;
                optimizedFor = motorProductData.OperationalData.OptimizedFor;
                maximumAmbientAltitude = motorProductData.BasicData.MaxAltitude;
                maximumAmbientTemperature = motorProductData.BasicData.MaxAmbientTemperature;
                efficiencyClassEu = motorProductData.OperationalData.EfficiencyClassEu;
                efficiencyClassUs = motorProductData.OperationalData.EfficiencyClassUs;
                efficiencyClassChina = motorProductData.OperationalData.EfficiencyClassChina;
                numPole = motorProductData.BasicData.NumberOfPoles;
            }

           // The argument order differs from the assignment order above (maxDCLinkVoltage comes
           // before maxArmatureCurrent here), so any change must follow the constructor's
           // parameter order.
           return new GearedMotorCatalogData(peakTorque,
                                              maxSpeed,
                                              ratedPower,
                                              ratedSpeed,
                                              ratedTorque,
                                              ratedCurrent,
                                              frequency,
                                              connection,
                                              motorTechnology,
                                              minVoltage,
                                              maxVoltage,
                                              maxDCLinkVoltage,
                                              maxArmatureCurrent,
                                              maximumAmbientAltitude,
                                              maximumAmbientTemperature,
                                              efficiencyClassEu,
                                              efficiencyClassUs,
                                              efficiencyClassChina,
                                              excitationCurrent,
                                              motorInertia,
                                              numPole,
                                              optimizedFor);
        }

        #endregion Methods
    }
}
