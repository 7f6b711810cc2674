/*
 * Maps each unit group to two default units and a fixed list of selectable units. Callers ask an
 * instance for a group's technical default, its display default, its full unit list, or one unit
 * by its position in that list. All lookups go through one instance dictionary built from static
 * arrays, and several groups share the same array. Unknown groups and the NotRelevant group give
 * UnitId.NotRelevant or an empty list, never an exception. The class holds no mutable state after
 * construction, so the order of calls does not matter.
 */
using System.Collections.Generic;
using System.Linq;
using Siemens.Sizer.UnitHandling.Ids;
using Siemens.Sizer.UnitHandling.Interfaces;

namespace Siemens.Sizer.UnitHandling {
  /// <summary>
  /// Every public method reads only _unitGroupRepository. Adding a group therefore takes one
  /// dictionary entry, plus a new array if no existing one fits.
  /// </summary>
  public class UnitGroupInfo : IUnitGroupInfo {
    /// <summary>
    /// Holds one group's entry: the unit used for technical values, the unit first shown in the UI,
    /// and the allowed units. Units keeps the array reference that was passed in, not a copy. The
    /// readonly field stops reassignment but not changes to the array's elements.
    /// </summary>
    private readonly struct SUnitGroupInfo {
      public readonly UnitId DefaultUnit4Tech;
      public readonly UnitId DefaultUnit4Ui;
      /// <summary>
      /// The array's order defines the positions used by GetUnitIdByIndex.
      /// </summary>
      public readonly UnitId[] Units;

      /// <summary>
      /// The constructor checks nothing, so a default that is missing from units would still be
      /// stored. In the table below, each group's defaults do appear in its own list.
      /// </summary>
      public SUnitGroupInfo(UnitId defaultUnit4Tech, UnitId defaultUnit4Ui, UnitId[] units) {
        DefaultUnit4Tech = defaultUnit4Tech;
        DefaultUnit4Ui = defaultUnit4Ui;
        Units = units;
      }
    }
    /// <summary>
    /// This is an instance field, yet it reads static arrays declared further down. That works
    /// because static initializers run before any instance is built. If this field were made static
    /// and kept above the arrays, the entries would capture null arrays. A repeated key in this
    /// collection initializer throws ArgumentException when the object is constructed. Only a few
    /// groups have a display default that differs from the technical one. ShaftHeight and
    /// AirGap4Linear store metres but show millimetres, MomentOfInertia4Motor shows kg·cm², and
    /// MemorySize shows KB over Byte.
    /// </summary>
    private readonly Dictionary<UnitGroupId, SUnitGroupInfo> _unitGroupRepository = new() {
      { UnitGroupId.Mass , new SUnitGroupInfo(UnitId.Mass_kg, UnitId.Mass_kg, Units4Mass) },
      { UnitGroupId.Length, new SUnitGroupInfo(UnitId.Length_m, UnitId.Length_m, Units4Length) },
      { UnitGroupId.ShaftHeight , new SUnitGroupInfo(UnitId.Length_m, UnitId.Length_mm, Units4ShaftHeight) },
      { UnitGroupId.AirGap4Linear , new SUnitGroupInfo(UnitId.Length_m, UnitId.Length_mm, Units4AirGap) },
      { UnitGroupId.Current , new SUnitGroupInfo(UnitId.Current_A, UnitId.Current_A ,Units4Current) },
      { UnitGroupId.Period, new SUnitGroupInfo(UnitId.Period_s, UnitId.Period_s, Units4Period) },
      { UnitGroupId.Power, new SUnitGroupInfo(UnitId.Power_kW, UnitId.Power_kW, Units4Power) },
      { UnitGroupId.Power4Products, new SUnitGroupInfo(UnitId.Power_kW, UnitId.Power_kW, Units4Power4Products) },
      { UnitGroupId.Capacity4Products, new SUnitGroupInfo(UnitId.Capacity_MicroFarad, UnitId.Capacity_MicroFarad, Units4Capacity4Products) },
      { UnitGroupId.Voltage, new SUnitGroupInfo(UnitId.Voltage_V, UnitId.Voltage_V, Units4Voltage) },
      { UnitGroupId.Percentage, new SUnitGroupInfo(UnitId.Percentage_Percent, UnitId.Percentage_Percent, Units4Percentage) },
      { UnitGroupId.Percentage4Products, new SUnitGroupInfo(UnitId.Percentage_Percent, UnitId.Percentage_Percent, Units4Percentage4Products) },
      { UnitGroupId.TemperatureThermoDynamic, new SUnitGroupInfo(UnitId.TemperatureThermoDynamic_K, UnitId.TemperatureThermoDynamic_K, Units4TemperatureThermoDynamic) },
      { UnitGroupId.TemperatureCelsius, new SUnitGroupInfo(UnitId.TemperatureCelsius_Degrees,  UnitId.TemperatureCelsius_Degrees, Units4TemperatureCelsius) },
      { UnitGroupId.Frequency, new SUnitGroupInfo(UnitId.Frequency_Hz, UnitId.Frequency_Hz, Units4Frequency) },
      { UnitGroupId.Force, new SUnitGroupInfo(UnitId.Force_N, UnitId.Force_N, Units4Force) },
      { UnitGroupId.PlaneAngle, new SUnitGroupInfo(UnitId.PlaneAngle_Degrees, UnitId.PlaneAngle_Degrees, Units4PlaneAngle) },
      { UnitGroupId.Pressure, new SUnitGroupInfo(UnitId.Pressure_Pa, UnitId.Pressure_Pa, Units4Pressure) },
      { UnitGroupId.Energy, new SUnitGroupInfo(UnitId.Energy_J, UnitId.Energy_J, Units4Energy) },
      { UnitGroupId.Capacity, new SUnitGroupInfo(UnitId.Capacity_MicroFarad, UnitId.Capacity_MicroFarad, Units4Capacity) },
      { UnitGroupId.Resistance, new SUnitGroupInfo(UnitId.Resistance_Ohm, UnitId.Resistance_Ohm, Units4Resistance) },
      { UnitGroupId.MagneticFluxDensity, new SUnitGroupInfo(UnitId.MagneticFluxDensity_T, UnitId.MagneticFluxDensity_T, Units4MagneticFluxDensity) },
      { UnitGroupId.Inductance, new SUnitGroupInfo(UnitId.Inductance_H, UnitId.Inductance_H, Units4Inductance)  },
      { UnitGroupId.Speed, new SUnitGroupInfo(UnitId.Speed_m_per_s, UnitId.Speed_m_per_s, Units4Speed) },
      { UnitGroupId.Velocity4Linear, new SUnitGroupInfo(UnitId.Speed_m_per_min, UnitId.Speed_m_per_min, Units4Velocity4Linear) },
      { UnitGroupId.Acceleration, new SUnitGroupInfo(UnitId.Acceleration_m_per_SqrSecond, UnitId.Acceleration_m_per_SqrSecond, Units4Acceleration) },
      { UnitGroupId.Jerk, new SUnitGroupInfo(UnitId.Jerk_m_per_CubSecond,  UnitId.Jerk_m_per_CubSecond,  Units4Jerk) },
      { UnitGroupId.RotationalSpeed, new SUnitGroupInfo(UnitId.RotationalSpeed_min, UnitId.RotationalSpeed_min, Units4RotationalSpeed) },
      { UnitGroupId.AngularVelocity, new SUnitGroupInfo(UnitId.AngularVelocity_rad_per_s, UnitId.AngularVelocity_rad_per_s, Units4AngularVelocity) },
      { UnitGroupId.AngularAcceleration, new SUnitGroupInfo(UnitId.AngularAcceleration_rad_per_SqrSecond, UnitId.AngularAcceleration_rad_per_SqrSecond, Units4AngularAcceleration) },
      { UnitGroupId.Density, new SUnitGroupInfo(UnitId.Density_kg_per_CubDeciMeter, UnitId.Density_kg_per_CubDeciMeter, Units4Density) },
      { UnitGroupId.Torque, new SUnitGroupInfo(UnitId.Torque_Nm, UnitId.Torque_Nm, Units4Torque) },
      { UnitGroupId.MomentOfInertia, new SUnitGroupInfo(UnitId.MomentOfInertia_kgxSqrMeter, UnitId.MomentOfInertia_kgxSqrMeter, Units4MomentOfInertia) },
      { UnitGroupId.MomentOfInertia4Motor, new SUnitGroupInfo(UnitId.MomentOfInertia_kgxSqrMeter, UnitId.MomentOfInertia_kgxSqrCentiMeter, Units4MomentOfInertia4Motor) },
      { UnitGroupId.Area, new SUnitGroupInfo(UnitId.Area_SqrMiliMeter, UnitId.Area_SqrMiliMeter, Units4Area) },
      { UnitGroupId.ConveyorMass, new SUnitGroupInfo(UnitId.ConveyorMass_kg_per_m, UnitId.ConveyorMass_kg_per_m, Units4ConveyorMass) },
      { UnitGroupId.FlowRate, new SUnitGroupInfo(UnitId.FlowRate_Liter_per_min, UnitId.FlowRate_Liter_per_min, Units4FlowRate) },
      { UnitGroupId.ForcePerMass, new SUnitGroupInfo(UnitId.ForcePerMass_N_per_kg, UnitId.ForcePerMass_N_per_kg, Units4ForcePerMass) },
      { UnitGroupId.MemorySize, new SUnitGroupInfo(UnitId.MemorySize_Byte, UnitId.MemorySize_KB, Units4MemorySize) },
      { UnitGroupId.AngularJerk, new SUnitGroupInfo(UnitId.AngularJerk_rad_per_CubSecond, UnitId.AngularJerk_rad_per_CubSecond, Units4AngularJerk) },
      // Display variants (rounding) offer the units of the quantity they round.
      { UnitGroupId.AccelerationArchimeticRound0, new SUnitGroupInfo(UnitId.AngularAcceleration_rad_per_SqrSecond, UnitId.AngularAcceleration_rad_per_SqrSecond, Units4AngularAcceleration) },
      { UnitGroupId.AccelerationLinearRound0, new SUnitGroupInfo(UnitId.Acceleration_m_per_SqrSecond, UnitId.Acceleration_m_per_SqrSecond, Units4Acceleration) },
      { UnitGroupId.CurrentDouble3, new SUnitGroupInfo(UnitId.Current_A, UnitId.Current_A, Units4Current) },
      { UnitGroupId.DurationSingle0, new SUnitGroupInfo(UnitId.Period_s, UnitId.Period_s, Units4Period) },
      { UnitGroupId.ForceDouble3, new SUnitGroupInfo(UnitId.Force_N, UnitId.Force_N, Units4Force) },
      { UnitGroupId.FrequencyDouble3, new SUnitGroupInfo(UnitId.Frequency_Hz, UnitId.Frequency_Hz, Units4Frequency) },
      { UnitGroupId.FrequencyRound0, new SUnitGroupInfo(UnitId.Frequency_Hz, UnitId.Frequency_Hz, Units4Frequency) },
      { UnitGroupId.FrequencyRound1, new SUnitGroupInfo(UnitId.Frequency_Hz, UnitId.Frequency_Hz, Units4Frequency) },
      { UnitGroupId.MomentOfInertiaRound5, new SUnitGroupInfo(UnitId.MomentOfInertia_kgxSqrMeter, UnitId.MomentOfInertia_kgxSqrMeter, Units4MomentOfInertia) },
      { UnitGroupId.PercentageDouble0100, new SUnitGroupInfo(UnitId.Percentage_Percent, UnitId.Percentage_Percent, Units4Percentage) },
      { UnitGroupId.PowerRound5, new SUnitGroupInfo(UnitId.Power_kW, UnitId.Power_kW, Units4Power) },
      { UnitGroupId.TemperatureDifferenceRound0, new SUnitGroupInfo(UnitId.TemperatureThermoDynamic_K, UnitId.TemperatureThermoDynamic_K, Units4TemperatureThermoDynamic) },
      { UnitGroupId.TimeRound3, new SUnitGroupInfo(UnitId.Period_s, UnitId.Period_s, Units4Period) },
      { UnitGroupId.TorqueRound0, new SUnitGroupInfo(UnitId.Torque_Nm, UnitId.Torque_Nm, Units4Torque) }
    };

