/*
 * Mechanical brake entity: ids and order data, brake type, supply voltage setup, torque values,
 * inertia, apply and release times, a speed limit, working capacity values and a speed derating
 * curve. It also lists the motor combinations that use the brake.
 */
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Enums;

namespace Shared.Database.Infrastructure.Entities.Motor
{
    public class MechanicalBrakeDb : IAutoGenerateId
    {
        // Database generated id
        public int Id { get; set; }

        // Specific properties
        public string? BrakeId { get; set; }
        public string? OrderNumber { get; set; }
        public string? ShortOptions { get; set; }
        /// <summary>
        /// A flag stored with the order data. This class only holds the flag and does not combine
        /// any order numbers itself.
        /// </summary>
        public bool MergeOrderNumber { get; set; }
        public MechanicalBrakeTypeDb BrakeType { get; set; }
        public string? Name { get; set; }
        public bool FrictionLiningWearResistant { get; set; }
        public MechanicalBrakeSupplyVoltageSetupDb SupplyVoltageSetup { get; set; }
        public double? HoldingTorque { get; set; }
        public double BrakingTorque { get; set; }
        public double? BrakingTorqueMax { get; set; }
        public double Inertia { get; set; }
        /// <summary>
        /// Two application times and one release time are plain doubles that default to 0, unlike
        /// the nullable MaxSpeed below.
        /// </summary>
        public double BrakeApplicationTime1 { get; set; }
        public double BrakeApplicationTime2 { get; set; }
        public double BrakeReleaseTime { get; set; }
        public double? MaxSpeed { get; set; }
        public double? WorkingCapacityTillAirGapReadjustment { get; set; }
        public double WorkingCapacityTillReplacement { get; set; }
        public double WorkingCapacityPerBrakingOperation { get; set; }

        // Connected tables
        public CurveDataDb<CurvePoint2DDb>? DeratingCurveForSpeed { get; set; }
        /// <summary>
        /// No constructor here creates this list, so it is null on a new instance until it is
        /// assigned.
        /// </summary>
        public IList<MotorBrakeCombinationDb> MotorBrakeCombinations { get; set; }
    }
}
