/*
 * Holds up to four optional curve data sets (let-through energy, two tripping curves, let-through
 * current) and builds a log description of the ones that are set.
 */
using System.Linq;
using System.Text;
using Siemens.Dalrilin.CurveDataLib.Common;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    public class CableDimensioningCurveDataArgs
    {
        public CurveDataArgs? LetThroughEnergy { get; set; }
        public CurveDataArgs? Tripping_uT { get; set; }
        public CurveDataArgs? Tripping_oT { get; set; }
        public CurveDataArgs? LetThroughCurrent { get; set; }
        /// <summary>
        /// Appends entries in the order energy, oT, uT, current, with no separator between them;
        /// returns an empty string when no curve is set.
        /// </summary>
        public string GetCurveDataInfoString()
        {
            var str = new StringBuilder();

            if (LetThroughEnergy != null)
                str.Append(InfoStringCurveData(LetThroughEnergy.Curve));

            if (Tripping_oT != null)
                str.Append(InfoStringCurveData(Tripping_oT.Curve));

            if (Tripping_uT != null)
                str.Append(InfoStringCurveData(Tripping_uT.Curve));

            if (LetThroughCurrent != null)
                str.Append(InfoStringCurveData(LetThroughCurrent.Curve));

            return str.ToString();
        }
        private static string InfoStringCurveData(CurveData curve)
        {
            return $"Calculate:   CurveData Original FileName: {IsNullorEmpty(curve.Model.Header.OriginalFileName)} Id: {IsNullorEmpty(curve.Model.Header.Id)} Title: {IsNullorEmpty(curve.Model.Header.Title)}";
        }

        /// <summary>
        /// Maps null to an empty string; any other value passes through unchanged.
        /// </summary>
        private static string IsNullorEmpty(string? s)
        {
            return !string.IsNullOrEmpty(s) ? s : string.Empty;
        }
    }
}
