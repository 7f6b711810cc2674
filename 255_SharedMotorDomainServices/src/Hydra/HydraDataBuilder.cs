/*
 * Builds the plain input records for the Hydra calculation from load and product data. The
 * load-cycle builder turns each load segment into one entry of parallel duration, speed and torque
 * arrays. The load-characteristics builder merges several point lists into one pair of torque and
 * speed arrays. The gearbox builder combines product data with options chosen by the caller into a
 * HydraGearBoxData. The static methods share no state and can be called in any order.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor.Hydra;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.GearboxAdapterCalculations;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Siemens.Sizer.Significance;
using System.Collections.Generic;

namespace Shared.Motor.DomainServices.Hydra
{
    public static class HydraDataBuilder
    {
        /// <summary>
        /// Every segment gets the same duration, the cycle's DeltaT, along with its own average
        /// speed and effective load. For example, three segments with DeltaT 0.5 give durations
        /// {0.5, 0.5, 0.5}. A null load, or one with no segments, leaves all three arrays null, and
        /// the record is still created with them.
        /// </summary>
        public static HydraLoadData4LoadCycleWithSegments BuildLoadForHydraInput4LoadCycleWithSegments(ILoadCycleAtStage load, int ambientTemperature)
        {
            double[] durations = null;
            double[] speeds = null;
            double[] torques = null;

            if (load != null)
            {
                if (load.LoadSegments?.Count > 0)
                {
                    int segmentCount = load.LoadSegments.Count;
                    durations = new double[segmentCount];
                    speeds = new double[segmentCount];
                    torques = new double[segmentCount];

                    for (int i = 0; i < segmentCount; i++)
                    {
                        durations[i] = load.DeltaT;
                        speeds[i] = load.LoadSegments[i].AverageWorkSpeed;
                        torques[i] = load.LoadSegments[i].EffectiveWorkLoad;
                    }
                }
            }

            return new HydraLoadData4LoadCycleWithSegments(durations, speeds, torques, ambientTemperature);
        }

        /// <summary>
        /// Concatenates base points, overload points, additional base points and additional
        /// overload points in that order, without sorting or removing duplicates. A null
        /// loadCharacteristics throws NullReferenceException.
        /// </summary>
        internal static HydraLoadData4LoadCharacteristics BuildLoadForHydraInput4LoadCharacteristics(ILoadCharacteristics loadCharacteristics, int ambientTemperature)
        {
            var baseloadCurvePointList = new List<CurvePoint2D>();
            if ((loadCharacteristics.RelevantBaseloadCurvePointsForCurrentCalculation?.Count ?? 0) < 2) // hydra io needs at least the zero point and one more
            {
                // With one base point (100, 50) the list becomes (0, 0), (100, 50). With no base
                // points it starts from (0, 0) alone before the other lists are appended.
                baseloadCurvePointList.Add(new CurvePoint2D(0, 0));
            }
            if (loadCharacteristics.RelevantBaseloadCurvePointsForCurrentCalculation != null)
            {
                baseloadCurvePointList.AddRange(loadCharacteristics.RelevantBaseloadCurvePointsForCurrentCalculation);
            }
            if (loadCharacteristics.RelevantOverloadCurvePointsForCurrentCalculation != null)
            {
                baseloadCurvePointList.AddRange(loadCharacteristics.RelevantOverloadCurvePointsForCurrentCalculation);
            }
            if (loadCharacteristics.AdditionalBaseloadPoints != null)
            {
                baseloadCurvePointList.AddRange(loadCharacteristics.AdditionalBaseloadPoints);
            }
            if (loadCharacteristics.AdditionalOverloadPoints != null)
            {
                baseloadCurvePointList.AddRange(loadCharacteristics.AdditionalOverloadPoints);
            }


            int size = baseloadCurvePointList.Count;
            double[] torques = new double[size];
            double[] speeds = new double[size];
            for (int i = 0; i < size; i++)
            {
                // Each point's X goes into the torque array and its Y into the speed array.
                torques[i] = baseloadCurvePointList[i].X;
                speeds[i] = baseloadCurvePointList[i].Y;
            }

            return new HydraLoadData4LoadCharacteristics(torques, speeds, ambientTemperature);
        }

        /// <summary>
        /// Returns null when no product data is given, so callers must expect a missing record.
        /// Only the type id, stage count, size index, ratio and order number come from the product
        /// data; every other field is passed through from the arguments.
        /// </summary>
        public static HydraGearBoxData? BuildGearBoxForHydraInput(GearBoxProductData? gearBoxProductData, HydraMotorVentilation motorVentilation, MountingPositions mountingPosition, int? gearBoxOil, AdapterInfoForGearboxCheck? adapterInfo, int? gearboxReinforcedBearing, MotorSolution motorSolution, SZDouble? shaftDiameter, SZDouble? shaftLength, string shaftType, int? shaftSealing, string mountingType, OutputSide outputSides, SZDouble? ratedPower, SZDouble? shaftHeight)
        {
            if (gearBoxProductData == null)
            {
                return null;
            }

            int sizeIndex = default;
            if (gearBoxProductData.GeneralData.SizeIndex.HasValue)
            {
                // Rounds the size index to the nearest integer by adding 0.5 and truncating: 3.6
                // gives 4 and 3.4 gives 3. A missing size index leaves 0.
                sizeIndex = (int)(gearBoxProductData.GeneralData.SizeIndex.Value.Value + 0.5);
            }

            OrderNumberOperations orderNumberOperations = new OrderNumberOperations(gearBoxProductData.GeneralData.OrderNumber, OrderNumberOperations.SplitShortOptions(gearBoxProductData.GeneralData.ShortOptions));

            // Without adapter info, the adapter type is null and the reinforced flag is false,
            // which GearboxDescriptorFactory turns into adapter code 0 and bearing code 0. The
            // order-number argument is the string that OrderNumberOperations builds from the order
            // number and the split short options.
            return new HydraGearBoxData(gearBoxProductData.GeneralData.TypeId,
                                        gearBoxProductData.MechanicalData.Stages,
                                        sizeIndex,
                                        gearBoxProductData.MechanicalData.RatioNumerator,
                                        gearBoxProductData.MechanicalData.RatioDenominator,
                                        motorVentilation,
                                        mountingPosition,
                                        gearBoxOil,
                                        adapterInfo?.AdapterType,
                                        adapterInfo?.ReinforcedBearing ?? false,
                                        gearboxReinforcedBearing,
                                        motorSolution,
                                        orderNumberOperations.GetOrderNumberWithShortOptionsAsString(),
                                        shaftDiameter,
                                        shaftLength,
                                        shaftSealing,
                                        shaftType,
                                        mountingType,
                                        outputSides,
                                        ratedPower,
                                        shaftHeight
                                        );
        }
    }
}
