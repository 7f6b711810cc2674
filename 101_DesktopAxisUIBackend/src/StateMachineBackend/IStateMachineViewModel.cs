/*
 * Declares the tile view models that a state-machine UI shows, in three groups for installation,
 * motor drive technology and gearbox coupling, plus a flag for whether a tile change may be fired.
 * The group properties are default interface implementations built on the single-tile getters, so
 * an implementer supplies only the tiles and the flag. Each group is yielded lazily and reads the
 * getters anew on each enumeration, and AllTiles chains the three groups in a fixed order.
 */
using Desktop.Common.UI.Mvvm;

namespace Desktop.Axis.UI.Backend.StateMachineBackend
{
    public interface IStateMachineViewModel
    {
        #region properties

        /// <summary>
        /// Settable flag; nothing in this interface reads it.
        /// </summary>
        public bool TileChangeCanBeFired { get; set; }

        #endregion properties

        // Tiles install Motor
        public TileStateViewModel SingleAxis { get; }
        public TileStateViewModel SingleCabinet { get; }
        public TileStateViewModel SingleMotorMounted { get; }
        public TileStateViewModel SingleWallMounted { get; }
        public TileStateViewModel SingleWallMountedSystem { get; }
        public TileStateViewModel SingleWallMountedDistributed { get; }
        public TileStateViewModel CoupledSingleAxis { get; }
        public TileStateViewModel MultiAxis { get; }
        public TileStateViewModel MultiAlm { get; }
        public TileStateViewModel MultiBlm { get; }
        public TileStateViewModel MultiSlm { get; }
        /// <summary>
        /// Yield order sets the enumeration order and differs from the declaration order here: the
        /// distributed wall-mounted tile comes before the system one.
        /// </summary>
        public IEnumerable<TileStateViewModel> InstallTiles
        {
            get
            {
                yield return SingleAxis;
                yield return SingleCabinet;
                yield return SingleMotorMounted;
                yield return SingleWallMounted;
                yield return SingleWallMountedDistributed;
                yield return SingleWallMountedSystem;
                yield return CoupledSingleAxis;
                yield return MultiAxis;
                yield return MultiAlm;
                yield return MultiBlm;
                yield return MultiSlm;
            }
        }
        // Tiles Motor DriveTechnology
        public TileStateViewModel MotorThreePhase { get; }
        public TileStateViewModel MotorMainsAtConverter { get; }
        public TileStateViewModel MotorConverterDuty { get; }
        public TileStateViewModel MotorServo { get; }
        public TileStateViewModel MotorSpindle { get; }
        public TileStateViewModel MotorSpindleCompact { get; }
        public TileStateViewModel MotorSpindleBuiltin { get; }
        public TileStateViewModel MotorTorque { get; }
        public TileStateViewModel MotorTorqueComplete { get; }
        public TileStateViewModel MotorTorqueBuiltin { get; }
        public TileStateViewModel MotorLinear { get; }
        public TileStateViewModel MotorAlien { get; }
        /// <summary>
        /// Likewise, the built-in spindle tile is yielded before the compact one.
        /// </summary>
        public IEnumerable<TileStateViewModel> MotorTiles
        {
            get
            {
                yield return MotorThreePhase;
                yield return MotorMainsAtConverter;
                yield return MotorConverterDuty;
                yield return MotorServo;
                yield return MotorSpindle;
                yield return MotorSpindleBuiltin;
                yield return MotorSpindleCompact;
                yield return MotorTorque;
                yield return MotorTorqueComplete;
                yield return MotorTorqueBuiltin;
                yield return MotorLinear;
                yield return MotorAlien;
            }
        }
        // Tiles Gearbox Coupling
        public TileStateViewModel GearboxNo { get; }
        public TileStateViewModel GearboxStandard { get; }
        public TileStateViewModel GearboxStandardDirect { get; }
        public TileStateViewModel GearboxStandardAdapter { get; }
        public TileStateViewModel GearboxPlanetary { get; }

        /// <summary>
        /// Five gearbox tiles, starting with the no-gearbox option.
        /// </summary>
        public IEnumerable<TileStateViewModel> GearboxTiles
        {
            get
            {
                yield return GearboxNo;
                yield return GearboxStandard;
                yield return GearboxStandardDirect;
                yield return GearboxStandardAdapter;
                yield return GearboxPlanetary;
            }
        }

        public IEnumerable<TileStateViewModel> AllTiles
        {
            get
            {
                // Concat is lazy, so AllTiles reflects the tile instances current at enumeration;
                // 11 install, 12 motor and 5 gearbox tiles give 28 items, null tiles included.
                return this.InstallTiles.Concat(this.MotorTiles).Concat(this.GearboxTiles);
            }
        }
    }
}
