/*
 * Holds UL and NFPA 79 reference tables for US wire sizes, along with the static lookups that read
 * them. Horsepower is turned into full-load current, and back, by matching positions in
 * UlHorsePower against one of three index-aligned current lists; GetCurrentList picks the list by
 * voltage, for three-phase only. GetVoltage turns a main-circuit voltage enum into the integer
 * those lookups expect. AWG and kcmil sizes convert to and from mm² through an ordered dictionary
 * that is scanned in insertion order. The ampacity and resistance arrays are plain data rows keyed
 * by UlCrossSection, and each row is a small item class whose properties have private setters.
 */
using System.Collections;
using System.Collections.Specialized;

namespace Siemens.Dalrilin.CableDimensioning.Common.Ul;

/// <summary>
/// Because the class is static and non-generic, GetVoltage can act as an extension method on
/// UlMainCircuitVoltage.
/// </summary>
public static class CableDataUl
{
  /// <summary>
  /// Base row of an ampacity table: a wire size with copper ampacities for 60 °C and 75 °C. The
  /// private setters fix the values once the primary constructor has run, and the two derived rows
  /// add further columns.
  /// </summary>
  public class CurrentCapacityItem(UlCrossSection ulCrossSection, double currentCapacityCu60, double currentCapacityCu75)
  {
    public UlCrossSection UlCrossSection { get; private set; } = ulCrossSection;
    public double CurrentCapacityCu60 { get; private set; } = currentCapacityCu60;
    public double CurrentCapacityCu75 { get; private set; } = currentCapacityCu75;
  }

  /// <summary>
  /// Rounds the horsepower up to the next tabulated rating and returns the current at the same
  /// index. For example, 4 hp at 460 V three-phase finds 5.0 at index 11 and returns 7.6. Returns 0
  /// when no list matches the voltage or phase, when the horsepower exceeds 500, or when the match
  /// falls in the first five positions, whose currents are 0.
  /// </summary>
  public static double GetFlcCurrentForHorsePower(double horsePower, int voltage, bool isThreePhase)
  {
    double result = 0;
    IList<double>? currentValues = GetCurrentList(voltage, isThreePhase);
    if (currentValues != null)
    {
      var isFound = false;
      // The !isFound test ends the loop at the first match, so the smallest rating not below the
      // request wins; this relies on UlHorsePower being ascending.
      for (var index = 0; !isFound && index < UlHorsePower.Count; index++)
      {
        if (UlHorsePower[index] >= horsePower)
        {
          isFound = true;
          // Indexing currentValues with a position from UlHorsePower only works because every
          // current list has the same 32 entries.
          result = currentValues[index];
        }
      }
    }

    return result;
  }

  /// <summary>
  /// Inverse lookup: finds the first current in the list that is not below the request and returns
  /// the horsepower at that index. For example, 10 A at 480 V passes 7.6 and stops at 11.0 (index
  /// 12), giving 7.5 hp. A current of 0 or less matches the leading 0 entry and gives 0.1 hp; a
  /// current above the last entry, or a missing list, gives 0.
  /// </summary>
  public static double GetHorsePowerForFlcCurrent(double current, int voltage, bool isThreePhase)
  {
    double result = 0;
    IList<double>? currentValues = GetCurrentList(voltage, isThreePhase);
    if (currentValues != null)
    {
      var isFound = false;
      for (int index = 0; !isFound && index < currentValues.Count; index++)
      {
        if (currentValues[index] >= current)
        {
          isFound = true;
          result = UlHorsePower[index];
        }
      }
    }

    return result;
  }

  /// <summary>
  /// Picks the current list by inclusive voltage band: 220–240, 440–480 or 550–600. Single-phase
  /// requests and any voltage outside these bands, such as 208 or 690, return null, which both
  /// callers turn into 0.
  /// </summary>
  public static IList<double>? GetCurrentList(int voltage, bool isThreePhase)
  {
    IList<double>? result = null;
    if (isThreePhase)
    {
      if (220 <= voltage && voltage <= 240)
        result = UlCurrents220_240V3Phase;
      else if (440 <= voltage && voltage <= 480)
        result = UlCurrents440_480V3Phase;
      else if (550 <= voltage && voltage <= 600)
        result = UlCurrents550_600V3Phase;
    }

    return result;
  }

