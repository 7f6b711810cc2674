/*
 * Supplies a catalogue of mechanical system definitions, one static read-only property per system,
 * grouped into drives, axes, external loads and one rematch entry. Each getter fills a new list of
 * parameter definitions from ParameterDefinitionConstants and, for most systems, a new gear list
 * from GearDefinitions. It then runs a MechanicalSystemDefinitionBuilder chain that attaches a
 * name, a model type, a device type id, text, icon and image resource ids and both lists, and
 * finishes with Build. The class keeps no fields and no cache, so properties can be read in any
 * order, and each read repeats the whole construction. Systems differ in their parameter lists,
 * model type, device type id and which builder steps are called at all.
 */
using System.Collections.Generic;
using Shared.Common.DomainModel.Commons;
using Shared.Load.DomainModel.MechanicalSystems.Constants;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects;
using Shared.Load.Infrastructure.MechanicalSystems.Constants;

// ReSharper disable once CheckNamespace
namespace Desktop.Load.Infrastructure.MechanicalSystems
{
    /// <summary>
    /// Holds no state: every member is a property getter, so nothing needs initialising first and
    /// no read depends on an earlier one. Being internal, it is reachable only from its own
    /// assembly. A new system is added as another getter of the same shape. The name string,
    /// resource ids and image constant are chosen per system. Most mechanical entries share the
    /// device type id and the motion profile id.
    /// </summary>
    internal static class MechanicalSystemDefinitions
    {
        #region Drives

        /// <summary>
        /// Linear-model drive with 16 parameters. It is the only entry listing SpindleDiameter,
        /// SpindleLength, SpindleDensity and LeadscrewPitch. It pairs the plain Mass, CounterWeight
        /// and WeightCompensation with the plain FrictionCoefficient, not the extended friction
        /// group that the conveyors use.
        /// </summary>
        public static MechanicalSystemDefinition BallScrew
        {
            get
            {
                // A new list is created on every read, so changes made through one read's list
                // cannot reach a later read. The entries are passed straight from
                // ParameterDefinitionConstants with no copying in this getter. The order written
                // here is the order handed to WithParameters.
                IList<ParameterDefinition> parameters = new List<ParameterDefinition>
                {
                    ParameterDefinitionConstants.PayLoad,
                    ParameterDefinitionConstants.Mass,
                    ParameterDefinitionConstants.CounterWeight,
                    ParameterDefinitionConstants.WeightCompensation,
                    ParameterDefinitionConstants.SpindleMomentOfInertia,
                    ParameterDefinitionConstants.SpindleDiameter,
                    ParameterDefinitionConstants.SpindleLength,
                    ParameterDefinitionConstants.SpindleDensity,
                    ParameterDefinitionConstants.InertiaLoad,
                    ParameterDefinitionConstants.InertiaMotor,
                    ParameterDefinitionConstants.LeadscrewPitch,
                    ParameterDefinitionConstants.Angle,
                    ParameterDefinitionConstants.FrictionTorque,
                    ParameterDefinitionConstants.AdditionalCounterForce,
                    ParameterDefinitionConstants.Efficiency,
                    ParameterDefinitionConstants.FrictionCoefficient
                };

                // Two gear stages, Gear1 then Gear2. Every entry that passes a non-empty gear list
                // uses this same pair. LinearFeeder passes an empty list, while
                // SpindleWithLoadPoints and LoadCharacteristic never call WithGears.
                IList<GearDefinition> gears = new List<GearDefinition>
                {
                    GearDefinitions.Gear1,
                    GearDefinitions.Gear2
                };

                // Builder chain shared by all the linear drives: ModelType.LinearModel, the shared
                // MechanicalSystemDeviceTypeId and the common ID_LoadSelector_MotionProfile id.
                // The per-system ids follow one pattern: ID_LoadSelector_<Name>, the same with
                // _Mechanics, ID_MechanicalModel_<Name>_Header, ID_icon_MechanicalSystem_<Name>
                // and ID_icon_MechanicalSystem_DriveOverview_<Name>. Nothing here checks the name
                // string against these ids, so a rename must update all of them by hand.
                return new MechanicalSystemDefinitionBuilder()
                    .WithName("BallScrew")
                    .WithModelType(ModelType.LinearModel)
                    .WithDeviceTypeId(Shared.Base.GuidPool.Guids4Plugin.MechanicalSystemDeviceTypeId)
                    .WithSystemNameId("ID_LoadSelector_BallScrew")
                    .WithMechanicalSystemNameId("ID_LoadSelector_BallScrew_Mechanics")
                    .WithMotionProfileNameId("ID_LoadSelector_MotionProfile")
                    .WithHeaderTextId("ID_MechanicalModel_BallScrew_Header")
                    .WithIconId("ID_icon_MechanicalSystem_BallScrew")
                    .WithDriveOverviewIconId("ID_icon_MechanicalSystem_DriveOverview_BallScrew")
                    .WithImageId(CommonMechanicalSystemConstants.MechanicsXamlImageBallScrew)
                    .WithParameters(parameters)
                    .WithGears(gears)
                    .Build();
            }
        }