    /// <summary>
    /// The position of an entry in any of these arrays is its index for GetUnitIdByIndex. Inserting
    /// or reordering entries changes which unit a stored index resolves to. For example, in this
    /// array index 2 is Mass_kg.
    /// </summary>
    private static readonly UnitId[] Units4Mass =
    [
      UnitId.Mass_kt,
      UnitId.Mass_t,
      UnitId.Mass_kg,
      UnitId.Mass_g
    ];

    /// <summary>
    /// Length_Inch comes after the metric units rather than in size order, so callers cannot assume
    /// the list is sorted by magnitude.
    /// </summary>
    private static readonly UnitId[] Units4Length =
    [
      UnitId.Length_km,
      UnitId.Length_m,
      UnitId.Length_cm,
      UnitId.Length_mm,
      UnitId.Length_MicroMeter,
      UnitId.Length_Inch
    ];

    /// <summary>
    /// ShaftHeight uses this reduced list, which contains both of its default units (metres for
    /// tech, millimetres for UI).
    /// </summary>
    private static readonly UnitId[] Units4ShaftHeight =
    [
      UnitId.Length_m, 
      UnitId.Length_mm
    ];

    /// <summary>
    /// AirGap4Linear uses this separate array, which has the same contents as the shaft-height one.
    /// Editing one does not change the other.
    /// </summary>
    private static readonly UnitId[] Units4AirGap =
    [
      UnitId.Length_m, 
      UnitId.Length_mm
    ];

