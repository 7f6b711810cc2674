/*
 * Reads circuit-breaker properties for the Pmd3VA product group from the product master data,
 * looked up by mlfb, and holds fixed catalogue tables of breaking capacities and rated currents.
 * Each per-device getter hands a base-class helper the ProductGroup set by the constructor, the
 * mlfb and one PmdName key. The enum getters start from None and return None when the lookup
 * reports failure. GetTripUnitClass sorts a trip unit by its numeric value, and IsThermal builds
 * on that class. The breaking-capacity getters map a voltage onto a voltage band and return one of
 * the static tables, and ToString joins several lookups into one debug line.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    /// <summary>
    /// Circuit breaker devices
    /// </summary>
    public class DeviceData3VA : BaseDeviceData
    {

        #region Constructor

        /// <summary>
        /// Fixes the product group that every lookup in this class passes as ProductGroup.
        /// </summary>
        public DeviceData3VA() : base(PmdProductGroup.Pmd3VA)
        {
        }
        #endregion        

        #region Standard methods

        ///<inheritdoc/>
        public int GetVoltageAC(string mlfb)
        {
            return GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.VoltageAC);
        }

        ///<inheritdoc/>
        public double GetOverloadCurrentMin(string mlfb)
        {
            return GetNamedDoubleFromPmd(ProductGroup, mlfb, PmdName.OverloadCurrentMin);
        }

        ///<inheritdoc/>
        public double GetOverloadCurrentMax(string mlfb)
        {
            return GetNamedDoubleFromPmd(ProductGroup, mlfb, PmdName.OverloadCurrentMax);
        }

        /// <summary>
        /// Tripping class from tripUnit
        /// </summary>        
        public TripUnitClass3VA GetTripUnitClass(TripUnit3VA tripUnit)
        {
            // The result stays None only when neither branch matches, which can happen only for
            // TripUnit3VA.None when its ToInt value is below 100.
            TripUnitClass3VA tripUnitClass = TripUnitClass3VA.None;
            // Trip unit values below 100 count as thermal and values from 100 up as electronic.
            // Undetected is excluded from the thermal branch but still falls through to the
            // magnetic test, so it is classed by its numeric value.
            if (tripUnit != TripUnit3VA.None &&
                tripUnit.ToInt() < 100)
            {
                tripUnitClass = TripUnitClass3VA.Thermal;
            }
            else if (tripUnit.ToInt() >= 100)
            {
                tripUnitClass = TripUnitClass3VA.Electronic;
            }

            return tripUnitClass;
        }

        /// <summary>
        /// Tripping unit
        /// Thermal, magnetic,...
        /// </summary>        
        public TripUnit3VA GetTripUnit(string mlfb)
        {
            TripUnit3VA tripUnit = TripUnit3VA.None;
            // If the lookup reports failure, the result is set back to None, so callers see None
            // whatever the helper left in the ref variable. The other enum getters below follow
            // the same pattern.
            if (!GetNamedEnumFromPmd(ProductGroup, mlfb, PmdName.TripUnit, ref tripUnit))
            {
                tripUnit = TripUnit3VA.None;
            }

            return tripUnit;
        }

        public bool IsThermal(TripUnit3VA tripUnit)
        {
            bool isThermal;
            // A None class reaches the default branch and throws NotSupportedException. Passing
            // the None that GetTripUnit returns on a failed lookup therefore throws unless None's
            // ToInt value is 100 or more.
            switch (GetTripUnitClass(tripUnit))
            {
                case TripUnitClass3VA.Thermal:
                    isThermal = true;
                    break;
                case TripUnitClass3VA.Electronic:
                    isThermal = false;
                    break;
                default:
                    throw new NotSupportedException("SelectMainSwitch3VA: unknown trip unit class");
            }
            return isThermal;
        }

        /// <summary>
        /// Application        
        /// </summary>
        public Application3VA GetApplication(string mlfb)
        {
            Application3VA application = Application3VA.None;
            // Failed lookups give Application3VA.None, as in GetTripUnit.
            if (!GetNamedEnumFromPmd(ProductGroup, mlfb, PmdName.Application, ref application))
            {
                application = Application3VA.None;
            }

            return application;
        }

        /// <summary>
        /// Mounting type
        /// </summary>            
        public MountingType3VA GetMountingType(string mlfb)
        {
            MountingType3VA mountingType = MountingType3VA.None;
            // Failed lookups give MountingType3VA.None.
            if (!GetNamedEnumFromPmd(ProductGroup, mlfb, PmdName.MountingType, ref mountingType))
            {
                mountingType = MountingType3VA.None;
            }

            return mountingType;
        }

        /// <summary>
        /// Design of handle      
        /// </summary>                               
        public DesignOfHandle3VA GetDesignOfHandle(string mlfb)
        {
            DesignOfHandle3VA designOfHandle = DesignOfHandle3VA.None;
            if (!GetNamedEnumFromPmd(ProductGroup, mlfb, PmdName.DesignOfHandle, ref designOfHandle))
            {
                designOfHandle = DesignOfHandle3VA.None;
            }

            return designOfHandle;
        }

        /// <summary>
        /// Trip unit function
        /// </summary>     
        public TripUnitFunction3VA GetTripUnitFunction(string mlfb)
        {
            TripUnitFunction3VA tripUnitFunction = TripUnitFunction3VA.None;
            if (!GetNamedEnumFromPmd(ProductGroup, mlfb, PmdName.TripUnitFunction, ref tripUnitFunction))
            {
                tripUnitFunction = TripUnitFunction3VA.None;
            }

            return tripUnitFunction;
        }

        /// <summary>
        /// Neutral conductor protection        
        /// </summary>      
        public NConductorProtection3VA GetNConductorProtection(string mlfb)
        {
            NConductorProtection3VA nConductorProtection = NConductorProtection3VA.None;
            if (!GetNamedEnumFromPmd(ProductGroup, mlfb, PmdName.NConductorProtection, ref nConductorProtection))
            {
                nConductorProtection = NConductorProtection3VA.None;
            }

            return nConductorProtection;
        }

        /// <summary>
        /// Whether the device is 100 % rated       
        /// </summary>              
        public bool IsHundertPercentRated(string mlfb)
        {
            return GetNamedBoolFromPmd(ProductGroup, mlfb, PmdName.HundertPercentRated);
        }

        /// <summary>
        /// Available breaking capacities acc. to IEC for main switch of group 1       
        /// </summary> 
        public static IList<int> AvailableBreakingCapacitiesAt240VMainSwitch3VA1 { get; } = new int[] { 25000, 36000, 55000, 85000, 100000, 200000 };
        /// <summary>
        /// Each table lists its values in ascending order. The IEC getters below choose a table by
        /// voltage band, so this 415 V row serves voltages from 241 to 415.
        /// </summary>
        public static IList<int> AvailableBreakingCapacitiesAt415VMainSwitch3VA1 { get; } = new int[] { 16000, 25000, 36000, 55000, 70000, 110000 };
        public static IList<int> AvailableBreakingCapacitiesAt440VMainSwitch3VA1 { get; } = new int[] { 8000, 16000, 25000, 36000, 55000, 70000, 110000 };
        public static IList<int> AvailableBreakingCapacitiesAt500VMainSwitch3VA1 { get; } = new int[] { 5000, 7000, 10000, 25000, 36000, 55000, 70000 };
        public static IList<int> AvailableBreakingCapacitiesAt690VMainSwitch3VA1 { get; } = new int[] { 5000, 7000, 10000, 25000, 35000 };

        /// <summary>
        /// Available breaking capacities acc. to IEC for main switch of group 2    
        /// </summary> 
        public static IList<int> AvailableBreakingCapacitiesAt240VMainSwitch3VA2 { get; } = new int[] { 55000, 85000, 110000, 150000, 200000 };
        public static IList<int> AvailableBreakingCapacitiesAt415VMainSwitch3VA2 { get; } = new int[] { 36000, 55000, 85000, 110000, 150000, 200000 };
        public static IList<int> AvailableBreakingCapacitiesAt440VMainSwitch3VA2 { get; } = new int[] { 36000, 55000, 85000, 110000, 150000 };
        public static IList<int> AvailableBreakingCapacitiesAt500VMainSwitch3VA2 { get; } = new int[] { 25000, 36000, 55000, 85000, 100000 };
        public static IList<int> AvailableBreakingCapacitiesAt690VMainSwitch3VA2 { get; } = new int[] { 2000, 2500, 3000, 5000, 6000, 10000, 20000, 25000, 35000, 85000 };

        /// <summary>
        /// Available breaking capacities for main switch for UL group 1 for given voltage
        /// </summary>
        public static IList<int> AvailableBreakingCapacitiesAt240VMainSwitch3VA5 { get; } = new int[] { 65000, 85000, 100000, 150000, 200000 };
        /// <summary>
        /// The UL tables use only three bands, with upper bounds of 240, 480 and 600. This row
        /// serves voltages from 241 to 480.
        /// </summary>
        public static IList<int> AvailableBreakingCapacitiesAt480VMainSwitch3VA5 { get; } = new int[] { 25000, 35000, 65000, 100000 };
        public static IList<int> AvailableBreakingCapacitiesAt600VMainSwitch3VA5 { get; } = new int[] { 14000, 18000, 25000, 35000, 50000 };

        /// <summary>
        /// Available breaking capacities for main switch for UL group 2 for given voltage
        /// </summary>
        public static IList<int> AvailableBreakingCapacitiesAt240VMainSwitch3VA6 { get; } = new int[] { 100000, 150000, 200000 };
        public static IList<int> AvailableBreakingCapacitiesAt480VMainSwitch3VA6 { get; } = new int[] { 35000, 65000, 100000, 150000 };
        public static IList<int> AvailableBreakingCapacitiesAt600VMainSwitch3VA6 { get; } = new int[] { 18000, 22000, 25000, 35000, 50000 };

        /// <summary>
        /// Available breaking capacities for main switch
        /// Dependent on voltage
        /// </summary>
        public IList<int> GetAvailableIecBreakingCapacity3VA1(int voltage)
        {
            // This fresh empty list is returned only when the voltage is above 690, so callers get
            // no capacities rather than null. For example, 400 V falls into the 415 band and
            // returns {16000, 25000, 36000, 55000, 70000, 110000}, 700 V returns the empty list,
            // and zero or negative voltages land in the 240 band.
            IList<int> availableBreakingCapacitiesList = new List<int>();
            if (voltage <= 240)
            {
                // The shared static array itself is returned, not a copy. Setting an element
                // changes the table for every caller, and Add or Remove throw
                // NotSupportedException because arrays have a fixed size.
                availableBreakingCapacitiesList = AvailableBreakingCapacitiesAt240VMainSwitch3VA1;
            }
            else if (voltage <= 415)
            {
                availableBreakingCapacitiesList = AvailableBreakingCapacitiesAt415VMainSwitch3VA1;
            }
            else if (voltage <= 440)
            {
                availableBreakingCapacitiesList = AvailableBreakingCapacitiesAt440VMainSwitch3VA1;
            }
            else if (voltage <= 500)
            {
                availableBreakingCapacitiesList = AvailableBreakingCapacitiesAt500VMainSwitch3VA1;
            }
            else if (voltage <= 690)
            {
                availableBreakingCapacitiesList = AvailableBreakingCapacitiesAt690VMainSwitch3VA1;
            }

            return availableBreakingCapacitiesList;
        }

        /// <summary>
        /// Available breaking capacities for main switch
        /// Dependent on voltage
        /// </summary>
        public IList<int> GetAvailableIecBreakingCapacity3VA2(int voltage)
        {
            // Uses the same banding as GetAvailableIecBreakingCapacity3VA1 over the group 2
            // tables. For example, 440 V returns {36000, 55000, 85000, 110000, 150000} and 691 V
            // returns an empty list.
            IList<int> availableBreakingCapacitiesList = new List<int>();
            if (voltage <= 240)
            {
                availableBreakingCapacitiesList = AvailableBreakingCapacitiesAt240VMainSwitch3VA2;
            }
            else if (voltage <= 415)
            {
                availableBreakingCapacitiesList = AvailableBreakingCapacitiesAt415VMainSwitch3VA2;
            }
            else if (voltage <= 440)
            {
                availableBreakingCapacitiesList = AvailableBreakingCapacitiesAt440VMainSwitch3VA2;
            }
            else if (voltage <= 500)
            {
                availableBreakingCapacitiesList = AvailableBreakingCapacitiesAt500VMainSwitch3VA2;
            }
            else if (voltage <= 690)
            {
                availableBreakingCapacitiesList = AvailableBreakingCapacitiesAt690VMainSwitch3VA2;
            }

            return availableBreakingCapacitiesList;
        }

        /// <summary>
        /// Available breaking capacities for main switch
        /// Dependent on voltage
        /// </summary>
        public IList<int> GetAvailableUlBreakingCapacity3VA5(int voltage)
        {
            // For example, 277 V picks the 480 V table, 500 V picks the 600 V table, and any
            // voltage above 600 gets the empty list.
            IList<int> availableBreakingCapacitiesList = new List<int>();
            if (voltage <= 240)
            {
                availableBreakingCapacitiesList = AvailableBreakingCapacitiesAt240VMainSwitch3VA5;
            }
            else if (voltage <= 480)
            {
                availableBreakingCapacitiesList = AvailableBreakingCapacitiesAt480VMainSwitch3VA5;
            }
            else if (voltage <= 600)
            {
                availableBreakingCapacitiesList = AvailableBreakingCapacitiesAt600VMainSwitch3VA5;
            }

            return availableBreakingCapacitiesList;
        }

        /// <summary>
        /// Available breaking capacities for main switch
        /// Dependent on voltage
        /// </summary>
        public IList<int> GetAvailableUlBreakingCapacity3VA6(int voltage)
        {
            // Uses the same bands as GetAvailableUlBreakingCapacity3VA5 over the group 2 UL
            // tables. For example, 480 V returns {35000, 65000, 100000, 150000}.
            IList<int> availableBreakingCapacitiesList = new List<int>();
            if (voltage <= 240)
            {
                availableBreakingCapacitiesList = AvailableBreakingCapacitiesAt240VMainSwitch3VA6;
            }
            else if (voltage <= 480)
            {
                availableBreakingCapacitiesList = AvailableBreakingCapacitiesAt480VMainSwitch3VA6;
            }
            else if (voltage <= 600)
            {
                availableBreakingCapacitiesList = AvailableBreakingCapacitiesAt600VMainSwitch3VA6;
            }

            return availableBreakingCapacitiesList;
        }

        /// <summary>
        /// The type of connection terminal for the main circuit       
        /// </summary>
        public ConnectionTypeMainCircuit3VA GetConnectionTypeMainCircuit(string mlfb)
        {
            ConnectionTypeMainCircuit3VA conNetTypMainCircuit = ConnectionTypeMainCircuit3VA.None;
            // Failed lookups give ConnectionTypeMainCircuit3VA.None.
            if (!GetNamedEnumFromPmd(ProductGroup, mlfb, PmdName.ConnectionTypeMainCircuit, ref conNetTypMainCircuit))
            {
                conNetTypMainCircuit = ConnectionTypeMainCircuit3VA.None;
            }

            return conNetTypMainCircuit;
        }

        /// <summary>
        /// Frame size        
        /// </summary>         
        public int GetFrameSize(string mlfb)
        {
            return GetNamedIntFromPmd(ProductGroup, mlfb, PmdName.FrameSize);
        }

        /// <summary>
        /// Whether the device has a display
        /// </summary>         
        public bool GetWithDisplay(string mlfb)
        {
            return GetNamedBoolFromPmd(ProductGroup, mlfb, PmdName.WithDisplay);
        }

        /// <summary>
        /// Whether the device has communication
        /// </summary>         
        public bool GetWithCommunication(string mlfb)
        {
            return GetNamedBoolFromPmd(ProductGroup, mlfb, PmdName.WithCommunication);
        }

        /// <summary>
        /// Whether the device has metering
        /// </summary>         
        public bool GetWithMetering(string mlfb)
        {
            return GetNamedBoolFromPmd(ProductGroup, mlfb, PmdName.WithMetering);
        }
        #endregion


        #region Additional standard methods

        /// <summary>
        /// The rated-current tables are in ascending order. Each main-switch list is a subset of
        /// its matching All list: All3VA1 adds 1, 2, 4, 8 and 12.5 below 16, and All3VA2 adds 50.
        /// </summary>
        public static IList<double> AvailableRatedCurrentsMainSwitch3VA1 { get; } = new double[] { 16, 20, 25, 32, 40, 50, 63, 80, 100, 125, 160, 200, 250, 320, 400, 500, 630, 800, 1000 };
        public static IList<double> AvailableRatedCurrentsMainSwitch3VA2 { get; } = new double[] { 25, 40, 63, 100, 160, 250, 400, 500, 630, 800, 1000 };
        public static IList<double> AvailableRatedCurrentsMainSwitch3VA5 { get; } = new double[] { 15, 20, 25, 30, 35, 40, 45, 50, 60, 70, 80, 90, 100, 110, 125, 150, 175, 200, 225, 250, 300, 350, 400, 450, 500, 600, 700, 800 };
        public static IList<double> AvailableRatedCurrentsMainSwitch3VA6 { get; } = new double[] { 40, 100, 150, 250, 400, 600, 800, 1000 };

        public static IList<double> AvailableRatedCurrentsAll3VA1 { get; } = new double[] { 1, 2, 4, 8, 12.5, 16, 20, 25, 32, 40, 50, 63, 80, 100, 125, 160, 200, 250, 320, 400, 500, 630, 800, 1000 };
        public static IList<double> AvailableRatedCurrentsAll3VA2 { get; } = new double[] { 25, 40, 50, 63, 100, 160, 250, 400, 500, 630, 800, 1000 };

        /// <summary>
        /// This is an overload, not an override of object.ToString. The voltage and poles arguments
        /// feed only the IEC breaking-capacity lookup, and the temperature and flag feed only the
        /// rated-current lookup. Each field is a separate lookup for the same mlfb.
        /// </summary>
        public string ToString(string mlfb, int voltage, Poles poles, int temperature, bool useTemperatureDependendCurrent)
        {
            return "Debug 3VA: "
                + mlfb
                + ", In=" + GetRatedCurrent(mlfb, temperature, useTemperatureDependendCurrent)
                + ", Poles=" + GetNumberOfPoles(mlfb)
                + ", Icu=" + GetBreakingCapacityIec(mlfb, voltage, poles)
                + ", tu=" + GetTripUnit(mlfb)
                + ", tu-func=" + GetTripUnitFunction(mlfb)
                + ", Con=" + GetConnectionTypeMainCircuit(mlfb)
                + ", FrameSize=" + GetFrameSize(mlfb);
        }
        #endregion
    }
}