        /// <summary>
        /// Linear-model conveyor with 18 parameters. Mass_BeltConveyor, FrictionalMass_BeltConveyor
        /// and RatioOfBeltMassContributing replace the plain mass entries, and InertiaWheel with
        /// WheelsNumber replace spindle data. There are no CounterWeight or WeightCompensation
        /// entries. It uses FrictionTorque_BeltConveyor and ends with the extended friction group:
        /// FrictionCoefficientExtended, wheel shaft diameter, bearing friction, rolling-resistance
        /// lever arm and track guide friction.
        /// </summary>
        public static MechanicalSystemDefinition BeltConveyor
        {
            get
            {
                // ChainConveyor's list matches this one slot for slot with chain and sprocket
                // variants. The one exception is the friction torque slot: this list uses
                // FrictionTorque_BeltConveyor, while ChainConveyor uses the plain FrictionTorque.
                // Keep the two lists in step when a slot is added to one of them.
                IList<ParameterDefinition> parameters = new List<ParameterDefinition>
                {
                    ParameterDefinitionConstants.PayLoad,
                    ParameterDefinitionConstants.Mass_BeltConveyor,
                    ParameterDefinitionConstants.FrictionalMass_BeltConveyor,
                    ParameterDefinitionConstants.RatioOfBeltMassContributing,
                    ParameterDefinitionConstants.InertiaWheel,
                    ParameterDefinitionConstants.WheelsNumber,
                    ParameterDefinitionConstants.InertiaLoad,
                    ParameterDefinitionConstants.InertiaMotor,
                    ParameterDefinitionConstants.DiameterDrive,
                    ParameterDefinitionConstants.Angle,
                    ParameterDefinitionConstants.FrictionTorque_BeltConveyor,
                    ParameterDefinitionConstants.AdditionalCounterForce,
                    ParameterDefinitionConstants.Efficiency,
                    ParameterDefinitionConstants.FrictionCoefficientExtended,
                    ParameterDefinitionConstants.DiameterOfWheelShaft,
                    ParameterDefinitionConstants.CoefficientOfBearingFriction,
                    ParameterDefinitionConstants.LeverArmOfRollingResistance,
                    ParameterDefinitionConstants.CoefficientOfTrackGuideFriction
                };

                IList<GearDefinition> gears = new List<GearDefinition>
                {
                    GearDefinitions.Gear1,
                    GearDefinitions.Gear2
                };

                // Same builder pattern as the other linear drives, with BeltConveyor in every id.
                // The image comes from the MechanicsXamlImageBeltConveyor constant, not a literal
                // string like the other ids.
                return new MechanicalSystemDefinitionBuilder()
                    .WithName("BeltConveyor")
                    .WithModelType(ModelType.LinearModel)
                    .WithDeviceTypeId(Shared.Base.GuidPool.Guids4Plugin.MechanicalSystemDeviceTypeId)
                    .WithSystemNameId("ID_LoadSelector_BeltConveyor")
                    .WithMechanicalSystemNameId("ID_LoadSelector_BeltConveyor_Mechanics")
                    .WithMotionProfileNameId("ID_LoadSelector_MotionProfile")
                    .WithHeaderTextId("ID_MechanicalModel_BeltConveyor_Header")
                    .WithIconId("ID_icon_MechanicalSystem_BeltConveyor")
                    .WithDriveOverviewIconId("ID_icon_MechanicalSystem_DriveOverview_BeltConveyor")
                    .WithImageId(CommonMechanicalSystemConstants.MechanicsXamlImageBeltConveyor)
                    .WithParameters(parameters)
                    .WithGears(gears)
                    .Build();
            }
        }

        /// <summary>
        /// Linear-model conveyor with 18 parameters, mirroring BeltConveyor. Mass_ChainConveyor,
        /// FrictionalMass_ChainConveyor and RatioOfChainMassContributing stand for the belt
        /// entries, and InertiaSprocket with SprocketsNumber stand for wheel inertia and wheel
        /// count. It uses DiameterDrive_ChainConveyor and the plain FrictionTorque.
        /// </summary>
        public static MechanicalSystemDefinition ChainConveyor
        {
            get
            {
                // The last five entries are the same extended friction group that BeltConveyor,
                // FeedDrive, RollerConveyor and SkidConveyor also end with. TravellingTrolley ends
                // with it too, but uses a per-wheel coefficient in the first slot.
                IList<ParameterDefinition> parameters = new List<ParameterDefinition>
                {
                    ParameterDefinitionConstants.PayLoad,
                    ParameterDefinitionConstants.Mass_ChainConveyor,
                    ParameterDefinitionConstants.FrictionalMass_ChainConveyor,
                    ParameterDefinitionConstants.RatioOfChainMassContributing,
                    ParameterDefinitionConstants.InertiaSprocket,
                    ParameterDefinitionConstants.SprocketsNumber,
                    ParameterDefinitionConstants.InertiaLoad,
                    ParameterDefinitionConstants.InertiaMotor,
                    ParameterDefinitionConstants.DiameterDrive_ChainConveyor,
                    ParameterDefinitionConstants.Angle,
                    ParameterDefinitionConstants.FrictionTorque,
                    ParameterDefinitionConstants.AdditionalCounterForce,
                    ParameterDefinitionConstants.Efficiency,
                    ParameterDefinitionConstants.FrictionCoefficientExtended,
                    ParameterDefinitionConstants.DiameterOfWheelShaft,
                    ParameterDefinitionConstants.CoefficientOfBearingFriction,
                    ParameterDefinitionConstants.LeverArmOfRollingResistance,
                    ParameterDefinitionConstants.CoefficientOfTrackGuideFriction
                };

                IList<GearDefinition> gears = new List<GearDefinition>
                {
                    GearDefinitions.Gear1,
                    GearDefinitions.Gear2
                };

                // Builder chain identical in shape to BeltConveyor's. Only the name, the
                // per-system ids and the MechanicsXamlImageChainConveyor constant differ.
                return new MechanicalSystemDefinitionBuilder()
                    .WithName("ChainConveyor")
                    .WithModelType(ModelType.LinearModel)
                    .WithDeviceTypeId(Shared.Base.GuidPool.Guids4Plugin.MechanicalSystemDeviceTypeId)
                    .WithSystemNameId("ID_LoadSelector_ChainConveyor")
                    .WithMechanicalSystemNameId("ID_LoadSelector_ChainConveyor_Mechanics")
                    .WithMotionProfileNameId("ID_LoadSelector_MotionProfile")
                    .WithHeaderTextId("ID_MechanicalModel_ChainConveyor_Header")
                    .WithIconId("ID_icon_MechanicalSystem_ChainConveyor")
                    .WithDriveOverviewIconId("ID_icon_MechanicalSystem_DriveOverview_ChainConveyor")
                    .WithImageId(CommonMechanicalSystemConstants.MechanicsXamlImageChainConveyor)
                    .WithParameters(parameters)
                    .WithGears(gears)
                    .Build();
            }
        }

