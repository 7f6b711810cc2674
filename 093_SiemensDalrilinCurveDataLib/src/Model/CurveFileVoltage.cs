/*
 * Voltage and curve kind of a curve file; CurveDataFilenameBuilder maps each value to a file name
 * ending, and _Undefined is the zero default.
 */
namespace Siemens.Dalrilin.CurveDataLib.Model;

public enum CurveFileVoltage
{
    _Undefined = 0,
    _AK_uT = 1,
    _AK_oT = 2,
    _AK_400V_oT = 3,
    _AK_500V_oT = 4,
    _AK_690V_oT = 5,
    _AK_400V_uT = 6,
    _AK_500V_uT = 7,
    _AK_690V_uT = 8,
    _400V = 9,
    _500V = 10,
    _690V = 11,
    _DS_400V = 12,
    _DS_500V = 13,
    _DS_690V = 14,
}
