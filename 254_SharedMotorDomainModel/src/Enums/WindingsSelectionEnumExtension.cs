/*
 * Derives electrical data from a WindingsSelection and picks a default winding for given supply
 * and motor conditions. The voltage and connection lookups read the two parts of each value's
 * name: the number gives the voltage, and the suffix s or d gives Star or Delta, so Winding_415_d
 * gives 415 and Delta. GetDefaultValue_deprecated works the other way. It walks nested switches on
 * supply frequency, motor frequency and supply voltage, and returns UNKNOWN for any combination
 * without an entry. Its motor frequency codes match those returned by
 * PoleSpeedFrequencySelectionEnumExtension.GetMotorFrequencySelection.
 */
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainModel.Enums;

/// <summary>
/// The extensions of <see cref="WindingsSelection"/>
/// </summary>
public static class WindingsSelectionEnumExtension
{
    /// <summary>
    /// Gets the winding motor voltage.
    /// </summary>
    public static long? GetWindingMotorVoltageFromEnum(this WindingsSelection selection)
    {
        // Null unless a case matches; WindingsSelection.UNKNOWN has no case and therefore gives
        // null.
        long? voltage = null;
        switch (selection)
        {
            case WindingsSelection.Winding_200_d:
                voltage = 200;
                break;
            case WindingsSelection.Winding_220_d:
                voltage = 220;
                break;
            // The star and delta variants of one voltage share a case, because only the number
            // matters here.
            case WindingsSelection.Winding_230_s:
            case WindingsSelection.Winding_230_d:
                voltage = 230;
                break;
            case WindingsSelection.Winding_240_d:
                voltage = 240;
                break;
            case WindingsSelection.Winding_254_d:
                voltage = 254;
                break;
            case WindingsSelection.Winding_330_d:
                voltage = 330;
                break;
            // 345 exists only as a star winding, while 200, 220, 240, 254 and 330 exist only as
            // delta windings.
            case WindingsSelection.Winding_345_s:
                voltage = 345;
                break;
            case WindingsSelection.Winding_380_s:
            case WindingsSelection.Winding_380_d:
                voltage = 380;
                break;
            case WindingsSelection.Winding_400_s:
            case WindingsSelection.Winding_400_d:
                voltage = 400;
                break;
            case WindingsSelection.Winding_415_s:
            case WindingsSelection.Winding_415_d:
                voltage = 415;
                break;
            case WindingsSelection.Winding_440_s:
            case WindingsSelection.Winding_440_d:
                voltage = 440;
                break;
            case WindingsSelection.Winding_460_s:
            case WindingsSelection.Winding_460_d:
                voltage = 460;
                break;
            case WindingsSelection.Winding_480_s:
            case WindingsSelection.Winding_480_d:
                voltage = 480;
                break;
            case WindingsSelection.Winding_500_s:
            case WindingsSelection.Winding_500_d:
                voltage = 500;
                break;
            case WindingsSelection.Winding_550_s:
            case WindingsSelection.Winding_550_d:
                voltage = 550;
                break;
            case WindingsSelection.Winding_575_s:
            case WindingsSelection.Winding_575_d:
                voltage = 575;
                break;
            case WindingsSelection.Winding_660_s:
            case WindingsSelection.Winding_660_d:
                voltage = 660;
                break;
            case WindingsSelection.Winding_690_s:
            case WindingsSelection.Winding_690_d:
                voltage = 690;
                break;
        }

        // Every value listed in GetAllValues produces a voltage; only UNKNOWN or undefined values
        // give null.
        return voltage;
    }

    /// <summary>
    /// Gets the connection.
    /// </summary>
    public static Connection? GetConnectionFromEnum(this WindingsSelection selection)
    {
        // Null unless matched, so UNKNOWN or any undefined value gives no connection.
        Connection? connection = null;

        // Thirteen _s values map to Star and seventeen _d values map to Delta, which together
        // cover all thirty entries of GetAllValues.
        switch (selection)
        {
            case WindingsSelection.Winding_230_s:
            case WindingsSelection.Winding_345_s:
            case WindingsSelection.Winding_380_s:
            case WindingsSelection.Winding_400_s:
            case WindingsSelection.Winding_415_s:
            case WindingsSelection.Winding_440_s:
            case WindingsSelection.Winding_460_s:
            case WindingsSelection.Winding_480_s:
            case WindingsSelection.Winding_500_s:
            case WindingsSelection.Winding_575_s:
            case WindingsSelection.Winding_660_s:
            case WindingsSelection.Winding_690_s:
            case WindingsSelection.Winding_550_s:
                connection = Connection.Star;
                break;
            case WindingsSelection.Winding_200_d:
            case WindingsSelection.Winding_220_d:
            case WindingsSelection.Winding_230_d:
            case WindingsSelection.Winding_240_d:
            case WindingsSelection.Winding_254_d:
            case WindingsSelection.Winding_330_d:
            case WindingsSelection.Winding_380_d:
            case WindingsSelection.Winding_400_d:
            case WindingsSelection.Winding_415_d:
            case WindingsSelection.Winding_440_d:
            case WindingsSelection.Winding_460_d:
            case WindingsSelection.Winding_480_d:
            case WindingsSelection.Winding_500_d:
            case WindingsSelection.Winding_575_d:
            case WindingsSelection.Winding_660_d:
            case WindingsSelection.Winding_690_d:
            case WindingsSelection.Winding_550_d:
                connection = Connection.Delta;
                break;
        }

        return connection;
    }