        /// <summary>
        /// Linear-model drive with the largest list here, 22 entries. It combines the counterweight
        /// entries (CounterWeight, WeightCompensation, AngleCounterWeight) with belt-style mass
        /// entries suffixed _FeedDrive. It uses MassOfCarriage in the mass slot.
        /// </summary>
        public static MechanicalSystemDefinition FeedDrive
        {
            get
            {
                // Unlike the other drives, this list has two angle entries: Angle_FeedDrive in the
                // usual angle slot and AngleCounterWeight right after it. The _FeedDrive mass
                // entries sit after the angles rather than after PayLoad as in the conveyors.
                IList<ParameterDefinition> parameters = new List<ParameterDefinition>
                {
                    ParameterDefinitionConstants.PayLoad,
                    ParameterDefinitionConstants.MassOfCarriage,
                    ParameterDefinitionConstants.CounterWeight,
                    ParameterDefinitionConstants.WeightCompensation,
                    ParameterDefinitionConstants.InertiaWheel,
                    ParameterDefinitionConstants.WheelsNumber,
                    ParameterDefinitionConstants.InertiaLoad,
                    ParameterDefinitionConstants.InertiaMotor,
                    ParameterDefinitionConstants.DiameterDrive,
                    ParameterDefinitionConstants.Angle_FeedDrive,
                    ParameterDefinitionConstants.AngleCounterWeight,
                    ParameterDefinitionConstants.Mass_FeedDrive,
                    ParameterDefinitionConstants.FrictionalMass_FeedDrive,
                    ParameterDefinitionConstants.RatioOfBeltMassContributing_FeedDrive,
                    ParameterDefinitionConstants.FrictionTorque,
                    ParameterDefinitionConstants.AdditionalCounterForce,
                    ParameterDefinitionConstants.Efficiency,
                    ParameterDefinitionConstants.FrictionCoefficientExtended,
                    ParameterDefinitionConstants.DiameterOfWheelShaft,
                    ParameterDefinitionConstants.CoefficientOfBearingFriction,
                    ParameterDefinitionConstants.LeverArmOfRollingResistance,
                    ParameterDefinitionConstants.CoefficientOfTrackGuideFriction
                };

                IList<GearDefinition> gears = new List<GearDefinition>
                {
                    GearDefinitions.Gear1,
                    GearDefinitions.Gear2
                };

                // Builder chain following the linear-drive pattern with FeedDrive ids and the
                // MechanicsXamlImageFeedDrive constant.
                return new MechanicalSystemDefinitionBuilder()
                    .WithName("FeedDrive")
                    .WithModelType(ModelType.LinearModel)
                    .WithDeviceTypeId(Shared.Base.GuidPool.Guids4Plugin.MechanicalSystemDeviceTypeId)
                    .WithSystemNameId("ID_LoadSelector_FeedDrive")
                    .WithMechanicalSystemNameId("ID_LoadSelector_FeedDrive_Mechanics")
                    .WithMotionProfileNameId("ID_LoadSelector_MotionProfile")
                    .WithHeaderTextId("ID_MechanicalModel_FeedDrive_Header")
                    .WithIconId("ID_icon_MechanicalSystem_FeedDrive")
                    .WithDriveOverviewIconId("ID_icon_MechanicalSystem_DriveOverview_FeedDrive")
                    .WithImageId(CommonMechanicalSystemConstants.MechanicsXamlImageFeedDrive)
                    .WithParameters(parameters)
                    .WithGears(gears)
                    .Build();
            }
        }

