/*
 * Turns the sizer's gearbox and load descriptions into Hydra descriptors and runs Hydra's thermal
 * and mechanical calculations on one shared database connection, giving one result per gearbox.
 * calcUtilization derives effective and maximum speeds and torques from a time-dependent load
 * cycle. calcGearboxRating instead keeps the worst thermal result over the load points that the
 * time-independent load marks as relevant. Both then add the mechanical utilization and map
 * Hydra's statuses onto the sizer's. The connection is created on first use unless one was passed
 * in, and Dispose releases it.
 */
using System.Globalization;
using HydraCalc;
using HydraCalc.DataModel;
using AbstractDBConnection = HydraCalc.HydraCalc.AbstractDBConnection;

namespace HydraForSizerApi
{
    /// <summary>
    /// The implementation that HydraApiForSizer loads through the plugin manager: it turns the sizer's
    /// gearbox and load descriptions into Hydra ones and runs the thermal (HydraTau, HydraCalc) and
    /// mechanical (HydraMechAuslastung) calculations on the Hydra database, one result per gearbox.
    /// </summary>
    public class HydraApiForSizerImplementation : IHydraApiForSizerImplementation
    {
        /// <summary>
        /// Null until first use, unless a connection was passed to the constructor. Every
        /// calculation object and repo here is built on it.
        /// </summary>
        private AbstractDBConnection _conn;

        public IHydraLogger Logger { set; get; }

        public HydraApiForSizerImplementation()
        {
        }

        /// <summary>Works on a connection that the caller has opened; it is released on Dispose.</summary>
        public HydraApiForSizerImplementation(AbstractDBConnection conn)
        {
            _conn = conn;
        }

        /// <summary>
        /// After Dispose clears the field, the next access builds a fresh connection.
        /// </summary>
        private AbstractDBConnection Connection => _conn ??= HydraCalc.HydraCalc.buildDBConnection();

        public List<IResultsHydra> calcUtilization(List<GearboxDescriptor> gears, LoadDescriptorTimeDependent load, List<RadialForceDescriptor> radialForces = null)
        {
            var results = new List<IResultsHydra>();
            // One HydraTau serves every gearbox in the list. It is disposed when the method
            // returns, even when an exception leaves the loop.
            using var tau = new HydraTau(Connection);
            foreach (GearboxDescriptor gear in gears)
            {
                Hydra_GearboxDescriptor gd = ToHydra(gear);
                List<Hydra_LoadCycleElements> cycle = load.LoadCycle.LoadCycle;
                // A cycle needs at least two elements. The exception carries the converted
                // descriptor and ends the whole call, so results for gearboxes already handled are
                // not returned.
                if (cycle.Count < 2)
                {
                    throw new ELoadCycleWithOneElement(gd);
                }
                // Casting before dividing keeps the division in floating point: 25 over 7 gives
                // about 3.571, not 3. A zero denominator yields infinity or NaN rather than an
                // exception.
                double ratio = (double)gear.GearboxTransmissionNum / gear.GearboxTransmissionDen;
                // Speeds from HydraTau are multiplied by the ratio before they go into the
                // input-speed fields, while torques go in unchanged. For example, ratio 3.571 and
                // speed 28 give about 100.
                var (thermalTorque, thermalSpeed, time) = tau.EffectiveLoadThermal(load.LoadCycle, gd);
                var hl = new Hydra_LoadDescriptor
                {
                    GearboxEffektiveInputSpeedThermal = thermalSpeed * ratio,
                    GearboxEffektiveOutputTorqueThermal = thermalTorque,
                    GearboxMaxInputSpeed = tau.getMaxOutputSpeed(cycle) * ratio,
                    GearboxMaxOutputTorque = tau.getMaxOutputTorque(cycle),
                    GearboxEffektiveOutputSpeedShaft = tau.getEffOutputSpeedShaftCalc(cycle),
                    GearboxEffektiveOutputTorqueShaftCalculation = tau.getEffOutputTorqueShaftCalc(cycle, tau.getLifeExponentForShaftEffTorque(gd)),
                    AmbientTemperature = load.AmbientTemperature,
                    Duration = time,
                    RadialForces = ToHydra(radialForces)
                };
                Logger?.Debug($"Hydra load: input speed {hl.GearboxEffektiveInputSpeedThermal}, output torque {hl.GearboxEffektiveOutputTorqueThermal}");

                // Thermal opens its own HydraCalc on the shared connection. The result it returns
                // then receives the mechanical values.
                ResultsHydra result = Thermal(gd, hl);
                // Declaring it with using var inside the loop disposes each HydraMechAuslastung at
                // the end of its iteration.
                using var mech = new HydraMechAuslastung(Connection);
                // Two utilizations come back, one for the gearbox and one for the output shaft.
                // Both are rated with the same mechanical status thresholds.
                var (mechUtil, radialUtil) = mech.CalcMechanicalUtilizationQuickEstimate(gd, hl);
                result.MechanicalUtilization = mechUtil;
                result.StatusMechanicalUtilization = Status(GearboxStatusAnalysis.getStatusForMechanicalUtilization(mechUtil));
                result.MechanicalUtilizationOutputShaft = radialUtil;
                result.StatusMechanicalUtilizationOutputShaft = Status(GearboxStatusAnalysis.getStatusForMechanicalUtilization(radialUtil));
                // The quick estimate rates the bearing life within the mechanical utilization (054 QuickMechUtilization),
                // so the life statuses that the sizer's result factory reads follow it.
                result.StatusBearingLifetime = result.StatusMechanicalUtilization;
                result.StatusBearingLifetimeOutputShaft = result.StatusMechanicalUtilizationOutputShaft;
                results.Add(result);
            }
            return results;
        }