    /// <summary>
    /// Gets the default winding selection of the RD12.
    /// </summary>
    /// <param name="supplySystemVoltage">The supply system voltage (in V).</param>
    /// <param name="supplySystemFrequency">The supply system frequency (in Hz).</param>
    /// <param name="motorFrequency">The motor frequency (in Hz).</param>
    /// <param name="gearboxPortfolio">standard DGM motor type with foot mount (e.g. 1LG1410-G26). Converted simotics MPB motor used for gearbox(e.g. 1LE5066-0AA3)</param>
    /// <exception cref="ArgumentNullException"></exception>
    public static WindingsSelection GetDefaultValue_deprecated(
         long supplySystemVoltage,
         long supplySystemFrequency,
         long motorFrequency,
        GearboxPortfolio gearboxPortfolio)
    {
        // gearboxPortfolio is required even on paths that never read its flag, so a null argument
        // throws before any lookup.
        if (gearboxPortfolio == null) throw new ArgumentNullException(nameof(gearboxPortfolio));

        // UNKNOWN is the fallback for any supply frequency, motor frequency or voltage that has no
        // matching case.
        WindingsSelection toReturn = WindingsSelection.UNKNOWN;
        // Read once up front; it only changes the result in the branches that pick a different
        // winding for a standard direct gearbox motor.
        bool motorTypeIsStandardDirectGearBoxMotor = gearboxPortfolio.MotorTypeIsStandardDirectGearBoxMotor;

        // Only 50 and 60 are handled as supply frequencies; any other value returns UNKNOWN.
        switch (supplySystemFrequency)
        {
            case 50:
                // With a 50 supply, only motor frequencies 50 and 87 are mapped.
                switch (motorFrequency)
                {
                    case 50:
                        // Each voltage maps to the winding with the same number, star-connected
                        // except 230, which is delta; e.g. 400 gives Winding_400_s, and 440 or 460
                        // give UNKNOWN.
                        switch (supplySystemVoltage)
                        {
                            case 230:
                                toReturn = WindingsSelection.Winding_230_d;
                                break;
                            case 380:
                                toReturn = WindingsSelection.Winding_380_s;
                                break;
                            case 400:
                                toReturn = WindingsSelection.Winding_400_s;
                                break;
                            case 415:
                                toReturn = WindingsSelection.Winding_415_s;
                                break;
                            case 480:
                                toReturn = WindingsSelection.Winding_480_s;
                                break;
                            case 500:
                                toReturn = WindingsSelection.Winding_500_s;
                                break;
                            case 550:
                                toReturn = WindingsSelection.Winding_550_s;
                                break;
                            case 690:
                                toReturn = WindingsSelection.Winding_690_s;
                                break;
                        }
                        break;
                    case 87:
                        // At motor frequency 87 every result is delta-connected; voltages outside
                        // the six listed, such as 230 or 690, give UNKNOWN.
                        switch (supplySystemVoltage)
                        {
                            case 380:
                                // Worked example: a 380 V, 50 Hz supply with motor frequency 87
                                // gives Winding_330_d for a standard direct gearbox motor and
                                // Winding_380_d otherwise.
                                toReturn = motorTypeIsStandardDirectGearBoxMotor ? WindingsSelection.Winding_330_d : WindingsSelection.Winding_380_d;
                                break;
                            case 400:
                                toReturn = WindingsSelection.Winding_400_d;
                                break;

                            case 415:
                                // At 415 the gearbox motor gets Winding_240_d instead of
                                // Winding_415_d.
                                toReturn = motorTypeIsStandardDirectGearBoxMotor ? WindingsSelection.Winding_240_d : WindingsSelection.Winding_415_d;
                                break;
                            case 480:
                                toReturn = WindingsSelection.Winding_480_d;
                                break;
                            case 500:
                                toReturn = WindingsSelection.Winding_500_d;
                                break;
                            case 550:
                                toReturn = WindingsSelection.Winding_500_d; // correct if we count 500V as maximum. Otherwise need to combine 500 (550V) when supplySystemVoltage = 480..500 OR when supplySystemVoltage = 500 and Winding = 550 => then winding = 550.
                                break;
                        }
                        break;
                }
                break;

            case 60:
                // With a 60 supply, motor frequencies 60 and 6050 share one table, and 104 and
                // 1087 share another; 50 and 87 are not mapped here and give UNKNOWN.
                switch (motorFrequency)
                {
                    case 60:
                    case 6050:
                        switch (supplySystemVoltage)
                        {
                            case 240:
                                // At 240 the gearbox motor gets Winding_200_d and other motors get
                                // Winding_254_d.
                                toReturn = motorTypeIsStandardDirectGearBoxMotor ? WindingsSelection.Winding_200_d : WindingsSelection.Winding_254_d;
                                break;
                            case 380:
                                toReturn = WindingsSelection.Winding_380_s;
                                break;
                            case 400:
                                // In this branch the flag changes both voltage and connection:
                                // Winding_230_s for the gearbox motor, Winding_400_d otherwise.
                                toReturn = motorTypeIsStandardDirectGearBoxMotor ? WindingsSelection.Winding_230_s : WindingsSelection.Winding_400_d;
                                break;
                            case 440:
                                toReturn = WindingsSelection.Winding_440_s;
                                break;
                            case 460:
                                toReturn = WindingsSelection.Winding_460_s;
                                break;
                            case 480:
                                // 480 and 460 both give Winding_460_s; likewise 550 and 600 both
                                // give Winding_575_s below.
                                toReturn = WindingsSelection.Winding_460_s;
                                break;
                            case 550:
                                toReturn = WindingsSelection.Winding_575_s;
                                break;
                            case 600:
                                toReturn = WindingsSelection.Winding_575_s;
                                break;
                            case 690:
                                // At 690 the gearbox motor gets Winding_345_s and other motors get
                                // Winding_660_s.
                                toReturn = motorTypeIsStandardDirectGearBoxMotor ? WindingsSelection.Winding_345_s : WindingsSelection.Winding_660_s;
                                break;
                        }
                        break;
                    case 104:
                    case 1087:
                        // In the 104/1087 table every result is delta and the gearbox flag is not
                        // consulted; 380, 400 and 440 all give Winding_440_d.
                        switch (supplySystemVoltage)
                        {
                            case 380:
                                toReturn = WindingsSelection.Winding_440_d;
                                break;
                            case 400:
                                toReturn = WindingsSelection.Winding_440_d;
                                break;
                            case 440:
                                toReturn = WindingsSelection.Winding_440_d;
                                break;
                            case 460:
                                toReturn = WindingsSelection.Winding_460_d;
                                break;
                            case 480:
                                toReturn = WindingsSelection.Winding_460_d;
                                break;
                            case 550:
                                toReturn = WindingsSelection.Winding_550_d;
                                break;
                        }
                        break;
                }
                break;
        }
        // UNKNOWN comes back whenever any of the three nested switches finds no matching case.
        return toReturn;
    }

