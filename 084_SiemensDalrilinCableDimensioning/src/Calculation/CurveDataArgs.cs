/*
 * Names the kinds of protective-device curve data and pairs a curve with its kind and file name.
 */
using Siemens.Dalrilin.CurveDataLib.Common;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    public enum CurveType
    {
        /// <summary>
        /// Undefined = 0 makes it the default value. Later members count up from 1, so inserting a
        /// member shifts the numbers of all members after it.
        /// </summary>
        Undefined = 0,
        LetThroughEnergy,
        Tripping_uT,
        Tripping_oT,
        LetThroughCurrent, 
        ShortCircuitTripCurve_CB, 
        ShortCircuitLetThroughCurve_CB, 
        ShortCircuitLetThroughCurve_Fuse,
        // Voltage-specific fused tripping and let-through current curves (CPD curve data provider).
        Tripping_Fused_uT_400V,
        Tripping_Fused_uT_500V,
        Tripping_Fused_uT_690V,
        Tripping_Fused_oT_400V,
        Tripping_Fused_oT_500V,
        Tripping_Fused_oT_690V,
        LetThroughCurrent400V,
        LetThroughCurrent500V,
        LetThroughCurrent690V
    };

    public class CurveDataArgs
    {
        public CurveType Type { get; set; }
        /// <summary>
        /// null! only silences the nullable warning; Curve and Filename stay null until assigned.
        /// </summary>
        public CurveData Curve { get; set; } = null!;
        public string Filename { get; set; } = null!;
    }
}