        /// <summary>
        /// Linear-model drive with 13 parameters. It has no angle entry and none of the extended
        /// friction group, so friction is limited to FrictionTorque. It adds Reeving, uses
        /// MassOfSheave in the mass slot and uses NumberOfWheelsReadOnly where other drives use
        /// WheelsNumber.
        /// </summary>
        public static MechanicalSystemDefinition HoistDrive
        {
            get
            {
                IList<ParameterDefinition> parameters = new List<ParameterDefinition>
                {
                    ParameterDefinitionConstants.PayLoad,
                    ParameterDefinitionConstants.MassOfSheave,
                    ParameterDefinitionConstants.CounterWeight,
                    ParameterDefinitionConstants.WeightCompensation,
                    ParameterDefinitionConstants.InertiaWheel,
                    ParameterDefinitionConstants.NumberOfWheelsReadOnly,
                    ParameterDefinitionConstants.InertiaLoad,
                    ParameterDefinitionConstants.InertiaMotor,
                    ParameterDefinitionConstants.DiameterDrive,
                    ParameterDefinitionConstants.Reeving,
                    ParameterDefinitionConstants.FrictionTorque,
                    ParameterDefinitionConstants.AdditionalCounterForce,
                    ParameterDefinitionConstants.Efficiency
                };

                IList<GearDefinition> gears = new List<GearDefinition>
                {
                    GearDefinitions.Gear1,
                    GearDefinitions.Gear2
                };

                // Builder chain following the linear-drive pattern with HoistDrive ids and the
                // MechanicsXamlImageHoistDrive constant.
                return new MechanicalSystemDefinitionBuilder()
                    .WithName("HoistDrive")
                    .WithModelType(ModelType.LinearModel)
                    .WithDeviceTypeId(Shared.Base.GuidPool.Guids4Plugin.MechanicalSystemDeviceTypeId)
                    .WithSystemNameId("ID_LoadSelector_HoistDrive")
                    .WithMechanicalSystemNameId("ID_LoadSelector_HoistDrive_Mechanics")
                    .WithMotionProfileNameId("ID_LoadSelector_MotionProfile")
                    .WithHeaderTextId("ID_MechanicalModel_HoistDrive_Header")
                    .WithIconId("ID_icon_MechanicalSystem_HoistDrive")
                    .WithDriveOverviewIconId("ID_icon_MechanicalSystem_DriveOverview_HoistDrive")
                    .WithImageId(CommonMechanicalSystemConstants.MechanicsXamlImageHoistDrive)
                    .WithParameters(parameters)
                    .WithGears(gears)
                    .Build();
            }
        }

        /// <summary>
        /// Linear-model drive with 21 parameters. It lists pinion geometry: mass of one pinion,
        /// pinion count, cylinder height, density, number of teeth, module, tooth pitch and
        /// circumference. InertiaWheel, DiameterDrive and FrictionTorque appear as their
        /// _RackAndPinion variants. Like BallScrew, it uses the plain FrictionCoefficient with no
        /// extended friction group.
        /// </summary>
        public static MechanicalSystemDefinition RackAndPinion
        {
            get
            {
                IList<ParameterDefinition> parameters = new List<ParameterDefinition>
                {
                    ParameterDefinitionConstants.PayLoad,
                    ParameterDefinitionConstants.Mass,
                    ParameterDefinitionConstants.CounterWeight,
                    ParameterDefinitionConstants.WeightCompensation,
                    ParameterDefinitionConstants.InertiaWheel_RackAndPinion,
                    ParameterDefinitionConstants.MassOfOnePinion,
                    ParameterDefinitionConstants.NumberOfPinions,
                    ParameterDefinitionConstants.HeightOfThePinionCylinder,
                    ParameterDefinitionConstants.PinionDensity,
                    ParameterDefinitionConstants.InertiaLoad,
                    ParameterDefinitionConstants.InertiaMotor,
                    ParameterDefinitionConstants.DiameterDrive_RackAndPinion,
                    ParameterDefinitionConstants.PinionNumberOfTeeth,
                    ParameterDefinitionConstants.PinionModule,
                    ParameterDefinitionConstants.PinionToothPitch,
                    ParameterDefinitionConstants.PinionCircumference,
                    ParameterDefinitionConstants.Angle,
                    ParameterDefinitionConstants.FrictionTorque_RackAndPinion,
                    ParameterDefinitionConstants.AdditionalCounterForce,
                    ParameterDefinitionConstants.Efficiency,
                    ParameterDefinitionConstants.FrictionCoefficient
                };

                IList<GearDefinition> gears = new List<GearDefinition>
                {
                    GearDefinitions.Gear1,
                    GearDefinitions.Gear2
                };

                // Builder chain following the linear-drive pattern with RackAndPinion ids and the
                // MechanicsXamlImageRackAndPinion constant.
                return new MechanicalSystemDefinitionBuilder()
                    .WithName("RackAndPinion")
                    .WithModelType(ModelType.LinearModel)
                    .WithDeviceTypeId(Shared.Base.GuidPool.Guids4Plugin.MechanicalSystemDeviceTypeId)
                    .WithSystemNameId("ID_LoadSelector_RackAndPinion")
                    .WithMechanicalSystemNameId("ID_LoadSelector_RackAndPinion_Mechanics")
                    .WithMotionProfileNameId("ID_LoadSelector_MotionProfile")
                    .WithHeaderTextId("ID_MechanicalModel_RackAndPinion_Header")
                    .WithIconId("ID_icon_MechanicalSystem_RackAndPinion")
                    .WithDriveOverviewIconId("ID_icon_MechanicalSystem_DriveOverview_RackAndPinion")
                    .WithImageId(CommonMechanicalSystemConstants.MechanicsXamlImageRackAndPinion)
                    .WithParameters(parameters)
                    .WithGears(gears)
                    .Build();
            }
        }