  /// <summary>
  /// Maps each enum value to its line-to-line voltage, so the Y variants share 480 and 600 with the
  /// plain ones, and every result lands in a band of GetCurrentList. AC690, AC1000, DC24 and None
  /// stay at -1, which no band accepts.
  /// </summary>
  public static int GetVoltage(this UlMainCircuitVoltage enumVoltage)
  {
    int result = -1;
    switch (enumVoltage)
    {
      case UlMainCircuitVoltage.AC240:
        result = 240;
        break;
      case UlMainCircuitVoltage.AC480:
      case UlMainCircuitVoltage.AC480Y_277:
        result = 480;
        break;
      case UlMainCircuitVoltage.AC600:
      case UlMainCircuitVoltage.AC600Y_347:
        result = 600;
        break;
    }
    return result;
  }

  /// <summary>
  /// Returns the smallest size whose area is at least the requested mm², scanning in insertion
  /// order. For example, 2.5 mm² skips AWG 14 (2.1) and returns AWG 12 (3.3). Zero or negative
  /// input throws, and anything above 1013 mm² finds no entry and returns None.
  /// </summary>
  public static UlCrossSection GetCrossSectionAwgForMm2(double crossSectionMm2)
  {
    if (crossSectionMm2 <= 0)
    {
      throw new ArgumentNullException(string.Empty);
    }
    UlCrossSection result = UlCrossSection.None;
    foreach (DictionaryEntry entry in UlCrossSectionAwgtoMm2)
    {
      if ((double)entry.Value! >= crossSectionMm2)
      {
        result = (UlCrossSection)entry.Key!;
        break;
      }
    }
    return result;
  }

  /// <summary>
  /// Looks up the mm² area of one size. None throws, and a size missing from the table, such as
  /// AWG_7 or AWG_5, returns 0.
  /// </summary>
  public static double GetCrossSectionMm2ForAwg(UlCrossSection ulCrossSection)
  {
    if (ulCrossSection == UlCrossSection.None)
    {
      throw new ArgumentNullException(string.Empty);
    }
    double result = 0;
    if (UlCrossSectionAwgtoMm2.Contains(ulCrossSection))
    {
      result = (double)UlCrossSectionAwgtoMm2[ulCrossSection]!;
    }
    return result;
  }

  /// <summary>
  /// Insertion order is the ascending-area order that GetCrossSectionAwgForMm2 depends on, so new
  /// sizes must go in their place, not at the end. Keys and values are boxed, and the (double)
  /// casts that read them unbox, so each value must be written as a double literal (85.0, not 85)
  /// or reading it throws InvalidCastException.
  /// </summary>
  public static OrderedDictionary UlCrossSectionAwgtoMm2 { get; } = new()
  {
    { UlCrossSection.AWG_22, 0.324 },
    { UlCrossSection.AWG_20, 0.519 },
    { UlCrossSection.AWG_18, 0.823 },
    { UlCrossSection.AWG_16, 1.31 },
    { UlCrossSection.AWG_14, 2.1 },
    { UlCrossSection.AWG_12, 3.3 },
    { UlCrossSection.AWG_10, 5.3 },
    { UlCrossSection.AWG_8, 8.4 },
    { UlCrossSection.AWG_6, 13.3 },
    { UlCrossSection.AWG_4, 21.2 },
    { UlCrossSection.AWG_3, 26.7 },
    { UlCrossSection.AWG_2, 33.6 },
    { UlCrossSection.AWG_1, 42.4 },
    { UlCrossSection.AWG_1_0, 53.5 },
    { UlCrossSection.AWG_2_0, 67.4 },
    { UlCrossSection.AWG_3_0, 85.0 },
    { UlCrossSection.AWG_4_0, 107.2 },
    { UlCrossSection.KCMIL_250, 127.0 },
    { UlCrossSection.KCMIL_300, 152.0 },
    { UlCrossSection.KCMIL_350, 177.0 },
    { UlCrossSection.KCMIL_400, 203.0 },
    { UlCrossSection.KCMIL_500, 253.0 },
    { UlCrossSection.KCMIL_600, 304.0 },
    { UlCrossSection.KCMIL_700, 355.0 },
    { UlCrossSection.KCMIL_750, 380.0 },
    { UlCrossSection.KCMIL_800, 405.0 },
    { UlCrossSection.KCMIL_900, 456.0 },
    { UlCrossSection.KCMIL_1000, 506.0 },
    { UlCrossSection.KCMIL_1250, 633.0 },
    { UlCrossSection.KCMIL_1500, 760.0 },
    { UlCrossSection.KCMIL_1750, 887.0 },
    { UlCrossSection.KCMIL_2000, 1013.0 }
  };