    private static readonly UnitId[] Units4Current =
    [
      UnitId.Current_MA,
      UnitId.Current_kA,
      UnitId.Current_A,
      UnitId.Current_mA
    ];

    /// <summary>
    /// Period_kh is placed last, after the microsecond entry, so this list is not in size order
    /// either. Three groups (Period, DurationSingle0 and TimeRound3) share this one array.
    /// </summary>
    private static readonly UnitId[] Units4Period =
    [
      UnitId.Period_d,
      UnitId.Period_h,
      UnitId.Period_min,
      UnitId.Period_s,
      UnitId.Period_ms,
      UnitId.Period_MicroSecond,
      UnitId.Period_kh
    ];

    /// <summary>
    /// Power_hp sits at the end, after the metric units. Power and PowerRound5 both use this array.
    /// </summary>
    private static readonly UnitId[] Units4Power =
    [
      UnitId.Power_MW,
      UnitId.Power_kW,
      UnitId.Power_W,
      UnitId.Power_mW,
      UnitId.Power_hp
    ];

    /// <summary>
    /// The product variant offers a single unit, so for Power4Products only index 0 gives a unit
    /// and any higher index gives NotRelevant.
    /// </summary>
    private static readonly UnitId[] Units4Power4Products =
    [
      UnitId.Power_kW
    ];