        /// <summary>
        /// Linear-model conveyor with 17 parameters and no mass entry besides PayLoad. It lists
        /// roller inertia and roller count, plus NumberOfChainLoops. EfficiencyOfOneChainLoop and
        /// Efficiency_Conveyor replace the plain Efficiency.
        /// </summary>
        public static MechanicalSystemDefinition RollerConveyor
        {
            get
            {
                // SkidConveyor repeats this list with the plain Mass added after PayLoad and its
                // own DiameterDrive variant. Both use
                // FrictionCoefficientExtended_RollerSkidConveyor, so a change to this list likely
                // belongs in SkidConveyor's as well.
                IList<ParameterDefinition> parameters = new List<ParameterDefinition>
                {
                    ParameterDefinitionConstants.PayLoad,
                    ParameterDefinitionConstants.InertiaRoller,
                    ParameterDefinitionConstants.NumberOfRollers,
                    ParameterDefinitionConstants.InertiaLoad,
                    ParameterDefinitionConstants.InertiaMotor,
                    ParameterDefinitionConstants.DiameterDrive_RollerConveyor,
                    ParameterDefinitionConstants.NumberOfChainLoops,
                    ParameterDefinitionConstants.Angle,
                    ParameterDefinitionConstants.FrictionTorque,
                    ParameterDefinitionConstants.AdditionalCounterForce,
                    ParameterDefinitionConstants.EfficiencyOfOneChainLoop,
                    ParameterDefinitionConstants.Efficiency_Conveyor,
                    ParameterDefinitionConstants.FrictionCoefficientExtended_RollerSkidConveyor,
                    ParameterDefinitionConstants.DiameterOfWheelShaft,
                    ParameterDefinitionConstants.CoefficientOfBearingFriction,
                    ParameterDefinitionConstants.LeverArmOfRollingResistance,
                    ParameterDefinitionConstants.CoefficientOfTrackGuideFriction
                };

                IList<GearDefinition> gears = new List<GearDefinition>
                {
                    GearDefinitions.Gear1,
                    GearDefinitions.Gear2
                };

                // Builder chain following the linear-drive pattern with RollerConveyor ids and the
                // MechanicsXamlImageRollerConveyor constant.
                return new MechanicalSystemDefinitionBuilder()
                    .WithName("RollerConveyor")
                    .WithModelType(ModelType.LinearModel)
                    .WithDeviceTypeId(Shared.Base.GuidPool.Guids4Plugin.MechanicalSystemDeviceTypeId)
                    .WithSystemNameId("ID_LoadSelector_RollerConveyor")
                    .WithMechanicalSystemNameId("ID_LoadSelector_RollerConveyor_Mechanics")
                    .WithMotionProfileNameId("ID_LoadSelector_MotionProfile")
                    .WithHeaderTextId("ID_MechanicalModel_RollerConveyor_Header")
                    .WithIconId("ID_icon_MechanicalSystem_RollerConveyor")
                    .WithDriveOverviewIconId("ID_icon_MechanicalSystem_DriveOverview_RollerConveyor")
                    .WithImageId(CommonMechanicalSystemConstants.MechanicsXamlImageRollerConveyor)
                    .WithParameters(parameters)
                    .WithGears(gears)
                    .Build();
            }
        }

        /// <summary>
        /// Linear-model conveyor with 18 parameters: the RollerConveyor list plus the plain Mass
        /// entry, with DiameterDrive_SkidConveyor in the drive diameter slot.
        /// </summary>
        public static MechanicalSystemDefinition SkidConveyor
        {
            get
            {
                IList<ParameterDefinition> parameters = new List<ParameterDefinition>
                {
                    ParameterDefinitionConstants.PayLoad,
                    ParameterDefinitionConstants.Mass,
                    ParameterDefinitionConstants.InertiaRoller,
                    ParameterDefinitionConstants.NumberOfRollers,
                    ParameterDefinitionConstants.InertiaLoad,
                    ParameterDefinitionConstants.InertiaMotor,
                    ParameterDefinitionConstants.DiameterDrive_SkidConveyor,
                    ParameterDefinitionConstants.NumberOfChainLoops,
                    ParameterDefinitionConstants.Angle,
                    ParameterDefinitionConstants.FrictionTorque,
                    ParameterDefinitionConstants.AdditionalCounterForce,
                    ParameterDefinitionConstants.EfficiencyOfOneChainLoop,
                    ParameterDefinitionConstants.Efficiency_Conveyor,
                    ParameterDefinitionConstants.FrictionCoefficientExtended_RollerSkidConveyor,
                    ParameterDefinitionConstants.DiameterOfWheelShaft,
                    ParameterDefinitionConstants.CoefficientOfBearingFriction,
                    ParameterDefinitionConstants.LeverArmOfRollingResistance,
                    ParameterDefinitionConstants.CoefficientOfTrackGuideFriction
                };

                IList<GearDefinition> gears = new List<GearDefinition>
                {
                    GearDefinitions.Gear1,
                    GearDefinitions.Gear2
                };

                // Builder chain following the linear-drive pattern with SkidConveyor ids and the
                // MechanicsXamlImageSkidConveyor constant.
                return new MechanicalSystemDefinitionBuilder()
                    .WithName("SkidConveyor")
                    .WithModelType(ModelType.LinearModel)
                    .WithDeviceTypeId(Shared.Base.GuidPool.Guids4Plugin.MechanicalSystemDeviceTypeId)
                    .WithSystemNameId("ID_LoadSelector_SkidConveyor")
                    .WithMechanicalSystemNameId("ID_LoadSelector_SkidConveyor_Mechanics")
                    .WithMotionProfileNameId("ID_LoadSelector_MotionProfile")
                    .WithHeaderTextId("ID_MechanicalModel_SkidConveyor_Header")
                    .WithIconId("ID_icon_MechanicalSystem_SkidConveyor")
                    .WithDriveOverviewIconId("ID_icon_MechanicalSystem_DriveOverview_SkidConveyor")
                    .WithImageId(CommonMechanicalSystemConstants.MechanicsXamlImageSkidConveyor)
                    .WithParameters(parameters)
                    .WithGears(gears)
                    .Build();
            }
        }