  public static readonly double INDUSTRIAL_MACHINE_FLC_CORR_FACTOR = 1.25;

  /*
   * see UL 508A UL Standard for Safety for Industrial Control Panels - PART 28A - CALCULATION OF FULL-LOAD CURRENTS FOR INDUCTION MOTORS
   * see tables 28A.1 to 28A.9
   */
  public static IList<double> UlHorsePower { get; } = new List<double>() { 0.1, 0.125, 1.0 / 6.0, 0.25, 1.0 / 3.0, 0.5, 0.75, 1.0, 1.5, 2.0, 3.0, 5.0, 7.5, 10.0, 15.0, 20.0, 25.0, 30.0, 40.0, 50.0, 60.0, 75.0, 100.0, 125.0, 150.0, 200.0, 250.0, 300.0, 350.0, 400.0, 450.0, 500.0 };
  /// <summary>
  /// Each current list is ascending and index-aligned with UlHorsePower. The first five 0 entries
  /// sit against 0.1 to 1/3 hp, so those ratings yield a current of 0.
  /// </summary>
  public static IList<double> UlCurrents220_240V3Phase { get; } = new List<double>() { 0, 0, 0, 0, 0, 2.2, 3.2, 4.2, 6.0, 6.8, 9.6, 15.2, 22.0, 28.0, 42.0, 54.0, 68.0, 80.0, 104.0, 130.0, 154.0, 192.0, 248.0, 312.0, 360.0, 480.0, 604.0, 722.0, 828.0, 954.0, 1030.0, 1180.0 };
  public static IList<double> UlCurrents440_480V3Phase { get; } = new List<double>() { 0, 0, 0, 0, 0, 1.1, 1.6, 2.1, 3.0, 3.4, 4.8, 7.6, 11.0, 14.0, 21.0, 27.0, 34.0, 40.0, 52.0, 65.0, 77.0, 96.0, 124.0, 156.0, 180.0, 240.0, 302.0, 361.0, 414.0, 477.0, 515.0, 590.0 };
  public static IList<double> UlCurrents550_600V3Phase { get; } = new List<double>() { 0, 0, 0, 0, 0, 0.9, 1.3, 1.7, 2.4, 2.7, 3.9, 6.1, 9.0, 11.0, 17.0, 22.0, 27.0, 32.0, 41.0, 52.0, 62.0, 77.0, 99.0, 125.0, 144.0, 192.0, 242.0, 289.0, 336.0, 382.0, 412.0, 472.0 };

  /// <summary>
  /// Adds aluminium ampacities at 60 °C and 75 °C to the copper pair from the base row.
  /// </summary>
  public class CurrentCapacityItemUl508(UlCrossSection ulCrossSection, double currentCapacityCu60, double currentCapacityAlu60, double currentCapacityCu75, double currentCapacityAlu75)
          : CurrentCapacityItem(ulCrossSection, currentCapacityCu60, currentCapacityCu75)
  {
    public double CurrentCapacityAlu60 { get; private set; } = currentCapacityAlu60;
    public double CurrentCapacityAlu75 { get; private set; } = currentCapacityAlu75;
  }