    private static readonly UnitId[] Units4Capacity4Products =
    [
      UnitId.Capacity_MicroFarad
    ];

    private static readonly UnitId[] Units4Voltage =
    [
      UnitId.Voltage_MV,
      UnitId.Voltage_kV,
      UnitId.Voltage_V
    ];

    /// <summary>
    /// Percentage and PercentageDouble0100 share this list. Index 1 is Percentage_Thousandth.
    /// </summary>
    private static readonly UnitId[] Units4Percentage =
    [
      UnitId.Percentage_Percent,
      UnitId.Percentage_Thousandth
    ];

    private static readonly UnitId[] Units4Percentage4Products =
    [
      UnitId.Percentage_Percent
    ];

    /// <summary>
    /// Both TemperatureThermoDynamic and TemperatureDifferenceRound0 use this one-unit list, so
    /// their technical and UI defaults are both kelvin.
    /// </summary>
    private static readonly UnitId[] Units4TemperatureThermoDynamic =
    [
      UnitId.TemperatureThermoDynamic_K
    ];

    private static readonly UnitId[] Units4TemperatureCelsius =
    [
      UnitId.TemperatureCelsius_Degrees
    ];

    /// <summary>
    /// Frequency and the display groups FrequencyDouble3, FrequencyRound0 and FrequencyRound1 all
    /// reference this same array.
    /// </summary>
    private static readonly UnitId[] Units4Frequency =
    [
      UnitId.Frequency_MHz,
      UnitId.Frequency_kHz,
      UnitId.Frequency_Hz
    ];

    
    private static readonly UnitId[] Units4Force =
    [
      UnitId.Force_MN,
      UnitId.Force_kN,
      UnitId.Force_N
    ];