        #endregion

        #region Axes

        /// <summary>
        /// Rotary-model entry that departs from the drive pattern in several ways. It has its own
        /// SpindleWithLoadPointsDeviceTypeId and only four parameters, using
        /// SpindleMomentOfInertiaRequired rather than BallScrew's SpindleMomentOfInertia. There is
        /// no gear list and no motion profile id.
        /// </summary>
        public static MechanicalSystemDefinition SpindleWithLoadPoints
        {
            get
            {
                IList<ParameterDefinition> parameters = new List<ParameterDefinition>
                {
                    ParameterDefinitionConstants.SpindleMomentOfInertiaRequired,
                    ParameterDefinitionConstants.ToolOrPieceMomentOfInertia,
                    ParameterDefinitionConstants.InertiaLoad,
                    ParameterDefinitionConstants.InertiaMotor
                };

                // The system name, mechanics and header ids carry a Sizer_ prefix; the icon and
                // drive overview icon ids do not. WithMotionProfileNameId and WithGears are not
                // called, so whatever the builder holds by default for those applies here.
                return new MechanicalSystemDefinitionBuilder()
                    .WithName("SpindleWithLoadPoints")
                    .WithModelType(ModelType.RotaryModel)
                    .WithDeviceTypeId(Shared.Base.GuidPool.Guids4Plugin.SpindleWithLoadPointsDeviceTypeId)
                    .WithSystemNameId("Sizer_ID_LoadSelector_SpindleWithLoadPoints")
                    .WithMechanicalSystemNameId("Sizer_ID_LoadSelector_SpindleWithLoadPoints_Mechanics")
                    .WithHeaderTextId("Sizer_ID_MechanicalModel_SpindleWithLoadPoints_Header")
                    .WithIconId("ID_icon_MechanicalSystem_SpindleWithLoadPoints")
                    .WithDriveOverviewIconId("ID_icon_MechanicalSystem_DriveOverview_SpindleWithLoadPoints")
                    .WithImageId(CommonMechanicalSystemConstants.MechanicsXamlImageSpindleWithLoadPoints)
                    .WithParameters(parameters)
                    .Build();
            }
        }

        /// <summary>
        /// The travelling trolley sits in the Axes region but uses ModelType.LinearModel and the shared
        /// device type.
        /// </summary>
        public static MechanicalSystemDefinition TravellingTrolley
        {
            get
            {
                // List of 18 parameters with neither FrictionTorque nor CounterWeight. It adds
                // MassOfTheMotor and InertiaOneWheel, and uses NumberOfWheels rather than
                // WheelsNumber. Its friction group starts with
                // FrictionCoefficientExtendedForOneWheel and is followed by
                // StaticCoefficientOfFriction and AntiSlipAccelerationLimit, which appear in no
                // other list.
                IList<ParameterDefinition> parameters = new List<ParameterDefinition>
                {
                    ParameterDefinitionConstants.PayLoad,
                    ParameterDefinitionConstants.Mass_TravellingTrolley,
                    ParameterDefinitionConstants.MassOfTheMotor,
                    ParameterDefinitionConstants.InertiaOneWheel,
                    ParameterDefinitionConstants.InertiaLoad,
                    ParameterDefinitionConstants.InertiaMotor,
                    ParameterDefinitionConstants.DiameterDrive_TravellingTrolley,
                    ParameterDefinitionConstants.Angle,
                    ParameterDefinitionConstants.NumberOfWheels,
                    ParameterDefinitionConstants.AdditionalCounterForce,
                    ParameterDefinitionConstants.Efficiency,
                    ParameterDefinitionConstants.FrictionCoefficientExtendedForOneWheel,
                    ParameterDefinitionConstants.DiameterOfWheelShaft,
                    ParameterDefinitionConstants.CoefficientOfBearingFriction,
                    ParameterDefinitionConstants.LeverArmOfRollingResistance,
                    ParameterDefinitionConstants.CoefficientOfTrackGuideFriction,
                    ParameterDefinitionConstants.StaticCoefficientOfFriction,
                    ParameterDefinitionConstants.AntiSlipAccelerationLimit
                };

                IList<GearDefinition> gears = new List<GearDefinition>
                {
                    GearDefinitions.Gear1,
                    GearDefinitions.Gear2
                };

                // Builder chain following the linear-drive pattern with TravellingTrolley ids and
                // the MechanicsXamlImageTravellingTrolley constant.
                return new MechanicalSystemDefinitionBuilder()
                    .WithName("TravellingTrolley")
                    .WithModelType(ModelType.LinearModel)
                    .WithDeviceTypeId(Shared.Base.GuidPool.Guids4Plugin.MechanicalSystemDeviceTypeId)
                    .WithSystemNameId("ID_LoadSelector_TravellingTrolley")
                    .WithMechanicalSystemNameId("ID_LoadSelector_TravellingTrolley_Mechanics")
                    .WithMotionProfileNameId("ID_LoadSelector_MotionProfile")
                    .WithHeaderTextId("ID_MechanicalModel_TravellingTrolley_Header")
                    .WithIconId("ID_icon_MechanicalSystem_TravellingTrolley")
                    .WithDriveOverviewIconId("ID_icon_MechanicalSystem_DriveOverview_TravellingTrolley")
                    .WithImageId(CommonMechanicalSystemConstants.MechanicsXamlImageTravellingTrolley)
                    .WithParameters(parameters)
                    .WithGears(gears)
                    .Build();
            }
        }