    /// <summary>
    /// Gets all enum values.
    /// </summary>
    public static List<WindingsSelection> GetAllValues()
        => new List<WindingsSelection>()
        {
            WindingsSelection.Winding_200_d,
            WindingsSelection.Winding_220_d,
            WindingsSelection.Winding_230_s,
            WindingsSelection.Winding_230_d,
            WindingsSelection.Winding_240_d,
            WindingsSelection.Winding_254_d,
            WindingsSelection.Winding_330_d,
            WindingsSelection.Winding_345_s,
            WindingsSelection.Winding_380_s,
            WindingsSelection.Winding_380_d,
            WindingsSelection.Winding_400_s,
            WindingsSelection.Winding_400_d,
            WindingsSelection.Winding_415_s,
            WindingsSelection.Winding_415_d,
            WindingsSelection.Winding_440_s,
            WindingsSelection.Winding_440_d,
            WindingsSelection.Winding_460_s,
            WindingsSelection.Winding_460_d,
            WindingsSelection.Winding_480_s,
            WindingsSelection.Winding_480_d,
            WindingsSelection.Winding_500_s,
            WindingsSelection.Winding_500_d,
            WindingsSelection.Winding_550_s,
            WindingsSelection.Winding_550_d,
            WindingsSelection.Winding_575_s,
            WindingsSelection.Winding_575_d,
            WindingsSelection.Winding_660_s,
            WindingsSelection.Winding_690_s,
            WindingsSelection.Winding_660_d,
            WindingsSelection.Winding_690_d,
        };
}