    private static readonly UnitId[] Units4PlaneAngle =
    [
      UnitId.PlaneAngle_Revolution,
      UnitId.PlaneAngle_Radiant,
      UnitId.PlaneAngle_Degrees,
      UnitId.PlaneAngle_AngularMinute,
      UnitId.PlaneAngle_AngularSecond
    ];

    private static readonly UnitId[] Units4Pressure =
    [
      UnitId.Pressure_hPa,
      UnitId.Pressure_Pa,
      UnitId.Pressure_mbar
    ];

    private static readonly UnitId[] Units4Energy =
    [
      UnitId.Energy_MJ,
      UnitId.Energy_kJ,
      UnitId.Energy_J,
      UnitId.Energy_mJ
    ];

    private static readonly UnitId[] Units4Capacity =
    [
      UnitId.Capacity_kF,
      UnitId.Capacity_F,
      UnitId.Capacity_mF,
      UnitId.Capacity_MicroFarad,
      UnitId.Capacity_nF,
      UnitId.Capacity_pF
    ];

    private static readonly UnitId[] Units4Resistance =
    [
      UnitId.Resistance_MOhm,
      UnitId.Resistance_kOhm,
      UnitId.Resistance_Ohm,
      UnitId.Resistance_mOhm
    ];

    private static readonly UnitId[] Units4MagneticFluxDensity =
    [
      UnitId.MagneticFluxDensity_kT,
      UnitId.MagneticFluxDensity_T,
      UnitId.MagneticFluxDensity_mT,
      UnitId.MagneticFluxDensity_MicroTesla
    ];

    private static readonly UnitId[] Units4Inductance =
    [
      UnitId.Inductance_kH,
      UnitId.Inductance_H,
      UnitId.Inductance_mH,
      UnitId.Inductance_MicroHenry
    ];

    /// <summary>
    /// Speed defaults to m/s, while Velocity4Linear uses its own one-element list containing only
    /// m/min.
    /// </summary>
    private static readonly UnitId[] Units4Speed =
    [
      UnitId.Speed_km_per_h,
      UnitId.Speed_m_per_s,
      UnitId.Speed_m_per_min,
      UnitId.Speed_cm_per_s,
      UnitId.Speed_mm_per_s
    ];

    private static readonly UnitId[] Units4Velocity4Linear =
    [
      UnitId.Speed_m_per_min
    ];
    