        public List<IResultsHydra> calcGearboxRating(List<GearboxDescriptor> gears, LoadDescriptorTimeIndependent load, List<RadialForceDescriptor> radialForces = null)
        {
            var results = new List<IResultsHydra>();
            foreach (GearboxDescriptor gear in gears)
            {
                Hydra_GearboxDescriptor gd = ToHydra(gear);
                double ratio = (double)gear.GearboxTransmissionNum / gear.GearboxTransmissionDen;
                // Computed once per gearbox from the whole load. It is shared by every load point
                // and by the mechanical check.
                double maxTorque = load.calcMaxTorque();
                ResultsHydra result = null;
                // The thermal rating is the worst of the thermally relevant load points.
                foreach (LoadPoint lp in load.findThermalRelevantLoadPoints())
                {
                    // Sets only speed, torque, maximum torque, temperature and radial forces.
                    // Unlike calcUtilization, the duration and the shaft values stay unset.
                    var hl = new Hydra_LoadDescriptor
                    {
                        GearboxEffektiveInputSpeedThermal = lp.Speed * ratio,
                        GearboxEffektiveOutputTorqueThermal = lp.Torque,
                        GearboxMaxOutputTorque = maxTorque,
                        AmbientTemperature = load.AmbientTemperature,
                        RadialForces = ToHydra(radialForces)
                    };
                    ResultsHydra point = Thermal(gd, hl);
                    // Keeps the point with the higher ThermalUtilization, and on a tie the earlier
                    // point stays. Utilizations 0.6, 0.9 and 0.9 keep the second point.
                    if (result == null || point.ThermalUtilization > result.ThermalUtilization)
                    {
                        result = point;
                    }
                }
                // With no thermally relevant points, result is still null here. A new ResultsHydra
                // takes its place so the mechanical values can still be set, and its thermal
                // fields stay as a new instance has them.
                result ??= new ResultsHydra();
                using var mech = new HydraMechAuslastung(Connection);
                // This sizer variant needs only the maximum torque. The nominal torque it also
                // returns is only logged.
                var (mechUtil, nominalTorque) = mech.CalcMechanicalUtilizationSizer(gd, maxTorque);
                Logger?.Debug($"Hydra nominal torque {nominalTorque}");
                result.MechanicalUtilization = mechUtil;
                result.StatusMechanicalUtilization = Status(GearboxStatusAnalysis.getStatusForMechanicalUtilization(mechUtil));
                // No bearing-life or output-shaft rating on this path: those statuses follow the mechanical one.
                result.StatusBearingLifetime = result.StatusBearingLifetimeOutputShaft = result.StatusMechanicalUtilizationOutputShaft = result.StatusMechanicalUtilization;
                results.Add(result);
            }
            return results;
        }