        /// <summary>
        /// Rotary-model entry that still uses the shared MechanicalSystemDeviceTypeId, the
        /// Gear1/Gear2 pair and the motion profile id. Its 10 parameters have no PayLoad. They
        /// describe the load by centre-of-mass polar distance and angle, total mass, total inertia,
        /// starting angular position and RotaryTableTilting.
        /// </summary>
        public static MechanicalSystemDefinition RotaryTable
        {
            get
            {
                IList<ParameterDefinition> parameters = new List<ParameterDefinition>
                {
                    ParameterDefinitionConstants.CenterOfMassPolarDistance,
                    ParameterDefinitionConstants.CenterOfMassPolarAngle,
                    ParameterDefinitionConstants.TotalMass,
                    ParameterDefinitionConstants.TotalInertia,
                    ParameterDefinitionConstants.InertiaLoad,
                    ParameterDefinitionConstants.InertiaMotor,
                    ParameterDefinitionConstants.StartingAngularPosition,
                    ParameterDefinitionConstants.RotaryTableTilting,
                    ParameterDefinitionConstants.FrictionTorque,
                    ParameterDefinitionConstants.Efficiency
                };

                IList<GearDefinition> gears = new List<GearDefinition>
                {
                    GearDefinitions.Gear1,
                    GearDefinitions.Gear2
                };

                // This is the only chain that calls WithObjectsEditorGroupName, here with
                // ID_RotatingMasses. The image is the MechanicsXamlImageRotaryTableTilted
                // constant; no other rotary table image is chosen here, even though
                // RotaryTableTilting is a parameter.
                return new MechanicalSystemDefinitionBuilder()
                    .WithName("RotaryTable")
                    .WithModelType(ModelType.RotaryModel)
                    .WithDeviceTypeId(Shared.Base.GuidPool.Guids4Plugin.MechanicalSystemDeviceTypeId)
                    .WithObjectsEditorGroupName("ID_RotatingMasses")
                    .WithSystemNameId("ID_LoadSelector_RotaryTable")
                    .WithMechanicalSystemNameId("ID_LoadSelector_RotaryTable_Mechanics")
                    .WithMotionProfileNameId("ID_LoadSelector_MotionProfile")
                    .WithHeaderTextId("ID_MechanicalModel_RotaryTable_Header")
                    .WithIconId("ID_icon_MechanicalSystem_RotaryTable")
                    .WithDriveOverviewIconId("ID_icon_MechanicalSystem_DriveOverview_RotaryTable")
                    .WithImageId(CommonMechanicalSystemConstants.MechanicsXamlImageRotaryTableTilted)
                    .WithParameters(parameters)
                    .WithGears(gears)
                    .Build();
            }
        }

        #endregion

        #region External Loads

        /// <summary>
        /// External-load entries use ModelType.Undefined, and each has its own device type id.
        /// Their names contain spaces ("Load cycle") unlike the single-word names above. Of the
        /// text ids they set only the system name and icon ids: no mechanics, header, overview
        /// icon, image or motion profile.
        /// </summary>
        public static MechanicalSystemDefinition LoadCycle
        {
            get
            {
                // InertiaMotor_Load is the only parameter, shared by LoadCycle, LoadCycleImport
                // and ConstantLoad, and it is distinct from the InertiaMotor used by the
                // mechanical systems.
                IList<ParameterDefinition> parameters = new List<ParameterDefinition>
                {
                    ParameterDefinitionConstants.InertiaMotor_Load
                };

                IList<GearDefinition> gears = new List<GearDefinition>
                {
                    GearDefinitions.Gear1,
                    GearDefinitions.Gear2
                };

                return new MechanicalSystemDefinitionBuilder()
                    .WithName("Load cycle")
                    .WithModelType(ModelType.Undefined)
                    .WithDeviceTypeId(Shared.Base.GuidPool.Guids4Plugin.LoadCycleDeviceTypeId)
                    .WithSystemNameId("ID_LoadSelector_LoadCycle")
                    .WithIconId("ID_icon_MechanicalSystem_LoadCycle")
                    .WithParameters(parameters)
                    .WithGears(gears)
                    .Build();
            }
        }