  /// <summary>
  /// Rows run from AWG 14 to 2000 kcmil in size order. The 60 °C columns are 0 from AWG 1/0 upward,
  /// and the aluminium columns are 0 for AWG 14.
  /// </summary>
  public static CurrentCapacityItemUl508[] UlCurrentCarryingCapacityUl508 { get; } =
  [
    /* Current ratings in amperes for 60°C and 75°C insulation for 1-2000 kcmil as constructed under the National Electrical Code according to table 310.16 and 310.18
    * Table 310.16, UL - Standard for Safety for Industrial Control Panels
    * 310.18 Ampacity Correction and Adjustment Factors, UL - Standard for Safety for Industrial Control Panels
    */

    //           Cross section/Temperature    60°C    60°C    75°C    75°C
    new CurrentCapacityItemUl508(UlCrossSection.AWG_14,      15,      0,     15,      0),
    new CurrentCapacityItemUl508(UlCrossSection.AWG_12,      20,     15,     20,     15),
    new CurrentCapacityItemUl508(UlCrossSection.AWG_10,      30,     25,     30,     25),
    new CurrentCapacityItemUl508(UlCrossSection.AWG_8,       40,     30,     50,     40),
    new CurrentCapacityItemUl508(UlCrossSection.AWG_6,       55,     40,     65,     50),
    new CurrentCapacityItemUl508(UlCrossSection.AWG_4,       70,     55,     85,     65),
    new CurrentCapacityItemUl508(UlCrossSection.AWG_3,       85,     65,    100,     75),
    new CurrentCapacityItemUl508(UlCrossSection.AWG_2,       95,     75,    115,     90),
    new CurrentCapacityItemUl508(UlCrossSection.AWG_1,      110,     85,    130,    100),
    new CurrentCapacityItemUl508(UlCrossSection.AWG_1_0,      0,      0,    150,    120),
    new CurrentCapacityItemUl508(UlCrossSection.AWG_2_0,      0,      0,    175,    135),
    new CurrentCapacityItemUl508(UlCrossSection.AWG_3_0,      0,      0,    200,    155),
    new CurrentCapacityItemUl508(UlCrossSection.AWG_4_0,      0,      0,    230,    180),
    new CurrentCapacityItemUl508(UlCrossSection.KCMIL_250,    0,      0,    255,    205),
    new CurrentCapacityItemUl508(UlCrossSection.KCMIL_300,    0,      0,    285,    230),
    new CurrentCapacityItemUl508(UlCrossSection.KCMIL_350,    0,      0,    310,    250),
    new CurrentCapacityItemUl508(UlCrossSection.KCMIL_400,    0,      0,    335,    270),
    new CurrentCapacityItemUl508(UlCrossSection.KCMIL_500,    0,      0,    380,    310),
    new CurrentCapacityItemUl508(UlCrossSection.KCMIL_600,    0,      0,    420,    340),
    new CurrentCapacityItemUl508(UlCrossSection.KCMIL_700,    0,      0,    460,    375),
    new CurrentCapacityItemUl508(UlCrossSection.KCMIL_750,    0,      0,    475,    385),
    new CurrentCapacityItemUl508(UlCrossSection.KCMIL_800,    0,      0,    490,    395),
    new CurrentCapacityItemUl508(UlCrossSection.KCMIL_900,    0,      0,    520,    425),
    new CurrentCapacityItemUl508(UlCrossSection.KCMIL_1000,   0,      0,    545,    445),
    new CurrentCapacityItemUl508(UlCrossSection.KCMIL_1250,   0,      0,    590,    485),
    new CurrentCapacityItemUl508(UlCrossSection.KCMIL_1500,   0,      0,    625,    520),
    new CurrentCapacityItemUl508(UlCrossSection.KCMIL_1750,   0,      0,    650,    545),
    new CurrentCapacityItemUl508(UlCrossSection.KCMIL_2000,   0,      0,    665,    560)
  ];

  /// <summary>
  /// Adds a copper ampacity at 90 °C; this row type has no aluminium columns.
  /// </summary>
  public class CurrentCapacityItemNfpa79(UlCrossSection ulCrossSection, double currentCapacityCu60, double currentCapacityCu75, double currentCapacityCu90)
    : CurrentCapacityItem(ulCrossSection, currentCapacityCu60, currentCapacityCu75)
  {
    public double CurrentCapacityCu90 { get; private set; } = currentCapacityCu90;
  }