        /// <summary>
        /// Computes the oil sump temperature from the two descriptors and rates it against the
        /// oil's limit. It returns a new result that holds only the thermal fields.
        /// </summary>
        private ResultsHydra Thermal(Hydra_GearboxDescriptor gd, Hydra_LoadDescriptor hl)
        {
            // Creates a HydraCalc per call and disposes it on return, while the shared connection
            // stays open.
            using var calc = new HydraCalc.HydraCalc(Connection);
            double oilTemperature = calc.calcOilsumptemperatureWithNumerator(gd, hl);
            double thermal = HydraCalc.HydraCalc.thermalUtilization(oilTemperature, gd.GearboxOil);
            return new ResultsHydra
            {
                OilTemperature = oilTemperature,
                OilLimitTemperature = HydraCalc.HydraCalc.GetOilLimitTemperature(gd.GearboxOil),
                ThermalUtilization = thermal,
                StatusThermalUtilization = Status(GearboxStatusAnalysis.getStatusForThermalUtilization(thermal))
            };
        }

        /// <summary>
        /// Maps Hydra's three states onto OK, WARNING and ERROR. Any other value becomes UNKNOWN.
        /// </summary>
        private static IResultsHydra.GearboxStatus Status(GearboxStatus status)
        {
            switch (status)
            {
                case GearboxStatus.Acceptable:
                    return IResultsHydra.GearboxStatus.OK;
                case GearboxStatus.Excessive:
                    return IResultsHydra.GearboxStatus.WARNING;
                case GearboxStatus.Overloaded:
                    return IResultsHydra.GearboxStatus.ERROR;
                default:
                    return IResultsHydra.GearboxStatus.UNKNOWN;
            }
        }

        /// <summary>
        /// The sizer's codes go over as they are (type and stage as their numbers' text); the motor frame
        /// size is converted to the Hydra frame size through SizerConversionRepo.
        /// </summary>
        private Hydra_GearboxDescriptor ToHydra(GearboxDescriptor gear)
        {
            // Stays null when the sizer gives no motor frame size. In that case no repo is opened
            // and the Hydra descriptor gets no frame size.
            int? frameSize = null;
            if (gear.MotorFrameSize.HasValue)
            {
                using var repo = new SizerConversionRepo(Connection);
                frameSize = repo.readAdjustedMotorFramesize(gear.MotorFrameSize.Value, gear.MotorType, gear.GearboxAdapterType);
            }
            // Z1 and Z2 take the ratio's numerator and denominator as they are. InvariantCulture
            // keeps the number texts the same on every machine.
            return new Hydra_GearboxDescriptor
            {
                GearboxType = gear.GearboxType.ToString(CultureInfo.InvariantCulture),
                GearboxStage = gear.GearboxStage.ToString(CultureInfo.InvariantCulture),
                GearboxSize = gear.GearboxSize,
                GearboxTeethNoZ1 = gear.GearboxTransmissionNum,
                GearboxTeethNoZ2 = gear.GearboxTransmissionDen,
                MotorType = gear.MotorType,
                MotorFrameSize = frameSize,
                MotorRatedPower = gear.MotorEstimatedPower,
                MotorVentilation = gear.MotorVentilation,
                GearboxOutputShaftType = gear.GearboxOutputShaftType.ToString(CultureInfo.InvariantCulture),
                GearboxOutputShaftDiameter = gear.GearboxOutputShaftDiameter,
                GearboxOutputShaftLength = gear.GearboxOutputShaftLength,
                GearboxMountingType = gear.GearboxMountingType.ToString(CultureInfo.InvariantCulture),
                GearboxReinforcedBearing = gear.GearboxBearingType,
                GearboxOutputSide = gear.GearboxOutputSide.ToString(CultureInfo.InvariantCulture),
                MountingPosition = gear.MountingPosition,
                GearboxOilType = gear.GearboxOil ?? 0,
                GearboxAdapterType = gear.GearboxAdapterType,
                AdapterLagerVerst = gear.AdapterLagerVerst
            };
        }

        private static List<Hydra_RadialForceDescriptor> ToHydra(List<RadialForceDescriptor> radialForces)
        {
            // A null input gives null through the ?. operator rather than an empty list. Each
            // entry becomes a new Hydra descriptor with the same six values.
            return radialForces?.Select(rf => new Hydra_RadialForceDescriptor
            {
                CircularRadialForce1 = rf.CircularRadialForce1,
                MaxRadialForce1 = rf.MaxRadialForce1,
                AngleMaxRadialForce1 = rf.AngleMaxRadialForce1,
                LeverArmMaxRadialForce1 = rf.LeverArmMaxRadialForce1,
                RotationDirection = rf.RotationDirection,
                BackwardsDriven = rf.BackwardsDriven
            }).ToList();
        }

        public void Dispose()
        {
            // Also disposes a connection passed in by the caller. Clearing the field lets
            // Connection build a new one if the object is used after Dispose.
            _conn?.Dispose();
            _conn = null;
        }
    }
}