    private static readonly UnitId[] Units4Acceleration =
    [
      UnitId.Acceleration_g, 
      UnitId.Acceleration_m_per_SqrSecond,
      UnitId.Acceleration_cm_per_SqrSecond, 
      UnitId.Acceleration_mm_per_SqrSecond
    ];

    private static readonly UnitId[] Units4Jerk =
    [
      UnitId.Jerk_g_per_s,
      UnitId.Jerk_m_per_CubSecond, 
      UnitId.Jerk_cm_per_CubSecond,
      UnitId.Jerk_mm_per_CubSecond
    ];

    private static readonly UnitId[] Units4RotationalSpeed =
    [
      UnitId.RotationalSpeed_s,
      UnitId.RotationalSpeed_min,
      UnitId.RotationalSpeed_h
    ];

    private static readonly UnitId[] Units4AngularVelocity =
    [
      UnitId.AngularVelocity_Rotations_per_s,
      UnitId.AngularVelocity_rad_per_s, 
      UnitId.AngularVelocity_Degrees_per_s,
      UnitId.AngularVelocity_Rotations_per_min
    ];
   
    /// <summary>
    /// The AccelerationArchimeticRound0 display group also maps here, so it offers angular units
    /// with rad/s² as both defaults.
    /// </summary>
    private static readonly UnitId[] Units4AngularAcceleration =
    [
      UnitId.AngularAcceleration_Rotations_per_SqrSecond,
      UnitId.AngularAcceleration_rad_per_SqrSecond, 
      UnitId.AngularAcceleration_Degrees_per_SqrSecond,
      UnitId.AngularAcceleration_Rotations_per_min_per_s
    ];
  
    private static readonly UnitId[] Units4Density =
    [
      UnitId.Density_kg_per_CubCentiMeter,
      UnitId.Density_kg_per_CubDeciMeter, 
      UnitId.Density_g_per_CubCentiMeter,
      UnitId.Density_kg_per_CubMeter,
      UnitId.Density_g_per_CubDeciMeter,
      UnitId.Density_g_per_CubMeter
    ];

    private static readonly UnitId[] Units4Torque =
    [
      UnitId.Torque_kNm,
      UnitId.Torque_Nm,
      UnitId.Torque_lbf_ft
    ];

    private static readonly UnitId[] Units4MomentOfInertia =
    [
      UnitId.MomentOfInertia_kgxSqrMeter,
      UnitId.MomentOfInertia_kgxSqrDeciMeter,
      UnitId.MomentOfInertia_kgxSqrCentiMeter,
      UnitId.MomentOfInertia_kgxSqrMiliMeter,
      UnitId.MomentOfInertia_lb_SqrFoot,
      UnitId.MomentOfInertia_lb_SqrInch
    ];

    /// <summary>
    /// Holds exactly the two units that MomentOfInertia4Motor uses as defaults: kg·m² for tech at
    /// index 0 and kg·cm² for the UI at index 1.
    /// </summary>
    private static readonly UnitId[] Units4MomentOfInertia4Motor =
    [
      UnitId.MomentOfInertia_kgxSqrMeter,
      UnitId.MomentOfInertia_kgxSqrCentiMeter
    ];

    private static readonly UnitId[] Units4Area =
    [
      UnitId.Area_SqrMeter,
      UnitId.Area_SqrCentiMeter,
      UnitId.Area_SqrMiliMeter
    ];

    private static readonly UnitId[] Units4ConveyorMass =
    [
      UnitId.ConveyorMass_t_per_m,
      UnitId.ConveyorMass_kg_per_m,
      UnitId.ConveyorMass_kg_per_cm,
      UnitId.ConveyorMass_g_per_m,
      UnitId.ConveyorMass_g_per_cm
    ];

    private static readonly UnitId[] Units4FlowRate =
    [
      UnitId.FlowRate_CubMeter_per_s,
      UnitId.FlowRate_CubMeter_per_min, 
      UnitId.FlowRate_Liter_per_s, 
      UnitId.FlowRate_CubMeter_per_h,
      UnitId.FlowRate_Liter_per_min, 
      UnitId.FlowRate_Liter_per_h
    ];