  /// <summary>
  /// Unlike the UL 508A array, this one includes AWG 22 to 16 and stops at 1000 kcmil; none of its
  /// entries is 0.
  /// </summary>
  public static CurrentCapacityItemNfpa79[] UlCurrentCarryingCapacityNfpa79 { get; } =
  [
    //from NFPA 79, 2020, 13.5 table 13.5.1
    // Terminal temp                          60                 75               90
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_22, 3, 3, 3),
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_20, 5, 5, 5),
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_18, 7, 7, 14),
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_16, 10, 10, 18),
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_14, 15, 20, 25),
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_12, 20, 25, 30),
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_10, 30, 35, 40),
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_8, 40, 50, 55),
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_6, 55, 65, 75),
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_4, 70, 85, 95),
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_3, 85, 100, 115),
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_2, 95, 115, 130),
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_1, 110, 130, 145),
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_1_0, 125, 150, 170),
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_2_0, 145, 175, 195),
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_3_0, 165, 200, 225),
    new CurrentCapacityItemNfpa79(UlCrossSection.AWG_4_0, 195, 230, 260),
    new CurrentCapacityItemNfpa79(UlCrossSection.KCMIL_250, 215, 255, 290),
    new CurrentCapacityItemNfpa79(UlCrossSection.KCMIL_300, 240, 285, 320),
    new CurrentCapacityItemNfpa79(UlCrossSection.KCMIL_350, 260, 310, 350),
    new CurrentCapacityItemNfpa79(UlCrossSection.KCMIL_400, 280, 335, 380),
    new CurrentCapacityItemNfpa79(UlCrossSection.KCMIL_500, 320, 380, 430),
    new CurrentCapacityItemNfpa79(UlCrossSection.KCMIL_600, 355, 420, 475),
    new CurrentCapacityItemNfpa79(UlCrossSection.KCMIL_700, 385, 460, 520),
    new CurrentCapacityItemNfpa79(UlCrossSection.KCMIL_750, 400, 475, 535),
    new CurrentCapacityItemNfpa79(UlCrossSection.KCMIL_800, 410, 490, 555),
    new CurrentCapacityItemNfpa79(UlCrossSection.KCMIL_900, 435, 520, 585),
    new CurrentCapacityItemNfpa79(UlCrossSection.KCMIL_1000, 455, 545, 615)
  ];

  public static readonly double DeltaU = 5;

  /// <summary>
  /// One row of voltage-drop data: a copper reactance and a copper resistance at 75 °C for one wire
  /// size.
  /// </summary>
  public class ResistanceItem(UlCrossSection ulCrossSection, double reactanceCu, double resistanceCu75)
  {
    public UlCrossSection UlCrossSection { get; private set; } = ulCrossSection;
    public double ReactanceCu { get; private set; } = reactanceCu;
    public double ResistanceCu75 { get; private set; } = resistanceCu75;

  }

  /// <summary>
  /// Holds 21 rows from AWG 14 to 1000 kcmil; 700, 800 and 900 kcmil are absent, as is every size
  /// outside that range.
  /// </summary>
  public static ResistanceItem[] UlResistances { get; } =
  [
    //based on UL 508, Table 22.2 Part 22 - "Calculation of Voltage Drop"
    new ResistanceItem(UlCrossSection.AWG_14,       0.19,       10.2),
    new ResistanceItem(UlCrossSection.AWG_12,       0.177,      6.6),
    new ResistanceItem(UlCrossSection.AWG_10,       0.164,      3.9),
    new ResistanceItem(UlCrossSection.AWG_8,        0.171,      2.56),
    new ResistanceItem(UlCrossSection.AWG_6,        0.167,      1.61),
    new ResistanceItem(UlCrossSection.AWG_4,        0.157,      1.02),
    new ResistanceItem(UlCrossSection.AWG_3,        0.154,      0.82),
    new ResistanceItem(UlCrossSection.AWG_2,        0.148,      0.62),
    new ResistanceItem(UlCrossSection.AWG_1,        0.151,      0.49),
    new ResistanceItem(UlCrossSection.AWG_1_0,      0.144,      0.39),
    new ResistanceItem(UlCrossSection.AWG_2_0,      0.141,      0.33),
    new ResistanceItem(UlCrossSection.AWG_3_0,      0.138,      0.253),
    new ResistanceItem(UlCrossSection.AWG_4_0,      0.135,      0.203),
    new ResistanceItem(UlCrossSection.KCMIL_250,    0.135,      0.171),
    new ResistanceItem(UlCrossSection.KCMIL_300,    0.135,      0.144),
    new ResistanceItem(UlCrossSection.KCMIL_350,    0.131,      0.125),
    new ResistanceItem(UlCrossSection.KCMIL_400,    0.131,      0.108),
    new ResistanceItem(UlCrossSection.KCMIL_500,    0.128,      0.089),
    new ResistanceItem(UlCrossSection.KCMIL_600,    0.128,      0.075),
    new ResistanceItem(UlCrossSection.KCMIL_750,    0.125,      0.062),
    new ResistanceItem(UlCrossSection.KCMIL_1000,   0.121,      0.049)
  ];
}