        /// <summary>
        /// Same shape as LoadCycle, with LoadCycleImportDeviceTypeId. The icon id uses
        /// ImportedLoadCycle, which does not follow the ID_icon_MechanicalSystem_&lt;Name&gt;
        /// pattern, so it cannot be derived from the system name id.
        /// </summary>
        public static MechanicalSystemDefinition LoadCycleImport
        {
            get
            {
                IList<ParameterDefinition> parameters = new List<ParameterDefinition>
                {
                    ParameterDefinitionConstants.InertiaMotor_Load
                };

                IList<GearDefinition> gears = new List<GearDefinition>
                {
                    GearDefinitions.Gear1,
                    GearDefinitions.Gear2
                };

                return new MechanicalSystemDefinitionBuilder()
                    .WithName("Load cycle import")
                    .WithModelType(ModelType.Undefined)
                    .WithDeviceTypeId(Shared.Base.GuidPool.Guids4Plugin.LoadCycleImportDeviceTypeId)
                    .WithSystemNameId("ID_LoadSelector_LoadCycleImport")
                    .WithIconId("ID_icon_MechanicalSystem_ImportedLoadCycle")
                    .WithParameters(parameters)
                    .WithGears(gears)
                    .Build();
            }
        }

        /// <summary>
        /// Same shape as LoadCycle, differing only in name, ConstantLoadDeviceTypeId, system name
        /// id and icon id. It also gets the Gear1/Gear2 pair and the single InertiaMotor_Load
        /// parameter.
        /// </summary>
        public static MechanicalSystemDefinition ConstantLoad
        {
            get
            {
                IList<ParameterDefinition> parameters = new List<ParameterDefinition>
                {
                    ParameterDefinitionConstants.InertiaMotor_Load
                };

                IList<GearDefinition> gears = new List<GearDefinition>
                {
                    GearDefinitions.Gear1,
                    GearDefinitions.Gear2
                };

                return new MechanicalSystemDefinitionBuilder()
                    .WithName("Constant load")
                    .WithModelType(ModelType.Undefined)
                    .WithDeviceTypeId(Shared.Base.GuidPool.Guids4Plugin.ConstantLoadDeviceTypeId)
                    .WithSystemNameId("ID_LoadSelector_ConstantLoad")
                    .WithIconId("ID_icon_MechanicalSystem_ConstantLoad")
                    .WithParameters(parameters)
                    .WithGears(gears)
                    .Build();
            }
        }

        /// <summary>
        /// The only getter that builds neither list. It calls neither WithParameters nor WithGears,
        /// so the definition carries whatever the builder holds by default for both, together with
        /// its own LoadCharacteristicDeviceTypeId.
        /// </summary>
        public static MechanicalSystemDefinition LoadCharacteristic
        {
            get
            {
                return new MechanicalSystemDefinitionBuilder()
                    .WithName("Load characteristic")
                    .WithModelType(ModelType.Undefined)
                    .WithDeviceTypeId(Shared.Base.GuidPool.Guids4Plugin.LoadCharacteristicDeviceTypeId)
                    .WithSystemNameId("ID_LoadSelector_LoadCharacteristic")
                    .WithIconId("ID_icon_MechanicalSystem_LoadCharacteristic")
                    .Build();
            }
        }

        #endregion

        #region Rematch DM

        public static MechanicalSystemDefinition LinearFeeder
        {
            get
            {
                // List of 8 parameters with no inertia, diameter or efficiency entries.
                // MassWithoutMotorMass takes the mass slot and FrictionForce takes the place the
                // drives give to FrictionTorque. CounterWeight, WeightCompensation, Angle and the
                // plain FrictionCoefficient are kept.
                IList<ParameterDefinition> parameters = new List<ParameterDefinition>
                {
                    ParameterDefinitionConstants.PayLoad,
                    ParameterDefinitionConstants.MassWithoutMotorMass,
                    ParameterDefinitionConstants.CounterWeight,
                    ParameterDefinitionConstants.WeightCompensation,
                    ParameterDefinitionConstants.Angle,
                    ParameterDefinitionConstants.FrictionForce,
                    ParameterDefinitionConstants.AdditionalCounterForce,
                    ParameterDefinitionConstants.FrictionCoefficient
                };

                // An empty gear list is passed to WithGears. SpindleWithLoadPoints and
                // LoadCharacteristic instead skip WithGears entirely. This code does not show the
                // two forms behaving the same, so check the builder before switching from one to
                // the other.
                IList<GearDefinition> gears = new List<GearDefinition>();

                // This is the only entry built with ModelType.LinearDrivenModel. It still uses the shared
                // MechanicalSystemDeviceTypeId and the usual mechanics, header, overview and image
                // ids, like the linear drives.
                return new MechanicalSystemDefinitionBuilder()
                    .WithName("LinearFeeder")
                    .WithModelType(ModelType.LinearDrivenModel)
                    .WithDeviceTypeId(Shared.Base.GuidPool.Guids4Plugin.MechanicalSystemDeviceTypeId)
                    .WithSystemNameId("ID_LoadSelector_LinearFeeder")
                    .WithMechanicalSystemNameId("ID_LoadSelector_LinearFeeder_Mechanics")
                    .WithMotionProfileNameId("ID_LoadSelector_MotionProfile")
                    .WithHeaderTextId("ID_MechanicalModel_LinearFeeder_Header")
                    .WithIconId("ID_icon_MechanicalSystem_LinearFeeder")
                    .WithDriveOverviewIconId("ID_icon_MechanicalSystem_DriveOverview_LinearFeeder")
                    .WithImageId(CommonMechanicalSystemConstants.MechanicsXamlImageLinearFeeder)
                    .WithParameters(parameters)
                    .WithGears(gears)
                    .Build();
            }
        }

        #endregion
    }
}