    private static readonly UnitId[] Units4ForcePerMass =
    [
      UnitId.ForcePerMass_N_per_kg,
      UnitId.ForcePerMass_N_per_t
    ];

    /// <summary>
    /// This is the only unit array marked internal, so other code in the assembly can read it, and
    /// change its elements, without going through the lookup methods.
    /// </summary>
    internal static readonly UnitId[] Units4MemorySize =
    [
      UnitId.MemorySize_TB,
      UnitId.MemorySize_GB,
      UnitId.MemorySize_MB,
      UnitId.MemorySize_KB,
      UnitId.MemorySize_Byte,
      UnitId.MemorySize_Bit
    ];

    private static readonly UnitId[] Units4AngularJerk =
    [
      UnitId.AngularJerk_Degrees_per_CubSecond,
      UnitId.AngularJerk_rad_per_CubSecond, 
      UnitId.AngularJerk_Rotations_per_CubSecond,
      UnitId.AngularJerk_Rotations_per_min_per_SqrSecond
    ];

    /// <summary>
    /// The result is the unit used for technical values. A NotRelevant group and a group missing
    /// from the dictionary both give UnitId.NotRelevant. For example, ShaftHeight gives Length_m.
    /// </summary>
    public UnitId GetDefaultUnit4Tech(UnitGroupId groupId) {
      if (groupId == UnitGroupId.NotRelevant)
        return UnitId.NotRelevant;
      if (_unitGroupRepository.TryGetValue(groupId, out var found))
        return found.DefaultUnit4Tech;
      return UnitId.NotRelevant;
    }

    /// <summary>
    /// Works the same way as GetDefaultUnit4Tech but returns the display default. ShaftHeight gives
    /// Length_mm here, and MemorySize gives MemorySize_KB where the technical default is Byte.
    /// </summary>
    public UnitId GetDefaultUnit4Ui(UnitGroupId groupId) {
      if (groupId == UnitGroupId.NotRelevant)
        return UnitId.NotRelevant;
      if (_unitGroupRepository.TryGetValue(groupId, out var found))
        return found.DefaultUnit4Ui;
      return UnitId.NotRelevant;
    }

    /// <summary>
    /// Returns a new list every time. The unknown and NotRelevant cases each get their own empty
    /// list rather than null.
    /// </summary>
    public IEnumerable<UnitId> GetAllUnits(UnitGroupId groupId) {
      if (groupId == UnitGroupId.NotRelevant)
        return new List<UnitId>(  );
      // ToList copies the elements, so a caller that changes the result does not change the static
      // array that other groups share.
      if (_unitGroupRepository.TryGetValue(groupId, out var found))
        return found.Units.ToList();
      return new List<UnitId>();
    }

    /// <summary>
    /// Resolves a position in the group's unit list back to a unit. For Mass, index 2 gives
    /// Mass_kg, while index 4 or -1 gives NotRelevant because that list has four entries.
    /// </summary>
    public UnitId GetUnitIdByIndex(UnitGroupId groupId, int index) {
      // A negative index is rejected first, so the list indexer below is never called with a value
      // below zero.
      if (index < 0) return UnitId.NotRelevant;
      if (groupId == UnitGroupId.NotRelevant) return UnitId.NotRelevant;
      // GetAllUnits has already copied the array, and ToList copies it once more so the result can
      // be indexed. An unknown group yields an empty list, so every index falls through to
      // NotRelevant.
      var units = GetAllUnits(groupId).ToList();
      // The upper-bound check replaces an ArgumentOutOfRangeException with NotRelevant. Together
      // with the negative check, the method never throws because of the index.
      if (index < units.Count) return units [ index ];
      return UnitId.NotRelevant;
    }

  }
}
