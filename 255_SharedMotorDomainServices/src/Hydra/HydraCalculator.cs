/*
 * Runs gearbox calculations through the Hydra API for a list of gearbox records and one load, and
 * turns the engine's answers into HydraResult objects. Each public Calculate method first converts
 * the gearbox data into descriptors through the injected descriptor factory. It then builds either
 * a time-independent load curve or a time-dependent load cycle, and hands a lambda to CallHydra.
 * CallHydra opens one HydraApiForSizer, runs the lambda, and passes each result to the injected
 * result factory together with a flag saying whether radial forces were supplied. Descriptor and
 * load building happen before CallHydra, so their exceptions reach the caller unwrapped.
 */
using System;
using System.Collections.Generic;
using HydraForSizerApi;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.GearedMotor.Hydra;
using Shared.Motor.DomainServices.GearboxAdapterCalculations;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;

namespace Shared.Motor.DomainServices.Hydra
{
    public class HydraCalculator : IHydraCalculator
    {
        private readonly IGearboxDescriptorFactory _gearboxDescriptorFactory;
        private readonly IHydraResultFactory _hydraResultFactory;

        /// <summary>
        /// The dependencies are stored as given; a null factory shows up only when a calculation
        /// uses it.
        /// </summary>
        public HydraCalculator(IGearboxDescriptorFactory gearboxDescriptorFactory, IHydraResultFactory hydraResultFactory)
        {
            _gearboxDescriptorFactory = gearboxDescriptorFactory;
            _hydraResultFactory = hydraResultFactory;
        }


        /// <summary>
        /// Wraps the three arrays in a LoadCycleDescription, passing durations, torques and speeds
        /// in that order, and attaches the ambient temperature.
        /// </summary>
        internal LoadDescriptorTimeDependent GetHydraLoadCycleFromLoadData(HydraLoadData4LoadCycleWithSegments loadData4LoadCycleWithSegments)
        {
            if (loadData4LoadCycleWithSegments == null)
            {
                throw new ArgumentNullException(nameof(loadData4LoadCycleWithSegments));
            }

            LoadCycleDescription loadCycleDescription = new LoadCycleDescription(loadData4LoadCycleWithSegments.Durations,
                loadData4LoadCycleWithSegments.Torques,
                loadData4LoadCycleWithSegments.Speeds);

            return new LoadDescriptorTimeDependent()
            {
                AmbientTemperature = loadData4LoadCycleWithSegments.AmbientTemperature,
                LoadCycle = loadCycleDescription
            };
        }

        /// <summary>
        /// Passes speeds before torques to LoadDescriptorTimeIndependent, together with the ambient
        /// temperature. A null argument throws ArgumentNullException.
        /// </summary>
        internal LoadDescriptorTimeIndependent GetHydraLoadCurveFromLoadData(HydraLoadData4LoadCharacteristics loadData4LoadCharacteristics)
        {
            if (loadData4LoadCharacteristics == null)
            {
                throw new ArgumentNullException(nameof(loadData4LoadCharacteristics));
            }

            return new LoadDescriptorTimeIndependent(loadData4LoadCharacteristics.Speeds, loadData4LoadCharacteristics.Torques, loadData4LoadCharacteristics.AmbientTemperature);
        }

        /// <summary>
        /// Rotates the angle by 90 degrees and wraps at 360: 300 gives 30 and 45 gives 135. A
        /// negative input keeps its sign under C#'s %, so -100 gives -10.
        /// </summary>
        internal double GetRadialForceAngle(double angle)
        {
            return (angle + 90) % 360;
        }

        /// <summary>
        /// Converts the records in input order. If the factory throws for one record, the whole
        /// list is abandoned, and a null list throws on Count.
        /// </summary>
        internal List<GearboxDescriptor> GetGearBoxDescriptorsFromInput(IReadOnlyList<HydraGearBoxData> gearBoxData)
        {
            List<GearboxDescriptor> gbList = new List<GearboxDescriptor>(gearBoxData.Count);

            foreach (HydraGearBoxData hgb in gearBoxData)
            {
                gbList.Add(_gearboxDescriptorFactory.Create(hgb));
            }

            return gbList;
        }

        /// <summary>
        /// Builds two descriptors that differ only in RotationDirection, 0 and 1, so the engine
        /// receives the same force, angle and lever arm for both directions. RadialForce, its Angle
        /// and its Force must be set; otherwise reading them throws here, outside CallHydra's
        /// wrapping.
        /// </summary>
        private List<RadialForceDescriptor> GetRadialForceDescriptors(HydraInput4LoadCycleWithSegments input4LoadCycleWithSegments)
        {
            RadialForceDescriptor rfClockwise = new RadialForceDescriptor
            {
                CircularRadialForce1 = 0,
                RotationDirection = 0,
                BackwardsDriven = 0,
                AngleMaxRadialForce1 = GetRadialForceAngle(input4LoadCycleWithSegments.RadialForce.Angle!.Value),
                LeverArmMaxRadialForce1 = input4LoadCycleWithSegments.LeverArm,
                MaxRadialForce1 = input4LoadCycleWithSegments.RadialForce.Force!.Value,
            };

            RadialForceDescriptor rfCounterClockwise = new RadialForceDescriptor
            {
                CircularRadialForce1 = 0,
                RotationDirection = 1,
                BackwardsDriven = 0,
                AngleMaxRadialForce1 = GetRadialForceAngle(input4LoadCycleWithSegments.RadialForce.Angle!.Value),
                LeverArmMaxRadialForce1 = input4LoadCycleWithSegments.LeverArm,
                MaxRadialForce1 = input4LoadCycleWithSegments.RadialForce.Force!.Value,
            };

            return new List<RadialForceDescriptor>{rfClockwise, rfCounterClockwise};
        }

        /// <summary>
        /// Rates the gearboxes against a speed–torque curve through calcGearboxRating. The results
        /// are built without radial-force values.
        /// </summary>
        public IList<HydraResult> CalculateGearBoxes4LoadCharacteristics(HydraInput4LoadCharacteristics input4LoadCharacteristics)
        {
            var gbList = GetGearBoxDescriptorsFromInput(input4LoadCharacteristics.GearBoxData);

            LoadDescriptorTimeIndependent load = GetHydraLoadCurveFromLoadData(input4LoadCharacteristics.LoadData4LoadCharacteristics);

            return CallHydra(hydra => hydra.calcGearboxRating(gbList, load));
        }

        /// <summary>
        /// Same flow against a segmented load cycle through calcUtilization. isRadialForceAvailable
        /// stays false, so HydraResultFactory folds the output-shaft values into the main ones.
        /// </summary>
        public IList<HydraResult> CalculateGearBoxes4LoadCycleWithSegments(HydraInput4LoadCycleWithSegments input4LoadCycleWithSegments)
        {
            var gbList = GetGearBoxDescriptorsFromInput(input4LoadCycleWithSegments.GearBoxData);

            LoadDescriptorTimeDependent load = GetHydraLoadCycleFromLoadData(input4LoadCycleWithSegments.LoadData4LoadCycleWithSegments);

            return CallHydra(hydra => hydra.calcUtilization(gbList, load));
        }

        /// <summary>
        /// Adds the two radial-force descriptors to the utilization call and sets
        /// isRadialForceAvailable, so each HydraResult keeps its output-shaft values separately.
        /// </summary>
        public IList<HydraResult> CalculateGearBoxes4LoadCycleWithSegmentsAndRadialForce(HydraInput4LoadCycleWithSegments input4LoadCycleWithSegments)
        {
            var gbList = GetGearBoxDescriptorsFromInput(input4LoadCycleWithSegments.GearBoxData);
            var radialForces = GetRadialForceDescriptors(input4LoadCycleWithSegments);

            LoadDescriptorTimeDependent load = GetHydraLoadCycleFromLoadData(input4LoadCycleWithSegments.LoadData4LoadCycleWithSegments);
            return CallHydra(hydra => hydra.calcUtilization(gbList, load, radialForces), isRadialForceAvailable: true);
        }

        /// <summary>
        /// Natural cooling and forced ventilation both map to OtherCooling, and self-ventilation
        /// maps to Ventilated. Any other method throws.
        /// </summary>
        public HydraMotorVentilation GetMotorVentilationFromCoolingMethod(CoolingMethod coolingMethod)
        {
            switch (coolingMethod)
            {
                case CoolingMethod.NaturalCooling:
                case CoolingMethod.ForceVentilated:
                    return HydraMotorVentilation.OtherCooling;
                case CoolingMethod.SelfVentilated:
                    return HydraMotorVentilation.Ventilated;
                default:
                    throw new ArgumentException("invalid cooling method: " + coolingMethod);
            }
        }

        /// <summary>
        /// An unmapped cooling method throws ArgumentException here instead of returning false.
        /// </summary>
        public bool CoolingMethodFitsMotorVentilation(CoolingMethod coolingMethod, HydraMotorVentilation motorVentilation)
        {
            return motorVentilation ==  GetMotorVentilationFromCoolingMethod(coolingMethod);
        }

        /// <summary>
        /// The using declaration keeps the engine open until the end of the try block, after every
        /// result has been converted. Any exception from creating the engine, running the lambda or
        /// building a result is rethrown as InvalidOperationException, with the original exception
        /// as its inner exception.
        /// </summary>
        private List<HydraResult> CallHydra(Func<HydraApiForSizer, List<IResultsHydra>> hydraCaller, bool isRadialForceAvailable = false)
        {
            List<HydraResult> hydraResultList = new List<HydraResult>();

            try
            {
                using HydraApiForSizer hydra = new HydraApiForSizer();
                foreach (IResultsHydra calcUtilization in hydraCaller(hydra))
                {
                    hydraResultList.Add(_hydraResultFactory.Create(calcUtilization, isRadialForceAvailable));
                }
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Hydra internal exception occured", ex);
            }

            return hydraResultList;
        }
    }
}
